using System;
using Siemens.Symphonia.Services.UserWebService;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Target
{
    /// <summary>
    /// Reads the user's targets (devices) as the server lists them.
    /// </summary>
    public static class TargetUtils2
    {
        /// <summary>
        /// The name of the device the user calls out from (its address when it has no name);
        /// empty when the list names none.
        /// </summary>
        public static string getSymphonia2SDKOutgoingPreferedTargetDisplayName(DeviceListDTO deviceList)
        {
            if (deviceList != null && deviceList.devList != null)
            {
                foreach (DeviceDTO device in deviceList.devList)
                {
                    if (device.preferredOutgoing)
                    {
                        return String.IsNullOrEmpty(device.name) ? device.address ?? String.Empty : device.name;
                    }
                }
            }
            return String.Empty;
        }
    }
}
