/*
 * Declares the call-control requests as separate methods. Calls are addressed by callId,
 * conferences by conferenceId and participants by connectionId. Most methods return nothing, while
 * the lookups return ConferenceData, lists, CallInfo or DeviceInfo. A caller that holds the
 * interface gets the optional parameter defaults from this declaration, whatever defaults the
 * implementing class declares.
 */
using System;
using net.pridalor.clientapi.ServletConnector.proto;
using NLog;
using Newtonsoft.Json;
using ServletConnector.Exceptions;
using System.Collections.Generic;
using System.Text;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// What CallControlConnector offers to the users of IxdefenServletConnector; one method a request.
    /// </summary>
    public interface ICallControlConnector
    {
        void AcceptCall(string callId);

        void AddToConference(string connectionId, string conferenceId, string number, string display, string email);

        void AddWebConference(string conferenceId);

        void ControlRecording(string conferenceId, RecordingStatus command);

        void ChangeParticipantRole(string connectionId, Role role);

        /// <summary>
        /// Creation and update both return a ConferenceData. The flag defaults to false, so it
        /// stays off unless a caller sets it.
        /// </summary>
        ConferenceData CreateConference(ConferenceData conference, bool preventMailNotification = false);

        void DeleteConference(string conferenceId);

        void DropCall(string callId, CallInfo call);

        void DropConference(string conferenceId);

        void DropConferenceParticipant(string connectionId);

        List<ConferenceData> GetAllConferences();

        List<string> GetConferenceBridges();

        /// <summary>
        /// contactLookup defaults to true here and in SnapshotConference, so both get true unless a
        /// caller passes false.
        /// </summary>
        ConferenceData GetConferenceById(string conferenceId, bool contactLookup = true);

        string GetEntranceGracePeriod();

        string GetFastviewerExecutableLink(string conferenceId);

        string GetFastviewerExecutableName(string conferenceId);

        ByteArrayFile GetFastviewerExecutable(string conferenceId, OperatingSystem operatingSystem);

        string GetFastviewerSessionId(string conferenceId);

        FastViewer GetFastviewerVersion(string conferenceId);

        MailContent GetMailContent(string conferenceId, bool renewPin, string[] locales);

        string GetModeratedConferenceRequiresDialoutModerator();

        List<ConferenceData> GetScheduledConferences();

        List<ConferenceData> GetTemplateConferences();

        void HandOverCall(string callId, string handoverTarget);

        void HoldCall(string callId);

        void JoinConference(string conferenceId);

        void LockConference(string conferenceId);

        /// <summary>
        /// There are four MakeCall overloads: one number, or an array of numbers with a title, each
        /// with or without a preferred device. addLineOut is false unless it is given.
        /// </summary>
        void MakeCall(string calledNumber, bool addLineOut = false);

        void MakeCall(string prefDevice, string calledNumber, bool addLineOut = false);

        void MakeCall(string[] calledNumbers, string title, bool addLineOut = false);

        void MakeCall(string prefDevice, string[] calledNumbers, string title, bool addLineOut = false);

        void MergeCalls(CallInfo call);

        void MuteConference(string conferenceId);

        void MuteConferenceParticipant(string connectionId);

        string NormalizeNumber(string number);

        void PickupTeamCall(string callId);

        void RequestCallback(string callId);

        void RetrieveCall(string callId, CallInfo call);

        CallInfo SnapshotCallInfo();

        ConferenceData SnapshotConference(string conferenceId, bool contactLookup = true);

        DeviceInfo SnapshotDeviceInfo();

        void TransferCall(string callId, string transferTarget, CallInfo call);

        void UnlockConference(string conferenceId);

        void UnmuteConference(string conferenceId);

        void UnmuteConferenceParticipant(string connectionId);

        /// <summary>
        /// The flag is named preventEMailNotification here but preventMailNotification in
        /// CreateConference, so a named argument must use the spelling of the method being called.
        /// </summary>
        ConferenceData UpdateConference(ConferenceData conference, bool preventEMailNotification = false);

        /// <summary>
        /// The occurrence methods address one occurrence by conferenceId plus recurrenceId. The
        /// update carries its new data as raw calendar bytes.
        /// </summary>
        void DeleteConferenceOccurance(string conferenceId, string recurrenceId);

        void UpdateConferenceOccurance(string conferenceId, string recurrenceId, byte[] calendarData);

        void CreateWebConference(Participant[] participants);
    }
}
