/*
 * Assembles an SDK call information object from a reason string and the called and calling
 * parties. Each party's number, name and user ID are copied into a new SDK party.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using OdcEndpoint = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    class CallInformationMapper
    {
        internal static CallInformation map(string reason, OdcEndpoint.CallParty called, OdcEndpoint.CallParty calling)
        {
            CallParty apiCalled = null;
            CallParty apiCalling = null;

            CallInformation.Reason apiReason = CallInformation.Reason.NONE;

            if (null != called)
            {
                apiCalled = new CallParty (called.number, called.name, called.userID);
            }
            if (null != calling)
            {
                apiCalling = new CallParty (calling.number, calling.name, calling.userID);
            }
            // Only the exact text "GROUP_PICKUP" sets a reason; null or any other string leaves
            // NONE.
            if(reason == "GROUP_PICKUP")
            {
                apiReason = CallInformation.Reason.GROUP_PICKUP;
            }
            // The constructor takes the calling party before the called one, the reverse of this
            // method's parameter order. A null party stays null.
            return new CallInformation (apiReason, apiCalling, apiCalled);
        }
    }
}
