using PridaLor.Connector.Dto;
using System;
using System.Collections.Generic;

namespace PridaLor.Connector
{
    /// <summary>
    /// Contract between the calendar add-in and the communications client for conferences,
    /// presence, devices and server logon.
    /// </summary>
    public interface IConnector
    {
        string GetMySystemId();
        /// <summary>
        /// Returns a reply, not a result wrapper, so failures show as exceptions or null.
        /// </summary>
        AddParticipantReply Addparticipant(string conferenceId, ConferenceUserDTO conferenceUser);
        void AddWebConference(string conferenceId, string requesterId, WebDataDTO webConference);
        ConferenceDtoResultArgs CreateConferenceEx(ConferenceDataDTO dtoConference);
        ServiceResultArgs DeleteConferenceEx(string conferenceId);
        ServiceResultArgs DeleteOccurrence(string conferenceId, string recurrenceId, string sRequesterId);
        ConferenceDataDTO GetActiveConference(string conferenceId, string userId);
        ConferenceDataDTO GetConference(string conferenceId);
        ConferenceDtoResultArgs GetConferenceEx(string conferenceId);
        /// <summary>
        /// mediaTypes holds MEDIATYPE_* codes; notificationType and triggerType hold NOTIFICATION_*
        /// codes.
        /// </summary>
        GetConferenceNotificationResultArgs GetConferenceNotification(int notificationType, int triggerType, string conferenceId, string userId, string locale, int[] mediaTypes);
        GetConferenceOccurrenceNotificationResultArgs GetConferenceOccurrenceNotification(int notificationType, int triggerType, string conferenceId, string recurrenceId, string userId, string locale);
        ConferenceLightDTO[] GetConferencesForUser(string conferenceId, string userId);
        ConferenceUserDTO GetConferenceUser(string conferenceId, string userId);
        DeviceListDTO GetDeviceList(UserIdentityDTO userId);
        List<string> GetLicenses();
        string GetParameter(string sKeyName);
        GetTelNumbersResultArgs GetTelNumbers(string email);
        UserPresenceStatusResultArgs31 GetAvailablePresenceStates();
        UserPresenceStatusResultArgs31 GetUserPresenceStatus(string sSubscriber, string[] presentities);
        GetWebConferenceLinkResultArgs GetWebConferenceLink(string conferenceId, string userId);
        /// <summary>
        /// Takes the enum, but the status is read back as an int in PresenceUserStatus.
        /// </summary>
        ServiceResultArgs SetUserPresenceStatus(string sPresentity, PresenceManagement31.UserStatus eUserStatus);
        ConferenceDtoResultArgs UpdateConference(ConferenceDataDTO dtoConference, string requesterId);
        /// <summary>
        /// The parameter is spelled calenderData; named arguments must use that spelling.
        /// </summary>
        ConferenceDtoResultArgs UpdateOccurrence(string conferenceId, byte[] calenderData, string recurrenceId, string requesterId);
        void StartLyncAppSharing(string email);

        /*
         * This is set if any configuration enables callout as the preferred method.
         */
        bool GetCallOutAllowed();

        /*
         * This is the configured value for Webconfig Media Config, i.e. whether screen sharing is enabled.
         */
        bool GetWebRtcEnableScreenSharing();

        /*
         * This gives true iff Connector is version 1.1 or higher.
         */
        bool GetIsUCV11OrHigher();

        /*
         * This gives true iff telephone numbers are formatted in HTML. 
         * Invites need to conform to it.
         * Gives false for older unsupported or unknown Connector versions.
         */
        bool GetConferenceInviteHTMLMode();

        /// <summary>
        /// Pipe calls manage the IPC link to the client; the server calls below manage the
        /// conference server logon.
        /// </summary>
        void ConnectPipe();
        /// <summary>
        /// The kill flag defaults to false.
        /// </summary>
        void DisconnectPipe(bool kill = false);

        bool IsPipeAvailable { get; }


        /// <summary>
        /// Indicates whether Server supports connecting directly to its IP address
        /// or the OSCTP Connector needs to be used.
        /// </summary>
        bool DirectServerConnection { get; }

        int ConnectionPoolingInterval { get; }

        /// <summary>
        /// ExternalConfiguration comes from the client; after a successful PUT the configuration
        /// event handler sets LocalConfiguration to null.
        /// </summary>
        Dictionary<string, byte[]> ExternalConfiguration { get; }
        Dictionary<string, byte[]> LocalConfiguration { set; }

		/// <summary>
		/// A failed result has Done set to false as well as Successful, as TestLogonResultArgs sets
		/// both.
		/// </summary>
		TestLogonResultArgs ConnectServer(LogonParameters testCredentials, bool serverChanged);
        void DisconnectServer();
        bool IsServerAvailable { get; }

        bool ForceNewServerConnection { get; set; }
        bool IsLogged { get; }
        bool ConnectionTimer { get; set; }

        /// <summary>
        /// Raised by the configuration event handler only after a PUT succeeds; a failed PUT raises
        /// nothing.
        /// </summary>
        event EventHandler OnPutExternalConfiguration;

        void TriggerOnPutExternalConfiguration(bool success);

        /// <summary>
        /// Raised only after the new external configuration has been parsed and stored.
        /// </summary>
        event EventHandler ExternalConfigurationUpdated;

        void TriggerExternalConfigurationUpdated();
    }
}
