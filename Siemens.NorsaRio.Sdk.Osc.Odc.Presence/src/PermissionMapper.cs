/*
 * Converts Permission values between the remote-control enum and the API enum. Both methods are
 * internal, so only this assembly can call them, ACLInfoMapper for example. The two directions use
 * different fallback values, so they are not exact inverses.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence
{
    public sealed class PermissionMapper
    {
        private PermissionMapper() { }

        public static PermissionMapper getInstance()
        {
            return INSTANCE;
        }

        internal Permission mapToAPIPermission(OptiClient.RemoteControlObjects.Permission odcPermission)
        {
            switch (odcPermission)
            {
                case OptiClient.RemoteControlObjects.Permission.Allow: return Permission.Allow;
                case OptiClient.RemoteControlObjects.Permission.Deny: return Permission.Deny;
                case OptiClient.RemoteControlObjects.Permission.Reject: return Permission.Reject;
                // Any remote value other than Allow, Deny or Reject becomes Undefined.
                default:  return Permission.Undefined;
            }
        }

        internal OptiClient.RemoteControlObjects.Permission mapToODCPermission(Permission apiPermission)
        {
            switch (apiPermission)
            {
                case Permission.Allow: return OptiClient.RemoteControlObjects.Permission.Allow;
                case Permission.Deny: return OptiClient.RemoteControlObjects.Permission.Deny;
                // Reject, Undefined and any unlisted API value all map to Reject. So a remote
                // value outside the three known ones goes to Undefined and comes back as Reject on
                // a round trip.
                default: return OptiClient.RemoteControlObjects.Permission.Reject;
            }
        }
        
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private static readonly PermissionMapper INSTANCE = new PermissionMapper();
    }
}
