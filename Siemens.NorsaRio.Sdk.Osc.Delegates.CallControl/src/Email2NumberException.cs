/*
 * Defines a call-control delegate exception subtype whose constructors only forward to the base
 * class.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl
{
    public class Email2NumberException : CallControlDelegateException
    {
        public Email2NumberException() : base()
        {
        }

        public Email2NumberException(string message) : base(message)
        {
        }

        public Email2NumberException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
