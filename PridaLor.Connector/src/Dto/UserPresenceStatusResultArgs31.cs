/*
 * Adds an array of per-user presence states to the common status fields.
 */
using PridaLor.Connector.Dto;

namespace PridaLor.Connector.Dto
{
    public class UserPresenceStatusResultArgs31 : ServiceResultArgs
    {
        public PresenceUserStatus[] PresenceUserStates { get; set; }
    }
}
