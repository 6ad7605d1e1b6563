using System;
using System.Threading;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Common.CallbackTask
{
    /// <summary>
    /// Runs methodToExecute on a pool thread, so that an asynchronous Delegate method can return at
    /// once and report its result to the callback listener later. An exception escaping
    /// methodToExecute is given to the listener's onFault.
    /// </summary>
    public abstract class AsyncCallbackTask
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        private CommonCallbackListener listener;
        private RequestParams reqParams;

        /// <param name="listener">the listener to report the result to; may be null</param>
        /// <param name="reqParams">the request parameters carrying the caller's context; may be null</param>
        public AsyncCallbackTask(CommonCallbackListener listener, RequestParams reqParams)
        {
            this.listener = listener;
            this.reqParams = reqParams;
        }

        /// <summary>
        /// Starts methodToExecute on a pool thread and returns.
        /// </summary>
        public void execute()
        {
            ThreadPool.QueueUserWorkItem(run);
        }

        /// <summary>
        /// The work of the task. An override calls this first, then does its work and reports to
        /// getListener().
        /// </summary>
        public virtual void methodToExecute()
        {
            log.debug("Execute " + GetType().Name);
        }

        public CommonCallbackListener getListener()
        {
            return listener;
        }

        /// <summary>
        /// The caller's context from the request parameters, or null without them.
        /// </summary>
        public object getContext()
        {
            return reqParams != null ? reqParams.getContext() : null;
        }

        private void run(object state)
        {
            try
            {
                methodToExecute();
            }
            catch (System.Exception e)
            {
                log.error("Exception during execution of " + GetType().Name + " {0}", e);
                if (listener != null)
                {
                    try
                    {
                        listener.onFault(e, getContext());
                    }
                    catch (System.Exception listenerException)
                    {
                        log.error("Exception in onFault of the callback listener {0}", listenerException);
                    }
                }
            }
        }
    }
}
