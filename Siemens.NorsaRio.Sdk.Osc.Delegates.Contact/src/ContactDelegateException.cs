using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Contact
{
    /// <summary>
    /// Derives from SDKException, so handlers catching SDKException also catch contact failures.
    /// </summary>
    public class ContactDelegateException : SDKException
    {
        public ContactDelegateException() : base()
        {
        }

        public ContactDelegateException(string message) : base(message)
        {
        }

        public ContactDelegateException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
