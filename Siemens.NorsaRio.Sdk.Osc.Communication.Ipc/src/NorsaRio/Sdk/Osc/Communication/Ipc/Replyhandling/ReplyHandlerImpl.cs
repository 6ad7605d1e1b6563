/*
 * Sits between the connection and the reply listeners. It registers itself as a message listener
 * on the connection and keeps only messages whose item is a Reply. Each such reply is forwarded to
 * every registered ReplyListener with a fresh ReplyContext.
 */
using System;
using System.Collections;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Replyhandling
{

    public class ReplyHandlerImpl : ReplyHandler, MessageListener
    {
        private Connection connection;
        ArrayList replyListenerList = new ArrayList();

        public ReplyHandlerImpl() { }

        public void setConnection(Connection connection)
        {
            this.connection = connection;
            // With a null connection nothing is registered, and no replies are delivered.
            if (connection != null)
            {
                connection.addMessageListener(this);
            }
        }

        public void addReplyListener(ReplyListener listener)
        {
            // Null and already registered listeners are skipped, so each listener is notified at
            // most once per reply.
            if (listener != null && !replyListenerList.Contains(listener))
            {
                this.replyListenerList.Add(listener);
            }
        }

        public void removeReplyListener(ReplyListener listener)
        {
            this.replyListenerList.Remove(listener);
        }

        public void notifyReplyListeners(Reply reply, ReplyContext replyContext)
        {
            for (Int32 i = 0; i < replyListenerList.Count; i++)
            {
                ReplyListener reply_listener = (ReplyListener)replyListenerList[i];
                if (reply_listener != null)
                {
                    try
                    {
                        reply_listener.onReplyReceived(reply, replyContext);
                    }
                    catch (System.Exception ex)
                    {
                        LogDispatcher.Instance.error("onReplyReceived() Exception {0}", new object[] { ex });
                    }
                }
            }
        }

        public void onMessageReceived(IpcMsg ipcMsg)
        {
            // Requests and events carried in an IpcMsg fail this cast and are dropped.
            Reply reply = ipcMsg.Item as Reply;
            if (reply != null)
            { 
                notifyReplyListeners(reply, new ReplyContext());
            }
        }
    }
}
