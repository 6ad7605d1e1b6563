/*
 * An SDKException subtype for lifecycle delegate failures, with the usual three constructors
 * passing any message and inner exception to the base.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    public class LifecycleDelegateException : SDKException
    {
        public LifecycleDelegateException()
        {

        }

        public LifecycleDelegateException(string message) : base(message)
        {

        }

        public LifecycleDelegateException(string message, Exception inner) : base(message, inner)
        {

        }
    }
}
