/*
 * Converts a software update record from the remote-control object model into the SDK
 * SWUpdateInfo, mapping the update mode and copying the site, interval and version fields.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using SWUpdateInfo = Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.SWUpdateInfo;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    internal sealed class SWUpdateInfoMapper
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        internal static SWUpdateInfo mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.SWUpdateInfo odcSWUpdateInfo)
        {
            // A null record maps to null rather than to a default object.
            if (odcSWUpdateInfo == null)
            {
                return null;
            }

            SWUpdateInfo.UpdateMode mode;
            switch (odcSWUpdateInfo.mode)
            {
                case UpdateMode.PROCESS:
                    mode = SWUpdateInfo.UpdateMode.PROCESS;
                    break;
                case UpdateMode.REMIND:
                    mode = SWUpdateInfo.UpdateMode.REMIND;
                    break;
                // Any mode other than PROCESS or REMIND is treated as OFF.
                default:
                    mode = SWUpdateInfo.UpdateMode.OFF;
                    break;
            }

            return new SWUpdateInfo(mode, odcSWUpdateInfo.site, odcSWUpdateInfo.intervall,
                odcSWUpdateInfo.infoVersion);
        }
    }
}
