// Stand-in for Office Communicator's CommunicatorAPI type library (Interop.CommunicatorAPI): the enums Siemens.NorsaRio.Sdk.Osc.Names.Moc uses.
namespace CommunicatorAPI
{
    /// <summary>
    /// Presence status of a contact, with the values of the type library.
    /// </summary>
    public enum MISTATUS
    {
        MISTATUS_UNKNOWN = 0x0000,
        MISTATUS_OFFLINE = 0x0001,
        MISTATUS_ONLINE = 0x0002,
        MISTATUS_BUSY = 0x000A,
        MISTATUS_BE_RIGHT_BACK = 0x000E,
        MISTATUS_AWAY = 0x0022,
        MISTATUS_DO_NOT_DISTURB = 0x0072
    }

    public enum MPHONE_TYPE
    {
        MPHONE_TYPE_ALL = -1,
        MPHONE_TYPE_HOME = 0,
        MPHONE_TYPE_WORK = 1,
        MPHONE_TYPE_MOBILE = 2,
        MPHONE_TYPE_CUSTOM = 3
    }

    public enum MCONTACTPROPERTY
    {
        MCONTACTPROP_INVALID_PROPERTY = -1,
        MCONTACTPROP_GROUPS_PROPERTY = 0,
        MCONTACTPROP_EMAIL = 1
    }

    /// <summary>
    /// The kind of address IMessengerContactResolution.ResolveContact gets.
    /// </summary>
    public enum ADDRESS_TYPE
    {
        ADDRESS_TYPE_SMTP = 1,
        ADDRESS_TYPE_DISPLAY_NAME = 3
    }

    public enum CONTACT_RESOLUTION_TYPE
    {
        CONTACT_RESOLUTION_CACHED = 0,
        CONTACT_RESOLUTION_FULL = 1
    }
}
