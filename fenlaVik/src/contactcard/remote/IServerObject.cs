namespace contactcard.remote
{
    /// <summary>
    /// Tells a listener of the extension a message: what, for which contact, in which mode, to whom.
    /// </summary>
    public delegate void MessageArrivedEvent(string _message, string _contactID, string _mode, string _destination);

    /// <summary>
    /// The contact-card server as the browser extension reaches it over .NET Remoting.
    /// </summary>
    public interface IServerObject
    {
        event MessageArrivedEvent MessageArrived;

        void PublishMessage(string _message, string _contactID, string _mode, string _destination);
    }
}
