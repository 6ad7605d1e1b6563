using Siemens.Symphonia.Services.ContactWebService;

namespace Siemens.Symphonia.Services.ContactService
{
    /// <summary>
    /// Finds contacts in the directories of the server, by user, e-mail address or number.
    /// </summary>
    public interface IContactManagement
    {
        bool IsConnected { get; }

        BasicContactDTO[] FindContactBySymUser(string sSymUser, int iMaxResults);

        BasicContactDTO[] FindContactByEmail(string email, int iMaxResults, string[] asDirectoryConnectors, bool bPrivate11);

        BasicContactDTO[] FindContactByNumber(PhoneDTO dtoPhone);
    }
}
