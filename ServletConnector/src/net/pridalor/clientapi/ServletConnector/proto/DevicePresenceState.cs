using System.Runtime.Serialization;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    /// <summary>
    /// Whether the user's phone device is reachable. PresenceState writes it as a string through
    /// StringEnumConverter, so the wire names are the EnumMember values.
    /// </summary>
    public enum DevicePresenceState
    {
        [EnumMember(Value = "ONLINE")]
        Online,
        [EnumMember(Value = "OFFLINE")]
        Offline
    }
}
