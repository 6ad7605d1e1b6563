/*
 * Holds the listener, ExecutionResult, Reply and context given at construction, the same values
 * AbstractCallbackHandler.onResult receives. Subclasses deliver them in notifyOnReply. Nothing
 * here checks the listener for null, so a subclass must handle a missing listener itself.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Common
{
    public abstract class AbstractNotifyTask
    {

        private ExecutionResult result;
        private Reply reply;
        private Object context;
        private CommonCallbackListener listener = null;

        public AbstractNotifyTask(CommonCallbackListener listener, ExecutionResult result, Reply reply, Object context)
        {
            this.listener = listener;
            this.result = result;
            this.reply = reply;
            this.context = context;
        }

        public ExecutionResult getResult()
        {
            return this.result;
        }

        public Reply getReply()
        {
            return this.reply;
        }

        public Object getContext()
        {
            return this.context;
        }

        public CommonCallbackListener getListener()
        {
            return this.listener;
        }
        public abstract void notifyOnReply();
    }
}
