using System.Runtime.Serialization;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    /// <summary>
    /// Kind of a contact: a normal person entry or a team. Contact writes it as its enum name
    /// through StringEnumConverter.
    /// </summary>
    public enum ContactType
    {
        [EnumMember(Value = "NORMAL")]
        NORMAL,
        [EnumMember(Value = "TEAM")]
        TEAM
    }
}
