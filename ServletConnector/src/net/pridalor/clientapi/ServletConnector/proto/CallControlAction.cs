/*
 * Request bodies for call and conference control operations, serialized with Newtonsoft.Json. Each
 * nested class is the payload of one operation and carries the identifier it works on: a call id,
 * a conference id or a connection id, and some also carry a CallInfo snapshot. Action groups one
 * property per operation, and its lowercase property names act as the JSON keys. Nullable bools
 * and arrays let a field be left unset. Role and RecordingStatus fields here carry no
 * StringEnumConverter attribute, unlike the enum fields in Call.
 */
using Newtonsoft.Json;
using System;

namespace net.pridalor.clientapi.ServletConnector.proto
{
    class CallControlAction
    {
        /// <summary>
        /// Payload for picking up a team call; Action exposes it under the key pickupTeamCall, not
        /// teamPickup.
        /// </summary>
        public class TeamPickup
        {
            public string callId { get; set; }
        }

        /// <summary>
        /// calledNumbers is an array, so one request can name several numbers; addLineOut is
        /// nullable so the flag can be left out.
        /// </summary>
        public class MakeCall
        {
            public string prefDevice { get; set; }
            public string[] calledNumbers { get; set; }
            public string title { get; set; }
            public bool? addLineOut { get; set; }
            public CallInfo callInfo { get; set; }
        }

        public class AcceptCall
        {
            public string callId { get; set; }
        }

        /// <summary>
        /// Besides the call id, carries a CallInfo snapshot; RetrieveCall, TransferCall and
        /// MergeCalls do the same.
        /// </summary>
        public class DropCall
        {
            public string callId { get; set; }
            public CallInfo call { get; set; }
        }

        public class HoldCall
        {
            public string callId { get; set; }
        }

        public class RetrieveCall
        {
            public string callId { get; set; }
            public CallInfo call { get; set; }
        }

        /// <summary>
        /// handOverTo names the target the call is handed to.
        /// </summary>
        public class HandoverCall
        {
            public string callId { get; set; }
            public string handOverTo { get; set; }
        }

        /// <summary>
        /// transferTo names the transfer target; the call id selects which call moves.
        /// </summary>
        public class TransferCall
        {
            public string callId { get; set; }
            public string transferTo { get; set; }
            public CallInfo call { get; set; }
        }

        public class Callback
        {
            public string callId { get; set; }
        }

        /// <summary>
        /// Names both legs of the merge: the currently active call and the held one.
        /// </summary>
        public class MergeCalls
        {
            public string activeCallId { get; set; }
            public string heldCallId { get; set; }
            public CallInfo call { get; set; }
        }

        /// <summary>
        /// Join, drop, mute, unmute, lock and unlock each take only a conference id; the
        /// participant classes further down take a connection id instead.
        /// </summary>
        public class JoinConference
        {
            public string conferenceId { get; set; }
        }

        public class DropConference
        {
            public string conferenceId { get; set; }
        }

        public class MuteConference 
        {
            public string conferenceId { get; set; }
        }

        public class UnmuteConference 
        {
            public string conferenceId { get; set; }
        }

        public class LockConference 
        {
            public string conferenceId { get; set; }
        }

        public class UnlockConference 
        {
            public string conferenceId { get; set; }
        }

        public class DropConferenceParticipant
        {
            public string connectionId { get; set; }
        }

        public class MuteConferenceParticipant
        {
            public string connectionId { get; set; }
        }

        public class UnmuteConferenceParticipant
        {
            public string connectionId { get; set; }
        }

        /// <summary>
        /// role is a Role enum with no converter attribute on it.
        /// </summary>
        public class ChangeParticipantRole
        {
            public string connectionId { get; set; }
            public Role role { get; set; }
        }
        
        /// <summary>
        /// Pairs a conference id with a web connector id.
        /// </summary>
        public class StartWebCollaboration
        {
            public string conferenceId { get; set; }
            public string webConnectorId { get; set; }
        }

        public class NormalizeNumber
        {
            public string number { get; set; }
        }

        /// <summary>
        /// Has no properties, so Newtonsoft.Json writes it as an empty object {}.
        /// </summary>
        public class SnapShotCallInfo
        {
        }

        /// <summary>
        /// contactLookup is nullable, so the flag can be left unset.
        /// </summary>
        public class SnapshotConference
        {
            public string conferenceId { get; set; }
            public bool? contactLookup { get; set; }
        }

        /// <summary>
        /// renewPin is nullable; locales lists the locale codes requested.
        /// </summary>
        public class GetMailContent
        {
            public string conferenceId { get; set; }
            public bool? renewPin { get; set; }
            public string[] locales { get; set; }
        }

        /// <summary>
        /// Carries a connection id and a conference id together with the number, display name and
        /// email of the party to add.
        /// </summary>
        public class AddToConference
        {
            public string connectionId { get; set; }
            public string conferenceId { get; set; }
            public string number { get; set; }
            public string display { get; set; }
            public string email { get; set; }
        }

        /// <summary>
        /// Also has no properties and serializes as {}.
        /// </summary>
        public class SnapshotDeviceInfo
        {
        }

        public class AddWebConference
        {
          public string conferenceId { get; set; }
        }

        /// <summary>
        /// command uses RecordingStatus, the same enum Conference reports as recordingStatus.
        /// </summary>
        public class ControlRecording
        {
            public string conferenceId { get; set; }
            public RecordingStatus command { get; set; }
        }

        /// <summary>
        /// Property names are the JSON keys, so renaming one changes the wire format; note
        /// snapshotCallInfo differs in casing from its type SnapShotCallInfo.
        /// </summary>
        public class Action
        {
            public MakeCall makeCall { get; set; }
            public AcceptCall acceptCall { get; set; }
            public DropCall dropCall { get; set; }
            public HoldCall holdCall { get; set; }
            public RetrieveCall retrieveCall { get; set; }
            public HandoverCall handoverCall { get; set; }
            public TransferCall transferCall { get; set; }
            public Callback callback { get; set; }
            public MergeCalls mergeCalls { get; set; }
            public AddWebConference addWebConference { get; set; }

            public JoinConference joinConference { get; set; }
            public DropConference dropConference { get; set; }

            public MuteConference muteConference { get; set; }
            public UnmuteConference unmuteConference { get; set; }
            public LockConference lockConference { get; set; }
            public UnlockConference unlockConference { get; set; }

            public DropConferenceParticipant dropConferenceParticipant { get; set; }
            public MuteConferenceParticipant muteConferenceParticipant { get; set; }
            public UnmuteConferenceParticipant unmuteConferenceParticipant { get; set; }

            public AddToConference addToConference { get; set; }
            public ChangeParticipantRole changeParticipantRole { get; set; }

            public TeamPickup pickupTeamCall { get; set; }

            public NormalizeNumber normalizeNumber { get; set; }

            public SnapShotCallInfo snapshotCallInfo { get; set; }

            public SnapshotConference snapshotConference { get; set; }
            public SnapshotDeviceInfo snapshotDeviceInfo { get; set; }

            public GetMailContent getMailContent { get; set; }

            public ControlRecording controlRecording { get; set; }
        }

        /// <summary>
        /// With default numbering, ALL is 0, TEMPLATE 1 and SCHEDULED 2.
        /// </summary>
        public enum ConferenceStateType
        {
            ALL,
            TEMPLATE,
            SCHEDULED
        }
    }
}
