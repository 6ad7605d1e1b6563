namespace Siemens.Symphonia.Services.AppShareService
{
    /// <summary>
    /// Application sharing of a provider: whether a session can be made, and a new session for
    /// participants (its link, or null when it failed).
    /// </summary>
    public interface IAppShareService
    {
        bool Available { get; }

        string NewSession(string[] participants, string sSubject);
    }
}
