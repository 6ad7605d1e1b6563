/*
 * Exception type for conference delegate errors; each of its three constructors passes its
 * arguments unchanged to the matching SDKException constructor and adds no state.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
    public class ConferenceDelegateException : SDKException
    {
        public ConferenceDelegateException() : base()
        {

        }

        public ConferenceDelegateException(String message) : base(message)
        {

        }

        public ConferenceDelegateException(String message, Exception inner) : base(message, inner)
        {

        }
    }
}
