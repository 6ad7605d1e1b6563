/*
 * Shared numeric and string codes for the virtual conference service, with no logic of their own.
 * Error and warning codes sit in blocks by thousands: 1000s conference DTO, 2000s voice, 3000s
 * web, 4000s conference user, 10000 to 13000 warnings and 20000 for a conference not found.
 * Several groups reuse small numbers such as 1 to 4, so a value means something only within its
 * own group.
 */
namespace Siemens.Symphonia.Services.VirtualConferenceControllerService
{
	public class VirtualConferenceConstants
	{
		/// <summary>
		/// The base value is not a specific error. The concrete codes run from 1001 to 1023, with
		/// 1018 and 1019 not assigned and 1023 listed before 1022.
		/// </summary>
		public const int VIRTUAL_CONFERENCE_DTO_ERRORS = 1000;

		public const int TITLE_MISSING = 1001;
		public const int CREATOR_MISSING = 1002;
		public const int START_DATETIME_MISSING = 1003;
		public const int COUNT_MISSING = 1004;
		public const int DURATION_MISSING = 1005;
		public const int CONFERENCE_MEDIA_MISSING = 1006;
		public const int CREATOR_NOT_IN_DOMAIN = 1007;
		public const int CONFERENCE_MEDIA_ELEMENT_0_MUST_BE_VOICE = 1008;
		public const int CONFERENCE_MEDIA_ELEMENT_1_MUST_BE_WEB = 1009;
		public const int CONFERENCE_MEDIA_NOT_WELL_FORMED = 1010;
		public const int DESCRIPTION_MISSING = 1011;
		public const int LEADER_CONFERENCE_HAS_NO_MODERATOR = 1012;
		public const int CONFERENCE_HAS_NO_INVITEES = 1013;
		public const int CREATOR_IS_NOT_AN_INVITEE = 1014;
		public const int LEADERLESS_CONFERENCE_MUST_HAVE_ALL_MODERATORS = 1015;
		public const int CREATOR_IS_NOT_A_MODERATOR = 1016;
		public const int SERVICE_REQUEST_IDENTITY_IS_NOT_THE_CREATOR = 1017;
		public const int DESCRIPTION_TOO_LONG = 1020;
		public const int TITLE_TOO_LONG = 1021;
		public const int SOURCE_ID_TOO_LONG = 1023;
		public const int URL_TOO_LONG = 1022;

		/// <summary>
		/// These length limits are plain numbers. The matching *_TOO_LONG codes are separate
		/// values, and nothing here links a limit to its code.
		/// </summary>
		public const int MAX_DESCRIPTION_LENGTH = 100;
		public const int MAX_TITLE_LENGTH = 100;
		public const int MAX_SOURCE_ID_LENGTH = 100;
		public const int MAX_URL_LENGTH = 100;
		public const int MAX_DISPLAY_NAME_LENGTH = 255;
		public const int MAX_CALLOUT_ADDRESS_LENGTH = 100;
		public const int MAX_INVITATION_ADDRESS_LENGTH = 100;
		public const int MAX_USER_ID_LENGTH = 127;

		public const int VOICE_CONFERENCE_DTO_ERRORS = 2000;

		public const int CANNOT_CREATE_VOICE_CONFERENCE = 2001;
		public const int INVALID_CALL_OUT_MODE = 2002;

		public const int WEB_CONFERENCE_DTO_ERRORS = 3000;
		public const int CANNOT_CREATE_WEB_CONFERENCE = 3001;
		public const int HTTP_UNAUTHORIZED_USER = 3002;
		public const int WEB_CONFERENCE_INVALID_PARAMETER = 3003;

		public const int CONFERENCE_USER_ERRORS = 4000;

