/*
 * Contract for distributing replies from a Connection: attach the connection, manage ReplyListener
 * subscribers, and pass each Reply with its ReplyContext to them.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Replyhandling
{
    public interface ReplyHandler
    {
        void setConnection(Connection connection);
        void addReplyListener(ReplyListener listener);
        void removeReplyListener(ReplyListener listener);
        void notifyReplyListeners(Reply reply, ReplyContext replyContext);
    }
}
