/*
 * Gives names to the string and integer codes the conferencing service exchanges: the event
 * channel and its filter keys, a client source name, request markers, and integer codes grouped as
 * enumerations for conference types, states, media types, user roles, states and types, end
 * reasons, connect failures, recurrence exceptions, DTO class members, notifications and event
 * messages. Most enumeration blocks sit in their own range of hundreds and carry a MIN and MAX
 * pair equal to their lowest and highest codes. The event message values at the end are static
 * fields rather than constants.
 */
namespace Siemens.Symphonia.Services.ConferencingService
{
	/// <summary>
	/// Every member is const or static, so callers reach each one through the class name.
	/// </summary>
	public class ConferencingConstants
	{
		//EventService publisher constants

		public const string	EVENT_TOPIC = @"ConferencingEventChannel";
		/// <summary>
		/// Filter key strings grouped with EVENT_TOPIC under the publisher constants; the
		/// conference id key has the same spelling as the conferenceId member read from
		/// ConferenceDataDTO.
		/// </summary>
		public const string	EVENT_GENERAL_FILTER = @"general";
		public const string	EVENT_CONFID_FILTER = @"conferenceId";
		public const string  EVENT_USERID_FILTER = @"userId";

		public const string	CLIENT_SOURCE_ID_OUTLOOKPLUGIN	= @"OutlookPlugin";

		// Implicit constants
		/// <summary>
		/// Implicit constant to make the Publish(A)DTO methods issue the default DTO.
		/// </summary>
		public const string TUI_REQUEST = @"";

		/// <summary>
		/// Implicit constant for the Publish(A)DTO methods calls by TCSPI.
		/// </summary>
		public const string TCSPI_REQUEST	= @"tcspi";

		#region	ConferenceType Enumeration values
		/// <summary>
		/// These three codes start at 0 and have no MIN or MAX pair, so they share values with
		/// STATE_ANY, MEDIATYPE_UNKNOWN and the event message numbers; compare a value only against
		/// codes from the same block.
		/// </summary>
		public const int CONFERENCETYPE_DEFAULT			= 0;
		public const int CONFERENCETYPE_BROADCAST		= 1;
		public const int CONFERENCETYPE_LARGE_BROADCAST	= 2;
		#endregion	ConferenceType Enumeration values

		#region	ConferencingVersion 1

		#region	ConferenceState Enumeration values
		/// <summary>
		/// At 0 this lies below STATE_MIN, outside the bounded range of 1001 through 1008.
		/// </summary>
		public const int STATE_ANY = 0;

		public const int STATE_MIN = 1001;

		public const int	STATE_CREATED		= 1001;
		public const int	STATE_SCHEDULED = 1002;
		public const int	STATE_RUNNING		= 1003;
		public const int	STATE_ACTIVE		= 1004;
		public const int	STATE_LOCKED		= 1005;
		public const int	STATE_TERMINATED  = 1006;
		public const int  STATE_FAILED		= 1007;
		public const int	STATE_INVISIBLE	= 1008;

		/// <summary>
		/// STATE_MAX equals the highest state code, so the range 1001 to 1008 holds eight states; a
		/// new state added as 1009 needs STATE_MAX raised with it to stay inside the bounds.
		/// </summary>
		public const int STATE_MAX = 1008;
		#endregion	ConferenceState Enumeration values

		#region	MediaType Enumeration values
		/// <summary>
		/// MEDIATYPE_MIN equals MEDIATYPE_ALL, so ALL falls inside the range 1100 to 1103, while
		/// MEDIATYPE_UNKNOWN at 0 falls outside it.
		/// </summary>
		public const int	MEDIATYPE_MIN		= 1100;

		public const int  MEDIATYPE_UNKNOWN	= 0;

		public const int	MEDIATYPE_ALL		= 1100;
		public const int	MEDIATYPE_VOICE	= 1101;
		public const int	MEDIATYPE_WEB		= 1102;
		public const int	MEDIATYPE_VIDEO	= 1103;

		public const int	MEDIATYPE_MAX		= 1103;
		#endregion	MediaType Enumeration values

		#region	UserRole Enumeration values
		/// <summary>
		/// Only two roles exist, so the bounds span just 1201 and 1202.
		/// </summary>
		public const int	USERROLE_MIN				= 1201;

		public const int	USERROLE_PARTICIPANT		= 1201;
		public const int	USERROLE_MODERATOR		= 1202;

		public const int	USERROLE_MAX				= 1202;
		#endregion	UserRole Enumeration values

		#region	UserState Enumeration values
		/// <summary>
		/// The bounds 1301 to 1307 cover seven user states; USERSTATE_MAX must track the last entry
		/// if more are added.
		/// </summary>
		public const int	USERSTATE_MIN					= 1301;

