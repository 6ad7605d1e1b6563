using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Common
{
    /// <summary>
    /// This abstract class implements the CallbackListener in order to convert a request reply into an ExecutionResult.
    /// </summary>
    public abstract class AbstractCallbackHandler : CallbackListener
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// A listener used to inform a registered Delegate about the result 
        /// of an operation (command).
        /// </summary>
        protected CommonCallbackListener listener = null;

        /// <summary>
        /// Creates an AbstractCallbackHandler instance.
        /// </summary>
        /// <param name="listener">a listener used to inform a registered Delegate about the result 
        /// of an operation (command)</param>
        public AbstractCallbackHandler(CommonCallbackListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// Is called if an exception occurs. It forwards this call to the registered Delegate.
        /// </summary>
        /// <param name="exception">the exception that occurs</param>
        /// <param name="context">the context used to correlate an exception with a
        /// formerly initiated execution</param>
        public void onFault(System.Exception exception, Object context)
        {
            // Every fault is logged, even when no listener is registered to receive it.
            log.error("A fault occurred! {0}", exception);
            if (listener != null)
            {
                listener.onFault(exception, context);
            }
        }

        /// <summary>
        /// Is called if a reply is received in order to convert the Reply object into an 
        /// ExecutionResult instance.
        /// </summary>
        /// <param name="reply">the reply received</param>
        /// <param name="context">the context used to correlate a reply with a
        /// formerly initiated execution</param>
        public void onReply(Reply reply, Object context)
        {
            if (listener != null)
            {
                // The reply is only mapped when a listener exists, so onResult is never called for
                // a handler built with a null listener.
                ExecutionResult result = ExecutionResultMapper.getInstance().mapToAPIObject(reply);
                // Subclasses get both the mapped result and the raw reply, so they can read fields
                // the mapper does not carry over.
                onResult(result, reply, context);
            }
        }

        /// <summary>
        /// Is called when the result (data) of a command is available.
        /// </summary>
        /// <param name="result">the result which is wrapped into an ExecutionResult </param>
        /// <param name="reply">the reply send from the application</param>
        /// <param name="context">the context used to correlate a reply with a
        /// formerly initiated execution</param>
        public abstract void onResult(ExecutionResult result, Reply reply, Object context);
    }
}
