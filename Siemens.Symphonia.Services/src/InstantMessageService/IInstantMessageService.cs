using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace Siemens.Symphonia.Services.InstantMessageService
{
    /// <summary>
    /// Instant messaging as the client's views use it: a chat is opened with its participants.
    /// </summary>
    public interface IInstantMessageService
    {
        /// <summary>
        /// Creates a chat of the creator with the participants (IM addresses); returns its id.
        /// </summary>
        string CreateChat(PresenceDto creator, string[] participants, string chatName = null);
    }
}
