/*
 * Holds the data of one application-sharing session as plain settable properties: conference and
 * web-conference identifiers and password, several links, a fault text with an ErrorState,
 * version, title and moderation flags; nothing here checks the values.
 */
namespace Siemens.Symphonia.Services.AppShareService
{
    public class AppShareSessionData
    {
        public string ConferenceId { get; set; }
        public string WebConferenceId { get; set; }
        public string WebConferencePassword { get; set; }
        public string FaultString { get; set; }
        public ErrorState State { get; set; }
        public string WebLink { get; set; }
        public string MasterLink { get; set; }
        public string ParticipantLink { get; set; }
        public string CachedLink { get; set; }
        public string Version { get; set; }
        public bool IsModerated { get; set; }
        public bool IsModerator { get; set; }
        public string Title { get; set; }
    }
}
