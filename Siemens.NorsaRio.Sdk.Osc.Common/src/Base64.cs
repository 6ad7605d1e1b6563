/*
 * Thin wrapper over Convert's Base64 methods; decode throws FormatException on malformed text.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Common
{
    public class Base64
    {
        public string encode(byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }
        public byte[] decode(string s)
        {
            return Convert.FromBase64String(s);
        }
    }
}
