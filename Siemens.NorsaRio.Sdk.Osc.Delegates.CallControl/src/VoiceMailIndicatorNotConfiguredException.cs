/*
 * Defines a call-control delegate exception subtype whose three constructors forward to the base
 * class. Because it derives from CallControlDelegateException, a handler for that base type also
 * catches it.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl
{
    public class VoiceMailIndicatorNotConfiguredException : CallControlDelegateException
    {
        public VoiceMailIndicatorNotConfiguredException() : base()
        {
        }

        public VoiceMailIndicatorNotConfiguredException(string message) : base(message)
        {
        }

        public VoiceMailIndicatorNotConfiguredException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
