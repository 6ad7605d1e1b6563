/*
 * Callback that receives a Reply together with the ReplyContext it belongs to.
 */
using Siemens.OptiClient.RemoteControlObjects;


namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Replyhandling
{
    public interface ReplyListener
    {
        void onReplyReceived(Reply reply, ReplyContext replyContext);
    }
}
