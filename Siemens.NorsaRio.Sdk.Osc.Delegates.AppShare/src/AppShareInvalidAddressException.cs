/*
 * Internal subtype of AppShareDelegateException, so code outside this assembly cannot name it and
 * must catch it through a public base type.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.AppShare
{
    internal class AppShareInvalidAddressException : AppShareDelegateException
    {
        public AppShareInvalidAddressException() { }
        public AppShareInvalidAddressException(string message) : base(message) { }
        public AppShareInvalidAddressException(string message, Exception inner) : base(message, inner) { }
    }
}
