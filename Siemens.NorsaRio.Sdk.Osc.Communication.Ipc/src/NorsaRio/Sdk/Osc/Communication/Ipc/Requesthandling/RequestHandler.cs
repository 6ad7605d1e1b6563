/*
 * Contract for writing a Request to an attached Connection, together with its RequestParams and
 * RequestContext.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Requesthandling
{
    public interface RequestHandler
    {
        void setConnection(Connection connection);
        void sendRequestMessage(Siemens.OptiClient.RemoteControlObjects.Request request,
            RequestParams reqParams, RequestContext reqContext);
    }
}
