/*
 * Defines the fixed vocabularies that the connector's protocol messages use, as enums whose text
 * form comes from EnumMember attributes. Most enums carry an explicit Value string, and that
 * string is written and read on the wire in place of the C# member name. The bare-EnumMember enums
 * use the member name itself. No methods or shared state exist here; serializers read only the
 * attributes. Renaming a member without a Value, or editing a Value, changes the expected wire
 * text. Reordering members shifts their underlying integers from 0, which matters wherever these
 * enums travel as numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using NLog;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using net.pridalor.clientapi.ServletConnector.proto;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    /// <summary>
    /// Under a converter that honours EnumMember, such as Newtonsoft's StringEnumConverter,
    /// Available is written as "AVAILABLE" and Unavailable as "UNAVAILABLE".
    /// </summary>
    public enum ImPresenceState
    {
        [EnumMember(Value = "AVAILABLE")]
        Available,
        [EnumMember(Value = "UNAVAILABLE")]
        Unavailable
    }

    /// <summary>
    /// Every Value here equals its member name, so the attribute pins the wire text: renaming a
    /// member while keeping its Value leaves the sent string unchanged.
    /// </summary>
    public enum EventType
    {
        [EnumMember(Value = "ActiveSpeaker")]
        ActiveSpeaker,
        [EnumMember(Value = "CallControl")]
        CallControl,
        [EnumMember(Value = "CallControlMgmt")]
        CallControlMgmt,
        [EnumMember(Value = "CallControlMsg")]
        CallControlMsg,
        [EnumMember(Value = "Conferences")]
        Conferences,
        [EnumMember(Value = "Contacts")]
        Contacts,
        [EnumMember(Value = "DeviceControl")]
        DeviceControl,
        [EnumMember(Value = "HttpProgress")]
        HttpProgress,
        [EnumMember(Value = "InstantMessaging")]
        InstantMessaging,
        [EnumMember(Value = "Journal")]
        Journal,
        [EnumMember(Value = "Rules")]
        Rules,
        [EnumMember(Value = "ScreenSharing")]
        ScreenSharing,
        [EnumMember(Value = "TeamControl")]
        TeamControl,
        [EnumMember(Value = "TellMeWhen")]
        TellMeWhen,
        [EnumMember(Value = "User")]
        User,
        [EnumMember(Value = "Voicemail")]
        Voicemail,
        [EnumMember(Value = "WebConference")]
        WebConference,
        [EnumMember(Value = "WebSocket")]
        WebSocket
    }
}

namespace net.pridalor.clientapi.ServletConnector.proto
{
    #region ENUMS

    /// <summary>
    /// Bare EnumMember uses the member name as wire text, so HOLD travels as "HOLD"; numerically
    /// INITIATED is 0 and CALLBACK is 9.
    /// </summary>
    [DataContract]
    public enum CallState
    {
        [EnumMember]
        INITIATED,
        [EnumMember]
        ALERTING,
        [EnumMember]
        CONNECTED,
        [EnumMember]
        CONFERENCED,
        [EnumMember]
        BUSY,
        [EnumMember]
        HOLD,
        [EnumMember]
        MUTED,
        [EnumMember]
        FAILED,
        [EnumMember]
        UNKNOWN,
        [EnumMember]
        CALLBACK
    }

    /// <summary>
    /// Shares several names with ConferenceState but not their numbers: ACTIVE is 5 here and 3
    /// there, so converting between the two must go by name, not by integer cast.
    /// </summary>
    [DataContract]
    public enum ConferenceCause
    {
        [EnumMember]
        UNKNOWN,
        [EnumMember]
        CREATED,
        [EnumMember]
        DELETED,
        [EnumMember]
        MODIFIED,
        [EnumMember]
        TERMINATED,
        [EnumMember]
        ACTIVE,
    }

    [DataContract]
    public enum ConferenceState
    {
        [EnumMember]
        UNKNOWN,
        [EnumMember]
        CREATED,
        [EnumMember]
        RUNNING,
        [EnumMember]
        ACTIVE,
        [EnumMember]
        SCHEDULED,
        [EnumMember]
        TERMINATED,
        [EnumMember]
        FAILED
    }

    /// <summary>
    /// UNKNOWN is first, so an unset ConferenceType field defaults to UNKNOWN (0).
    /// </summary>
    [DataContract]
    public enum ConferenceType
    {
        [EnumMember]
        UNKNOWN,
        [EnumMember]
        PBX,
        [EnumMember]
        MEDIA
    }

    /// <summary>
    /// UNKNOWN is last (2), so an unset Direction defaults to IN (0), not UNKNOWN.
    /// </summary>
    [DataContract]
    public enum Direction
    {
        [EnumMember]
        IN,
        [EnumMember]
        OUT,
        [EnumMember]
        UNKNOWN
    }

    /// <summary>
    /// As with Direction, UNKNOWN is 2 and the default value 0 is IN_SERVICE.
    /// </summary>
    [DataContract]
    public enum DeviceState
    {
        [EnumMember]
        IN_SERVICE,
        [EnumMember]
        OUT_OF_SERVICE,
        [EnumMember]
        UNKNOWN
    }

    /// <summary>
    /// UNKNOWN is 0 here, unlike DeviceState, so an unset DeviceType reads as UNKNOWN.
    /// </summary>
    [DataContract]
    public enum DeviceType
    {
        [EnumMember]
        UNKNOWN,
        [EnumMember]
        STANDARD,
        [EnumMember]
        CONFERENCE
    }

    /// <summary>
    /// permitted_services:ANSWER,ALTERNATE,CALLBACK,TERMINATE,
    /// CONFERENCE,CONSULTATION,DEFLECT,HOLD,MAKECALL,RETRIEVE,
    /// TRANSFER,MUTE,UNMUTE,LOCK,UNLOCK,ADD_TO_CONFERENCE,
    /// HANDOVER
    /// </summary>
    [DataContract]
    public enum PermittedService
    {
        /// <summary>
        /// The Value strings, not the C# names, are the wire text. Makecall is sent as "MAKECALL",
        /// and TransferToVoice as "TRANSFER_TO_VOICE".
        /// </summary>
        [EnumMember(Value = "ANSWER")]
        Answer,
        [EnumMember(Value = "ALTERNATE")]
        Alternate,
        [EnumMember(Value = "CALLBACK")]
        Callback,
        [EnumMember(Value = "TERMINATE")]
        Terminate,
        [EnumMember(Value = "CONFERENCE")]
        Conference,
        [EnumMember(Value = "CONSULTATION")]
        Consultation,
        [EnumMember(Value = "DEFLECT")]
        Deflect,
        [EnumMember(Value = "HOLD")]
        Hold,
        [EnumMember(Value = "MAKECALL")]
        Makecall,
        [EnumMember(Value = "RETRIEVE")]
        Retrieve,
        [EnumMember(Value = "TRANSFER")]
        Transfer,
        [EnumMember(Value = "MUTE")]
        Mute,
        [EnumMember(Value = "UNMUTE")]
        Unmute,
        [EnumMember(Value = "LOCK")]
        Lock,
        [EnumMember(Value = "UNLOCK")]
        Unlock,
        [EnumMember(Value = "ADD_TO_CONFERENCE")]
        ADD_TO_CONFERENCE,
        [EnumMember(Value = "HANDOVER")]
        Handover,
        [EnumMember(Value = "ADD_WEBCONFERENCE")]
        ADD_WEBCONFERENCE,
        /// <summary>
        /// The underscore exists only in the Value, so parsing "TRANSFER_TO_VOICE" relies on the
        /// attribute and not on the PascalCase name.
        /// </summary>
        [EnumMember(Value = "TRANSFER_TO_VOICE")]
        TransferToVoice,
        [EnumMember(Value = "REJECT")]
        Reject,
        [EnumMember(Value = "CHANGE_ROLE")]
        ChangeRole
    }

    /// <summary>
    /// An unset RecordingStatus is STARTED (0).
    /// </summary>
    [DataContract]
    public enum RecordingStatus
    {
        [EnumMember]
        STARTED,
        [EnumMember]
        PAUSED,
        [EnumMember]
        STOPPED
    }

    /// <summary>
    /// An unset Role is MODERATOR (0).
    /// </summary>
    [DataContract]
    public enum Role
    {
        [EnumMember]
        MODERATOR, // moderator
        [EnumMember]
        PARTICIPANT   // participant
    }

    /// <summary>
    /// UNKNOWN is 0, so it is the default ScreenSharingRole.
    /// </summary>
    [DataContract]
    public enum ScreenSharingRole
    {
        [EnumMember]
        UNKNOWN,
        [EnumMember]
        PRESENTER,
        [EnumMember]
        VIEWER
    }


    /// <summary>
    /// Distinct from ScreenSharingState1To1, and no member names overlap, so values of one cannot
    /// be mapped to the other by name.
    /// </summary>
    [DataContract]
    public enum ScreenSharingState
    {
        [EnumMember]
        DISABLED,
        [EnumMember]
        ENABLED,
        [EnumMember]
        STARTED,
        [EnumMember]
        STOPPED
    }
    /// <summary>
    /// Without a Value, underscores stay in the wire text: PRESENTER_MODIFIED is written as
    /// "PRESENTER_MODIFIED".
    /// </summary>
    [DataContract]
    public enum ScreenSharingState1To1
    {
        [EnumMember]
        CREATED,
        [EnumMember]
        RUNNING,
        [EnumMember]
        TERMINATED,
        [EnumMember]
        PRESENTER_MODIFIED,
        [EnumMember]
        PRESENTATION_STOPPED
    }

    /// <summary>
    /// DISABLED, ENABLED and STARTED sit at 0 to 2, the same names and numbers as in
    /// ScreenSharingState, but there is no STOPPED member.
    /// </summary>
    [DataContract]
    public enum WebConferenceState
    {
        [EnumMember]
        DISABLED,
        [EnumMember]
        ENABLED,
        [EnumMember]
        STARTED
    }

    #endregion
}