		public const int	USERSTATE_JOINED				= 1301;
		public const int	USERSTATE_LEFT					= 1302;
		public const int	USERSTATE_CONNECTING			= 1303;
		public const int	USERSTATE_CONNECTING_FAILED	= 1304;
		public const int	USERSTATE_ENTERING			= 1305;
		public const int	USERSTATE_UNKNOWN				= 1306;
		public const int	USERSTATE_REJECTED			= 1307;

		public const int	USERSTATE_MAX					= 1307;
		#endregion	UserState Enumeration values

		#region	UserType Enumeration values
		public const int	USERTYPE_MIN		= 1401;

		public const int	USERTYPE_DOMAIN	= 1401;
		public const int	USERTYPE_EXTERNAL	= 1402;

		public const int	USERTYPE_MAX		= 1402;
		#endregion	UserType Enumeration values

		#region	EndReason Enumeration values
		/// <summary>
		/// The bounds 1501 to 1505 cover five end reasons.
		/// </summary>
		public const int	END_REASON_MIN = 1501;

		public const int	END_REASON_USERACTION	 = 1501;
		public const int	END_REASON_GRACETIMER	 = 1502;
		public const int	END_REASON_SHUTDOWN		 = 1503;
		public const int	END_REASON_STARTFAILED	 = 1504;
		public const int	END_REASON_OUTOFRESOURCES = 1505;

		public const int END_REASON_MAX = 1505;
		#endregion	EndReason Enumeration values

		#region	UserConnectingFailedReason Enumeration values
		/// <summary>
		/// The bounds 1601 to 1609 cover nine connect failure reasons, each one greater than the
		/// last.
		/// </summary>
		public const int	USERCONNECTINGFAILED_MIN = 1601;

		public const int	USERCONNECTINGFAILED_GENERAL_CALL_ERROR				= 1601;
		public const int	USERCONNECTINGFAILED_EMPTY_CALLOUTADDRESS				= 1602;
		public const int	USERCONNECTINGFAILED_DOMAINUSER_NO_PHONENUMBER		= 1603;
		public const int	USERCONNECTINGFAILED_ADDRESS_INCOMPLETE				= 1604;
		public const int	USERCONNECTINGFAILED_CALL_NOT_ACCEPTABLE_HERE		= 1605;
		public const int	USERCONNECTINGFAILED_RING_TIMEOUT						= 1606;
		public const int	USERCONNECTINGFAILED_BUSY									= 1607;
		public const int	USERCONNECTINGFAILED_NOT_FOUND							= 1608;
		public const int	USERCONNECTINGFAILED_USER_DIALOG_TIMEOUT				= 1609;

		public const int USERCONNECTINGFAILED_MAX = 1609;
		#endregion	UserConnectingFailedReason Enumeration values

		#region	RecurrenceExceptionType Enumeration values
		/// <summary>
		/// Unlike the blocks above, these four codes from 1701 to 1704 carry no MIN or MAX pair.
		/// </summary>
		public const int	RECURRENCE_EXCEPTION_TYPE_OLDOCCURRENCE = 1701;
		public const int	RECURRENCE_EXCEPTION_TYPE_MOVED			 = 1702;
		public const int	RECURRENCE_EXCEPTION_TYPE_DELETED		 = 1703;
		public const int	RECURRENCE_EXCEPTION_TYPE_DENIED			 = 1704;
		#endregion	RecurrenceExceptionType Enumeration values

		#region	ConferenceInputDTO ConferenceDataDTO ClassMember Enumeration values
		/// <summary>
		/// Class member codes are numbered in separate hundreds per DTO: 2000s for conference data,
		/// 2100s recurrence info, 2200s voice data, 2300s web data, 2700s conference user and 2800s
		/// voice user, so no two members share a code.
		/// </summary>
		public const int CONFERENCEDATADTO_CM_ISADHOC								= 2001;
		public const int CONFERENCEDATADTO_CM_SUBJECT								= 2002;
		public const int CONFERENCEDATADTO_CM_ISMODERATED							= 2003;
		public const int CONFERENCEDATADTO_CM_COUNT									= 2004;
		public const int CONFERENCEDATADTO_CM_SOURCEID								= 2005;
		public const int CONFERENCEDATADTO_CM_RESOURCEURL							= 2006;
		public const int CONFERENCEDATADTO_CM_PREVENTEMAILNOTIFICATION			= 2007;
		public const int CONFERENCEDATADTO_CM_VOICEDATA								= 2008;
		public const int CONFERENCEDATADTO_CM_WEBDATA								= 2009;
		public const int CONFERENCEDATADTO_CM_VIDEODATA								= 2010;
		public const int CONFERENCEDATADTO_CM_USERDATA								= 2011;
		public const int CONFERENCEDATADTO_CM_RECURRENCEINFO						= 2012;
		#endregion	ConferenceInputDTO ConferenceDataDTO ClassMember Enumeration values

