/*
 * Context class with no members beyond a public parameterless constructor.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Requesthandling
{
    public class RequestContext
    {
        public RequestContext()
        {
        }
    }
}
