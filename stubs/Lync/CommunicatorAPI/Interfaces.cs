// Stand-in for Office Communicator's CommunicatorAPI type library (Interop.CommunicatorAPI): the interfaces Siemens.NorsaRio.Sdk.Osc.Names.Moc uses.
namespace CommunicatorAPI
{
    public interface IMessengerContactAdvanced
    {
        string FriendlyName { get; }
        string SigninName { get; }
        string ServiceName { get; }
        string ServiceId { get; }
        MISTATUS Status { get; }
        bool Blocked { get; }
        bool IsSelf { get; }
        bool IsTagged { get; set; }

        /// <summary>
        /// [0] the MISTATUS, [1] the availability, [3] the status text. Only the signed-in user's
        /// own contact takes a new value.
        /// </summary>
        object PresenceProperties { get; set; }

        string get_PhoneNumber(MPHONE_TYPE PhoneType);
        object get_Property(MCONTACTPROPERTY ePropType);
    }

    public interface IMessengerContacts
    {
        int Count { get; }
        object Item(int Index);
    }

    public interface IMessengerAdvanced
    {
        MISTATUS MyStatus { get; }
        string MySigninName { get; }
        string MyServiceId { get; }
        object MyContacts { get; }
        void AutoSignin();
        object GetContact(string bstrSigninName, string bstrServiceId);
    }

    public interface IMessengerContactResolution
    {
        /// <summary>
        /// Returns the sign-in name of the contact the address of the given type belongs to.
        /// </summary>
        string ResolveContact(ADDRESS_TYPE AddressType, CONTACT_RESOLUTION_TYPE ResolutionType, string bstrAddress);
    }
}