		#region	RecurrenceInfoDTO ClassMember Enumeration values
		/// <summary>
		/// Four recurrence info members, 2101 to 2104.
		/// </summary>
		public const int RECURRENCEINFODTO_CM_SCHEDULETIME = 2101;
		public const int RECURRENCEINFODTO_CM_DURATION     = 2102;
		public const int RECURRENCEINFODTO_CM_CALENDARDATA = 2103;
		public const int RECURRENCEINFODTO_CM_ISSERIES     = 2104;
		#endregion	RecurrenceInfoDTO ClassMember Enumeration values

		#region	VoiceDataDTO ClassMember Enumeration values
		public const int VOICEDATADTO_CM_NAMERECORDING = 2201;
		public const int VOICEDATADTO_CM_DIRECTADD     = 2202;
		public const int VOICEDATADTO_CM_ACCESSCODE    = 2203;
		public const int VOICEDATADTO_CM_NODEID        = 2204;
		#endregion	VoiceDataDTO ClassMember Enumeration values

		#region	WebDataDTO ClassMember Enumeration values
		public const int WEBDATADTO_CM_CONNECTORID      = 2301;
		public const int WEBDATADTO_CM_PASSWORD         = 2302;
		public const int WEBDATADTO_CM_AUTHENTICATIONID = 2303;
		public const int WEBDATADTO_CM_AUTHENTICATIONPASSWORD = 2304;
		#endregion	WebDataDTO ClassMember Enumeration values

		#region	ConferenceUserDTO ClassMember Enumeration values
		public const int CONFERENCEUSERDTO_CM_DISPLAYNAME       = 2701;
		public const int CONFERENCEUSERDTO_CM_INVITATIONADDRESS = 2702;
		public const int CONFERENCEUSERDTO_CM_ROLE              = 2703;
		public const int CONFERENCEUSERDTO_CM_LOCALE            = 2704;
		public const int CONFERENCEUSERDTO_CM_TYPE              = 2705;
		public const int CONFERENCEUSERDTO_CM_ISINVITEE         = 2706;
		public const int CONFERENCEUSERDTO_CM_VOICEDATA         = 2707;
		public const int CONFERENCEUSERDTO_CM_WEBDATA           = 2708;
		public const int CONFERENCEUSERDTO_CM_VIDEODATA         = 2709;
		#endregion	ConferenceUserDTO ClassMember Enumeration values

		#region	VoiceUserDTO ClassMember Enumeration value
		/// <summary>
		/// Three voice user members, 2801 to 2803.
		/// </summary>
		public const int VOICEUSERDTO_CM_CALLOUTADDRESS = 2801;
		public const int VOICEUSERDTO_CM_ISDIALOUT      = 2802;
		public const int VOICEUSERDTO_CM_STATE          = 2803;
		#endregion	VoiceUserDTO ClassMember Enumeration value

		#region	NotificationType Enumeration
		/// <summary>
		/// Notification types use 5001 and 5002, and the triggers below start at 5011, so the two
		/// groups stay apart within the 5000s.
		/// </summary>
		public const int NOTIFICATION_TYPE_EMAIL = 5001;
		public const int NOTIFICATION_TYPE_SMS   = 5002;
		#endregion	NotificationType Enumeration

		#region	NotificationTrigger Enumeration
		public const int NOTIFICATION_TRIGGER_CONFERENCECREATED = 5011;
		public const int NOTIFICATION_TRIGGER_CONFERENCEUPDATED  = 5012;
		public const int NOTIFICATION_TRIGGER_CONFERENCESTARTED = 5013;
		public const int NOTIFICATION_TRIGGER_MEDIACHANGED = 5014;
		public const int NOTIFICATION_TRIGGER_PINREGENERATED = 5015;
		public const int NOTIFICATION_TRIGGER_USERADDED = 5016;
		public const int NOTIFICATION_TRIGGER_USERDELETED = 5017;
		#endregion	NotificationTrigger Enumeration


		#endregion	ConferencingVersion 1

		#region Events values
		/// <summary>
		/// These are static fields, not const, so their values are read at run time, can be
		/// reassigned, and cannot serve as switch case labels; their values 1 to 6 also overlap the
		/// conference type codes 1 and 2.
		/// </summary>
		public static int CONF_CREATED_MSSG = 1;
		public static int CONF_UPDATED_MSSG = 2;
		public static int CONF_PIN_REGENERATED_MSSG = 3;
		public static int CONF_MEDIA_ADDED_MSSG = 4;
		public static int CONF_USER_DELETED_MSSG = 5;
		public static int CONF_USER_ADDED_MSSG = 6;
		#endregion Events values

	}//class ConferencingConstants

}//namespace Siemens.Symphonia.Services.ConferencingService
