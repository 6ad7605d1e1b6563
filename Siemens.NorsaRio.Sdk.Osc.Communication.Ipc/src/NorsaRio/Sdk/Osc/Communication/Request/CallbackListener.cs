/*
 * Outcome callbacks: onReply gets the Reply, onFault the exception, and each also receives a
 * context object.
 */
using Siemens.OptiClient.RemoteControlObjects;


namespace Siemens.NorsaRio.Sdk.Osc.Communication.Request
{
    public interface CallbackListener
    {
        void onReply(Reply reply, object context);
        void onFault(System.Exception exception, object context);
    }
}