		public const int CONFERENCE_USER_ROLE_UNDEFINED = 4001;
		public const int CONFERENCE_USER_ID_UNDEFINED = 4002;
		/// <summary>
		/// 4003 is not assigned in the user error block.
		/// </summary>
		public const int CONFERENCE_USER_UNUSABLE_FOR_WEB_CONFERENCE = 4004;
		public const int CONFERENCE_USER_NOT_IN_DOMAIN = 4005;
		public const int CONFERENCE_USER_ID_NOT_UNIQUE = 4006;
		public const int CONFERENCE_USER_CALL_OUT_ADDRESS_NOT_UNIQUE = 4007;
		public const int CONFERENCE_USER_ALREADY_EXISTS_IN_VIRTUALCONFERENCE = 4008;
		public const int CONFERENCE_USER_TYPE_UNDEFINED = 4009;
		public const int EXTERNAL_USER_CANT_BE_A_MODERATOR = 4010;
        public const int MISSING_WEB_CONF_AUTHENTICATION_ID = 4011;
        public const int MISSING_WEB_CONF_AUTHENTICATION_PASSWORD = 4012;
        public const int MISSING_WEB_CONF_SERVER_NAME = 4013;
        public const int WEB_CONF_CONNECTOR_NOT_FOUND = 4014;
        public const int CONFERENCE_USER_DISPLAY_NAME_TOO_LONG = 4015;
        public const int CONFERENCE_USER_CALLOUT_ADDRESS_TOO_LONG = 4016;
        public const int CONFERENCE_USER_INVITATION_ADDRESS_TOO_LONG = 4017;
        public const int CONFERENCE_USER_ID_TOO_LONG = 4018;        

		/// <summary>
		/// The warning bases are listed out of numeric order: 10000 user, 11000 voice, 12000 web,
		/// 13000 attribute. Only the user block has a concrete code, 10001.
		/// </summary>
		public const int WEB_CONFERENCE_DTO_WARNINGS = 12000;

		public const int CONFERENCE_ATTRIBUTE_DTO_WARNINGS = 13000;

		public const int VOICE_CONFERENCE_DTO_WARNINGS = 11000;

		public const int CONFERENCE_USER_WARNINGS = 10000;
		public const int CONFERENCE_USER_HAS_NO_CALL_OUT_ADDRESS = 10001;

		public const int CONFERENCE_NOT_FOUND_ERROR_CODE = 20000;

		public const string MODERATOR_ROLE = "MODERATOR";
		public const string PARTICIPANT_ROLE = "PARTICIPANT";

		public const string TCSPI_CLIENT = "TCSPI@";
		public const string WORKGROUP_CLIENT = "WG@";
		public const string RICH_CLIENT = "RICH CLIENT";
        public const string CONFERENCING_DETAILS = "CONFERENCING DETAILS";

		/// <summary>
		/// Index positions in the conference media list, in line with codes 1008 and 1009: element
		/// 0 is voice and element 1 is web.
		/// </summary>
		public const int VOICE_CONFERENCE_ELEMENT = 0;
		public const int WEB_CONFERENCE_ELEMENT = 1;

		/// <summary>
		/// User type values; 0 is not a user type here.
		/// </summary>
		public const int DOMAIN_USER = 1;
		public const int EXTERNAL_USER = 2;

        // Conference States according to the PublicWeb API
		public const int CONFERENCE_STATE_ANY = 0;

		/// <summary>
		/// Voice and web states share 1 to 4 with parallel names, and voice adds 5 for failure. 0
		/// is CONFERENCE_STATE_ANY, outside both ranges.
		/// </summary>
		public const int VOICE_CONFERENCE_IS_ACTIVE = 1;
		public const int VOICE_CONFERENCE_IS_CREATED = 2;
		public const int VOICE_CONFERENCE_IS_SCHEDULED = 3;
		public const int VOICE_CONFERENCE_IS_TERMINATED = 4;
		public const int VOICE_CONFERENCE_HAS_FAILED = 5;

		public const int WEB_CONFERENCE_IS_ACTIVE = 1;
		public const int WEB_CONFERENCE_IS_CREATED = 2;
		public const int WEB_CONFERENCE_IS_SCHEDULED = 3;
        public const int WEB_CONFERENCE_IS_TERMINATED = 4;

		/// <summary>
		/// Values 0 to 7 form one enumeration. 3 happens to equal 1 | 2, but 4 to 7 are not flag
		/// combinations, so compare with == rather than with bit tests.
		/// </summary>
		public const int USER_NOT_IN_CONFERENCE = 0;
		public const int USER_IN_WEB_CONFERENCE = 1;
		public const int USER_IN_VOICE_CONFERENCE = 2;
		public const int USER_IN_VOICE_AND_WEB_CONFERENCE = 3;
		public const int USER_IN_CONFERENCE_CONNECTING = 4;
		public const int USER_NOT_IN_CONFERENCE_CONNECTING_FAILED = 5;
		public const int USER_NOT_IN_CONFERENCE_REJECTED = 6;
		public const int USER_NOT_IN_CONFERENCE_TIMEDOUT = 7;

