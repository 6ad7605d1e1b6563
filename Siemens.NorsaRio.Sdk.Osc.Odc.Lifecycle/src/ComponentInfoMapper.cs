/*
 * Converts component records and their status codes from the remote-control object model into the
 * SDK's lifecycle types. The array overload maps each element through the single-record overload,
 * which in turn maps its status through the enum overload.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using APIConnectionState = Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.ComponentInfo;
using APIConnectionInfo = Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.ComponentInfo.ComponentStatus;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    internal sealed class ComponentInfoMapper
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Maps the three known status codes one to one; any other value falls through to UNDEFINED
        /// rather than throwing.
        /// </summary>
        internal static APIConnectionInfo mapToAPIObject(ComponentStatus odcComponentInfos)
        {
            switch (odcComponentInfos)
            {
                case ComponentStatus.quest:
                    return APIConnectionInfo.QUESTIONED;
                case ComponentStatus.res:
                    return APIConnectionInfo.RESPONSIVE;
                case ComponentStatus.unres:
                    return APIConnectionInfo.UNRESPONSIVE;
                default:
                    return APIConnectionInfo.UNDEFINED;
            }
        }

        internal static APIConnectionState mapToAPIObject(ComponentInfo odcComponentInfo)
        {
            return new APIConnectionState(odcComponentInfo.id, odcComponentInfo.statusText,
                odcComponentInfo.additionalInfo, mapToAPIObject(odcComponentInfo.status));
        }

        internal static APIConnectionState[] mapToAPIObject(ComponentInfo[] odcComponentInfos)
        {
            // A null input array yields an empty array, so callers can iterate the result without
            // a null check.
            if (odcComponentInfos != null)
            {
                // The result has the same length and order as the input, e.g. three records give a
                // three-element array.
                int size = odcComponentInfos.GetLength(0);
                APIConnectionState[] dcConnectionStates = new APIConnectionState[size];
                for (int i = 0; i < size; i++)
                {
                    dcConnectionStates[i] = mapToAPIObject(odcComponentInfos[i]);
                }

                return dcConnectionStates;
            }
            else
            {
                return new APIConnectionState[0];
            }
        }
    }
}
