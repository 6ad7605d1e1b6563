using System;
using System.Text.RegularExpressions;

namespace Fusion4Office.Outlook.Common
{
    /// <summary>
    /// Tells an SMTP address (name@domain) from an Exchange (X.500 "/o=...") address or other text.
    /// </summary>
    public class EmailUtils
    {
        private static readonly Regex SMTP_ADDRESS = new Regex(@"^[^@\s/]+@[^@\s]+\.[^@\s.]+$");

        /// <summary>
        /// True for a non-empty SMTP address; null, empty and Exchange addresses are not valid.
        /// </summary>
        public static bool IsValid(string address)
        {
            return !String.IsNullOrEmpty(address) && SMTP_ADDRESS.IsMatch(address.Trim());
        }
    }
}
