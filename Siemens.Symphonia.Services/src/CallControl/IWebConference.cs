namespace Siemens.Symphonia.Services.CallControl
{
    /// <summary>
    /// The web conferences of call control (screen sharing with the call's participants).
    /// </summary>
    public interface IWebConference
    {
    }
}
