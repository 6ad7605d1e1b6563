namespace Siemens.Symphonia.Services.MailBoxService
{
    /// <summary>
    /// The user's voice mailbox: the services that count its messages implement it.
    /// </summary>
    public interface IMailBoxService
    {
    }
}
