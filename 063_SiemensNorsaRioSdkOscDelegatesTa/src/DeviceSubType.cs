namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{

    /// <summary>
    /// Refines DeviceType. The member order sets the numeric values, so appending is safe and
    /// reordering is not.
    /// </summary>
    public enum DeviceSubType {
        SUBTYPE_UNKNOWN,
        SUBTYPE_CELLPHONE,
        SUBTYPE_CONFERENCEROOM,
        SUBTYPE_HOMEPHONE,
        SUBTYPE_OFFICEPHONE,
        SUBTYPE_PC,
        SUBTYPE_MOBILE,
        SUBTYPE_MOBILECELLULAR,
        SUBTYPE_AUTOPILOT
    }
}