		public const int VCC_TEMPLATE = 1;
		public const int VCC_PREACTIVE = 2;
		public const int VCC_ALL = 0;

		/// <summary>
		/// VCC_SVC_EVENT_TOPIC is VCC_EVENT_TOPIC with ".SvcTopic" appended, so a prefix match on
		/// the first also matches the second.
		/// </summary>
		public const string VCC_EVENT_TOPIC =
			"com.siemens.symphonia.virtualconferencecontroller.eventing.impl.VCCEventPublisherImpl";
		public const string VCC_SVC_EVENT_TOPIC =
			"com.siemens.symphonia.virtualconferencecontroller.eventing.impl.VCCEventPublisherImpl.SvcTopic";

		public const string VCC_CONFID_FILTER = "conferenceID";
		public const string VCC_USER_ID = "userId";

		public const int ACCEPT_REJECT = 1;
		public const int ADD_ON_ANSWER = 2;

		/// <summary>
		/// Web conference type codes run from 1 to 9. ALL_WEB_CONFERENCE_TYPES is 10, one past the
		/// last type, and is not a bit mask.
		/// </summary>
		public const int SAMETIME_MEETING = 1;
		public const int LIVE_MEETING = 2;
		public const int NET_VIEWER = 3;
		public const int WEB_CONF_PROVIDER1 = 4;
		public const int WEB_CONF_PROVIDER2 = 5;
		public const int WEB_CONF_PROVIDER3 = 6;
		public const int WEB_CONF_PROVIDER4 = 7;
		public const int WEB_CONF_PROVIDER5 = 8;
		public const int WEBEX = 9;

		public const int ALL_WEB_CONFERENCE_TYPES = 10;
		
		/// <summary>
		/// Connector error codes 100 to 105 sit below the 1000 blocks and share 100 with the
		/// MAX_*_LENGTH limits, so the two must not be mixed.
		/// </summary>
		public const int MISSING_CONNECTOR_FULLY_QUALIFIED_HOSTNAME = 100;
		public const int MISSING_CONNECTOR_TYPE = 101;
		public const int MISSING_CONNECTOR_NAME = 102;
		public const int MISSING_CONNECTOR_USERNAME = 103;
		public const int MISSING_CONNECTOR_PASSWORD = 104;
		public const int INVALID_CONNECTOR_TYPE = 105;

		public const string VOICE_PORTAL_STARTER = "VOICE_PORTAL_STARTER=";
		public const string IBM_CONFERENCE = "IBM CONFERENCE=";
		public const string OPEN_CONFERENCE_STARTER = "OPEN_CONFERENCE_STARTER=";

		public const string TCSPI_REQUEST = "tcspi";

		/// <summary>
		/// Only 2 means not OK, and it is shared by the errors-only name and the
		/// errors-with-warnings name.
		/// </summary>
		public const int REPLY_STATUS_OK = 1;
		public const int REPLY_STATUS_NOT_OK_WITH_ERRORS = 2;
		public const int REPLY_STATUS_NOT_OK_WITH_ERRORS_AND_WARNINGS = 2;
		public const int REPLY_STATUS_OK_WITH_WARNINGS = 3;

		// used by GetWebConnectorUserPropertiesRequest
		public const int VOICE_ONLY = 1;
		/// <summary>
		/// Values 1 to 3 here are independent of the user presence values with the same numbers
		/// above.
		/// </summary>
		public const int VOICE_AND_WEB = 2;
		public const int WEB_ONLY = 3;

        public const int CONF_CREATED_MSSG = 1;
        public const int CONF_UPDATED_MSSG = 2;
        public const int CONF_PIN_REGENERATED_MSSG = 3;
        public const int CONF_MEDIA_ADDED_MSSG = 4;

        // constants for special roles in symphonia domain
        public const string ROLE_WEBSERVER = "Symphonia:WebServer";
        public const string ROLE_IBMCONFERENCE = "Symphonia:IBMConference";
	}
}
