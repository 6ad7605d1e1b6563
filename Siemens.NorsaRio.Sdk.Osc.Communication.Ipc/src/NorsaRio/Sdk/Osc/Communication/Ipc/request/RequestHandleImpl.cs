/*
 * Tracks one outstanding request from send until a reply arrives or the timeout expires. setReply
 * stores the reply and wakes threads blocked in awaitResult. A caller either blocks in awaitReply,
 * which returns the reply or throws the fault, or supplies a CallbackListener, whose background
 * observer reports onReply or onFault. getResult and getFault classify the stored reply, and
 * timedOut lets the manager prune handles.
 */
using System;
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Replyhandling;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Requesthandling;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.request
{
    using Request = Siemens.OptiClient.RemoteControlObjects.Request;

    public class RequestHandleImpl : RequestHandle
    {
        /// <summary>
        /// Internal result codes, used only to switch between the reply path and the fault path.
        /// </summary>
        private const Int32 SUCCESS = 1;
        private const Int32 FAILURE = 2;
        
        public const Int32 REPLY_TIMEOUT = 10000;
        private Int32 timeout = REPLY_TIMEOUT; // Default timeout = 10 Secs

        private Request request;
        private Reply reply;
        /// <summary>
        /// Separates "a reply was delivered" from the initial state, because the stored reply
        /// itself could be null.
        /// </summary>
        private bool replySet;
        /// <summary>
        /// Set only when a wait ends without a reply; RequestReplyManagerImpl reads it when pruning
        /// its table.
        /// </summary>
        private bool timedOut;
        private RequestParams reqParams;
        private CallbackListener listener;
        private Thread timeoutObserver = null;

        public void setCallbackListener(CallbackListener listener)
        {
            this.listener = listener;
        }

        public CallbackListener getCallbackListener()
        {
            return listener;
        }

        public virtual void setTimeout(Int32 timeout)
        {
            // Default timeout = 10 Secs
            if (timeout != 0)
            {
                this.timeout = timeout;
            }
        }

        public virtual Int32 getTimeout()
        {
            return timeout;
        }

        public virtual bool isTimedOut()
        {
            return timedOut;
        }

        public virtual void setRequestParams(RequestParams reqParams)
        {
            // Null params leave both the params and the timeout unchanged; otherwise a non-zero
            // params timeout overrides the one the manager set.
            if (reqParams != null)
            {
                this.reqParams = reqParams;
                setTimeout(reqParams.getTimeout());
            }
        }

        public virtual RequestParams getRequestParams()
        {
            return reqParams;
        }

        public void setRequest(Request request)
        {
            this.request = request;
        }

        public virtual void setReply(Reply reply)
        {
            lock (this)
            {
                this.reply = reply;
                replySet = true;
                // Wakes every thread waiting in awaitResult, including both an awaitReply caller
                // and the observer thread.
                Monitor.PulseAll(this);
            }
        }

        public virtual Reply getReply()
        {
            return reply;
        }

        public virtual System.Exception getFault()
        {
            if (replySet && reply != null)
            {
                if (reply.exceptionOccured != null)
                {
                    return ExecutionResultMapper.getInstance().createExceptionFromReply(reply.exceptionOccured.type,
                                            reply.exceptionOccured.message);
                }
            }
            else
            {
                String strReqCorrelID = "";
                if (request != null)
                    strReqCorrelID = request.correlationId.ToString();
                return new SDKRequestTimedoutException("No reply to request with correlation ID " +
                                    strReqCorrelID + " received!");
            }
            // Null is also returned for an ErrorReply without exceptionOccured; awaitReply then
            // returns null instead of throwing, and onFault receives null.
            return null;
        }

        public virtual Int32 getResult()
        {
            // SUCCESS only for a delivered, non-null reply that is neither an ErrorReply nor
            // carries exceptionOccured. Building the exception here may load assemblies and log
            // warnings.
            Int32 result = SUCCESS;
            if (replySet && reply != null)
            {
                if (reply is ErrorReply)
                {
                    result = FAILURE;
                } else if (reply.exceptionOccured != null && ExecutionResultMapper.getInstance().createExceptionFromReply(reply.exceptionOccured.type, reply.exceptionOccured.message) != null) {
                    result = FAILURE;
                }
            }
            else
            {
                result = FAILURE;
            }
            return result;
        }

        protected virtual void awaitResult()
        {
            lock (this)
            {
                if (!replySet)
                {
                    try
                    {
                        // Waits once, releasing the lock, until setReply pulses or the timeout
                        // elapses. The listener then runs with the lock held, so setReply blocks
                        // until the callback returns.
                        Monitor.Wait(this, timeout);
                    }
                    catch (ThreadInterruptedException exc)
                    {
                        throw new System.Exception("Interrupted during wait" + exc.Message);

                    }
                    finally
                    {
                        if (!replySet)
                        {
                            timedOut = true;
                            if (listener != null)
                            {
                                invokeCallbackListener();
                            }
                        }
                    }
                }
            }
        }

        public Reply awaitReply()
        {
            Reply reply = null;
            awaitResult();

            // Example: with no reply within 10000 ms, replySet stays false, getResult returns
            // FAILURE, and the SDKRequestTimedoutException naming the correlation ID is thrown.
            switch (getResult())
            {
                case SUCCESS:
                    {
                        reply = getReply();
                    }
                    break;
                case FAILURE:
                    {
                        System.Exception fault = getFault();
                        if (fault != null)
                        {
                            throw fault;
                        }
                    }
                    break;
            }

            return reply;
        }

        public void invokeCallbackListener()
        {
            Object reqContext = null;

            try
            {
                if (reqParams != null)
                {
                    reqContext = reqParams.getContext();
                }

                if (listener != null)
                {
                    switch (getResult())
                    {
                        case SUCCESS:
                            {
                                listener.onReply(getReply(), reqContext);
                            }
                            break;
                        case FAILURE:
                            {
                                listener.onFault(getFault(), reqContext);
                            }
                            break;
                    }
                }
            }

            catch (System.Exception e)
            {
                LogDispatcher.Instance.error("Error during callback listener invocation {0}", new object[] { e });
            }
        }


        public void startTimeoutObserver() {
			// A new observer starts only if none exists or the previous one has finished, so
			// repeated calls do not create parallel waiters.
			if ((timeoutObserver == null) || (timeoutObserver != null && timeoutObserver.IsAlive == false) )
            {
                timeoutObserver = new System.Threading.Thread(this.awaitResult);
                timeoutObserver.SetApartmentState(ApartmentState.MTA);
                // A background thread does not keep the process alive, and registering it lets
                // KillPipeThreads stop it.
                timeoutObserver.IsBackground = true;
                timeoutObserver.Name = "TimeoutObserver";
                timeoutObserver.Start();
                InterProcessCommunicationFactory.AddToPipeThreadPool(timeoutObserver);
            }
        }
    }
}
