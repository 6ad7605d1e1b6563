/*
 * Defines the instant messaging contract. A delegate interface offers createIMSession and
 * showIMWindow overloads that optionally take a listener and request parameters. A listener
 * interface declares the result callbacks, and an adapter implements them with empty bodies.
 * Exception types and a factory complete the set; the factory gets the delegate implementation
 * from AbstractDelegateFactory by interface type.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;


namespace Siemens.NorsaRio.Sdk.Osc.Delegates.InstantMessaging
{
    public interface InstantMessagingCallbackListener : CommonCallbackListener
    {
        void onCreateIMSession(ExecutionResult result, Object context);
        void onShowIMWindow(ExecutionResult result, Object context);

    }


    /// <summary>
    /// All three handlers are empty and virtual, so a subclass overrides only the callbacks it
    /// cares about.
    /// </summary>
    public class InstantMessagingCallbackAdapter : InstantMessagingCallbackListener
    {


        public virtual void onCreateIMSession(ExecutionResult result, Object context)
        {
        }
        public virtual void onShowIMWindow(ExecutionResult result, Object context)
        {
        }

        public virtual void onFault(Exception exception, Object context) { }
    }

    public interface InstantMessagingDelegate
    {
        void createIMSession(string imAddress);

        void createIMSession(string imAddress, RequestParams reqParams);

        /// <summary>
        /// Only this overload takes a subject and a listener.
        /// </summary>
        void createIMSession(string imAddress, string subject,
                InstantMessagingCallbackListener listener, RequestParams reqParams);

        void showIMWindow();

        void showIMWindow(RequestParams reqParams);

        void showIMWindow(InstantMessagingCallbackListener listener, RequestParams reqParams);
    }

    public class InstantMessagingDelegateException : SDKException
    {
        public InstantMessagingDelegateException()
        {

        }

        public InstantMessagingDelegateException(string message)
            : base(message)
        {
        }

        public InstantMessagingDelegateException(string message, Exception inner)
                : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Unlike its public base, this type has default internal access, so code outside this assembly
    /// cannot throw or catch it by this type.
    /// </summary>
    class InstantMessagingInvalidAddressException : InstantMessagingDelegateException
    {
        public InstantMessagingInvalidAddressException()
        {
        }

        public InstantMessagingInvalidAddressException(string message)
            : base(message)
        {
        }

        public InstantMessagingInvalidAddressException(string message, Exception inner)
                : base(message, inner)
        {
        }
    }
    public class InstantMessagingDelegateFactory
    {
        public static InstantMessagingDelegate getInstance()
        {
            // The cast throws InvalidCastException if the returned object does not implement
            // InstantMessagingDelegate; a null result passes through as null.
            return (InstantMessagingDelegate)AbstractDelegateFactory.getInstance(typeof(InstantMessagingDelegate));
        }

        /// <summary>
        /// The private constructor blocks instantiation, so the static getInstance is the only way
        /// in.
        /// </summary>
        private InstantMessagingDelegateFactory()
        {

        }
    }
}
