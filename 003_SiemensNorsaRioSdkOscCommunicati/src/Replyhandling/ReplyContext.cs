/*
 * Context class with no members beyond a public parameterless constructor.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Replyhandling
{
    public class ReplyContext
    {
        public ReplyContext()
        {
        }
    }
}
