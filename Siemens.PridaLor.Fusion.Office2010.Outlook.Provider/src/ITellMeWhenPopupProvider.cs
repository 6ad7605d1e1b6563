/*
 * Actions the popup form hands off: placing a call, starting an IM session, sending an e-mail.
 */
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{
    public interface ITellMeWhenPopupProvider
    {
        void makeCall(string phoneNumber);

        void createImSession(string imAddress);

        void sendEmail(string eMailAddress);
    }
}
