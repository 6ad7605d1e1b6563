/*
 * Converts access-control entries between the remote-control ACLInfo type and the API ACLInfo
 * type. Single entries convert in both directions, and arrays convert toward the API only. The
 * subscriber is copied unchanged in every case. The permission is translated through the shared
 * PermissionMapper instance. Callers reach the one instance through getInstance.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence
{
    public sealed class ACLInfoMapper
    {
        private ACLInfoMapper() { }

        public static ACLInfoMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Builds the API entry directly from the remote fields. A null argument is dereferenced,
        /// so it throws NullReferenceException.
        /// </summary>
        public ACLInfo mapToAPIInfo(OptiClient.RemoteControlObjects.ACLInfo odcInfo)
        {
            return new ACLInfo(odcInfo.subscriber, PermissionMapper.getInstance().mapToAPIPermission(odcInfo.permission));
        }

        public OptiClient.RemoteControlObjects.ACLInfo mapToODCInfo(ACLInfo apiInfo)
        {
            var odcInfo = new OptiClient.RemoteControlObjects.ACLInfo();
            odcInfo.subscriber = apiInfo.getSubscriber();
            odcInfo.permission = PermissionMapper.getInstance().mapToODCPermission(apiInfo.getPermission());

            return odcInfo;
        }

        /// <summary>
        /// A null array returns an empty array, not null. A null element inside the array still
        /// throws when its subscriber is read.
        /// </summary>
        public ACLInfo[] mapToAPIInfo(OptiClient.RemoteControlObjects.ACLInfo[] odcInfos)
        {
            if (odcInfos == null)
                return new ACLInfo[0];

            ACLInfo[] apiInfos = new ACLInfo[odcInfos.Length];
            for (int i = 0; i < odcInfos.Length; i++)
                apiInfos[i] = new ACLInfo(odcInfos[i].subscriber,
                    PermissionMapper.getInstance().mapToAPIPermission(odcInfos[i].permission));

            return apiInfos;
        }

        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private static readonly ACLInfoMapper INSTANCE = new ACLInfoMapper();
    }
}
