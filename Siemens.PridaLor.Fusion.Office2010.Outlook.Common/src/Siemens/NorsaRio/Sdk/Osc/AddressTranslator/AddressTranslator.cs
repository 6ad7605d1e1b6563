using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;

namespace Siemens.NorsaRio.Sdk.Osc.AddressTranslator
{
    /// <summary>
    /// The UC contact with this e-mail address, looked up in all directories through the SDK's
    /// contact delegate; null when there is none.
    /// </summary>
    public static class Email2Contact
    {
        public static Contact translate(string email)
        {
            Contact[] found = ContactDelegateFactory.getInstance().findContactByEmail(email, 1, null);
            return found != null && found.Length > 0 ? found[0] : null;
        }
    }

    /// <summary>
    /// The UC user id of the contact with this e-mail address, or null.
    /// </summary>
    public static class Email2PridaLorUser
    {
        public static string translate(string email)
        {
            Contact contact = Email2Contact.translate(email);
            return contact == null ? null : contact.getOSCUserIdOfContact();
        }
    }

    /// <summary>
    /// The first chat address of the contact with this e-mail address, or null.
    /// </summary>
    public static class Email2IMAddress
    {
        public static string translate(string email)
        {
            return Phone2IMAddress.firstIMAddress(Email2Contact.translate(email));
        }
    }

    /// <summary>
    /// The first chat address of the contact with this phone number, or null.
    /// </summary>
    public static class Phone2IMAddress
    {
        public static string translate(string phone)
        {
            Contact[] found = ContactDelegateFactory.getInstance().findContactByNumber(phone, 1, null);
            return firstIMAddress(found != null && found.Length > 0 ? found[0] : null);
        }

        internal static string firstIMAddress(Contact contact)
        {
            if (contact != null && contact.getIMAddressList() != null)
            {
                foreach (IMAddress address in contact.getIMAddressList())
                {
                    if (address != null && !string.IsNullOrEmpty(address.getAddress()))
                        return address.getAddress();
                }
            }
            return null;
        }
    }
}
