/*
 * Defines the integer codes, length limits and marker strings for virtual conference handling, and
 * turns lists of error codes into readable text. Error codes are grouped by thousands. A bare base
 * value such as 1000, 2000, 3000 or 4000 names a family, and the codes after it belong to that
 * family; warning families sit between 10000 and 13000. Most other groups restart their numbering
 * at 0 or 1, so the same number means different things in different groups, and a value can only
 * be read together with the group it came from. GetErrorsMessage reads nothing but its argument
 * and these constants.
 */
using System;
using System.Text;

namespace Siemens.OptiClient.SharedServices.VirtualConferenceController
{
    /// <summary>
    /// Every member except GetErrorsMessage is a const, and that method is static, so the class is
    /// used without creating an instance.
    /// </summary>
    internal class VirtualConferenceConstants
    {
        // Error codes

        // Dto error codes  - Virtual Conference
        public const int VIRTUAL_CONFERENCE_DTO_ERRORS = 1000;
        /// <summary>
        /// Field codes count up from the family base 1000. The values 1018 and 1019 are not
        /// defined, so GetErrorsMessage would print them as unknown codes.
        /// </summary>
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
        /// <summary>
        /// The *_TOO_LONG codes match by name the MAX_*_LENGTH limits below; for example, a
        /// 101-character title is over MAX_TITLE_LENGTH of 100. URL_TOO_LONG is 1022 and
        /// SOURCE_ID_TOO_LONG is 1023, which is the reverse of their listed order.
        /// </summary>
        public const int DESCRIPTION_TOO_LONG = 1020;
        public const int TITLE_TOO_LONG = 1021;
        public const int SOURCE_ID_TOO_LONG = 1023;
        public const int URL_TOO_LONG = 1022;
        /// <summary>
        /// Most limits are 100, display names allow 255 and user IDs 127. The value 100 also
        /// appears as a connector code further down, so a bare 100 needs its group to be read.
        /// </summary>
        public const int MAX_DESCRIPTION_LENGTH = 100;
        public const int MAX_TITLE_LENGTH = 100;
        public const int MAX_SOURCE_ID_LENGTH = 100;
        public const int MAX_URL_LENGTH = 100;
        public const int MAX_DISPLAY_NAME_LENGTH = 255;
        public const int MAX_CALLOUT_ADDRESS_LENGTH = 100;
        public const int MAX_INVITATION_ADDRESS_LENGTH = 100;
        public const int MAX_USER_ID_LENGTH = 127;
        

        // Dto error codes - Voice Conference 
        public const int VOICE_CONFERENCE_DTO_ERRORS = 2000;    
        public const int CANNOT_CREATE_VOICE_CONFERENCE = 2001;
        public const int INVALID_CALL_OUT_MODE  = 2002;

        // Dto error codes - Web Conference
        public const int WEB_CONFERENCE_DTO_ERRORS = 3000;                        
        public const int CANNOT_CREATE_WEB_CONFERENCE = 3001;
        public const int HTTP_UNAUTHORIZED_USER = 3002;
        public const int WEB_CONFERENCE_INVALID_PARAMETER = 3003;

        // Dto error codes - Conference user (Includes Web Conference user and Voice Conference user)
        public const int CONFERENCE_USER_ERRORS = 4000;
        /// <summary>
        /// User codes follow the base 4000. The value 4003 is not defined, so it would be reported
        /// as an unknown code.
        /// </summary>
        public const int CONFERENCE_USER_ROLE_UNDEFINED = 4001;
        public const int CONFERENCE_USER_ID_UNDEFINED = 4002;                                                        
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
                      
        // Dto warning codes - Web Conference
        public const int WEB_CONFERENCE_DTO_WARNINGS = 12000;

        // Dto warning codes - Conference attribute
        public const int CONFERENCE_ATTRIBUTE_DTO_WARNINGS = 13000;      

        // Dto warning codes - Voice Conference
        public const int VOICE_CONFERENCE_DTO_WARNINGS = 11000;

        // Dto warning codes - Conference user (Includes WebConference user and Voice Conference user) 
        public const int CONFERENCE_USER_WARNINGS = 10000;
        /// <summary>
        /// 10001 belongs to the user warning family 10000, which is listed after the 11000 to 13000
        /// bases.
        /// </summary>
        public const int CONFERENCE_USER_HAS_NO_CALL_OUT_ADDRESS = 10001;
        /// <summary>
        /// 20000 belongs to no family block, but GetErrorsMessage still names it.
        /// </summary>
        public const int CONFERENCE_NOT_FOUND_ERROR_CODE = 20000;
             
        #region Alias Strings
        /// <summary>
        /// Role names are upper-case literals, and ordinary string equality is case-sensitive, so
        /// "moderator" would not match MODERATOR_ROLE.
        /// </summary>
        public const string MODERATOR_ROLE = "MODERATOR";
        public const string PARTICIPANT_ROLE = "PARTICIPANT";
        public const string TCSPI_CLIENT = "TCSPI@";
        public const string WORKGROUP_CLIENT = "WG@";
        public const string RICH_CLIENT = "RICH CLIENT";
        public const string CONFERENCING_DETAILS = "CONFERENCING DETAILS";
        #endregion Alias Strings

        #region Media Type

        /// <summary>
        /// Media element positions: 0 is the voice element and 1 the web element, the same
        /// positions named by codes 1008 and 1009.
        /// </summary>
        public const int VOICE_CONFERENCE_ELEMENT = 0;
        public const int WEB_CONFERENCE_ELEMENT = 1;
        #endregion

        #region Conference user type

        /// <summary>
        /// No user type has the value 0; numbering starts at 1.
        /// </summary>
        public const int DOMAIN_USER = 1;
        public const int EXTERNAL_USER = 2;

        #endregion Conference user type

        #region Conference Status

        // States in which we can allow a user to connect to a conference
        public const int CONFERENCE_STATE_ANY = 0;

        #region Voice Conference States
        /// <summary>
        /// Voice states 1 to 4 share their numbers with web states 1 to 4 below, and
        /// CONFERENCE_STATE_ANY (0) belongs to neither list, so a state value needs its media kind
        /// to be read. Only voice has a failed state, 5.
        /// </summary>
        public const int VOICE_CONFERENCE_IS_ACTIVE = 1;
        public const int VOICE_CONFERENCE_IS_CREATED = 2;
        public const int VOICE_CONFERENCE_IS_SCHEDULED = 3;
        // State of a terminated voice conference
        public const int VOICE_CONFERENCE_IS_TERMINATED = 4;

        // State when a Voice Conference has some problems
        public const int VOICE_CONFERENCE_HAS_FAILED = 5;
        #endregion

        #region Web Conference States
        /// <summary>
        /// Web states use the same numbering as voice but stop at terminated (4); no web state has
        /// the value 5.
        /// </summary>
        public const int WEB_CONFERENCE_IS_ACTIVE = 1;
        public const int WEB_CONFERENCE_IS_CREATED = 2;
        public const int WEB_CONFERENCE_IS_SCHEDULED = 3;
        // State of a terminated web conference
        public const int WEB_CONFERENCE_IS_TERMINATED = 4;
        #endregion

        #endregion Conference Status

        #region Participant State

        /// <summary>
        /// Participant states run from 0 to 7 with no gaps. The value 3 for voice-and-web equals 1
        /// | 2, the web and voice values combined, but 4 to 7 are plain sequence numbers that do
        /// not combine this way.
        /// </summary>
        public const int USER_NOT_IN_CONFERENCE = 0;
        public const int USER_IN_WEB_CONFERENCE = 1;
        public const int USER_IN_VOICE_CONFERENCE = 2;
        public const int USER_IN_VOICE_AND_WEB_CONFERENCE = 3;
        public const int USER_IN_CONFERENCE_CONNECTING = 4;
        public const int USER_NOT_IN_CONFERENCE_CONNECTING_FAILED = 5;
        public const int USER_NOT_IN_CONFERENCE_REJECTED = 6;
        public const int USER_NOT_IN_CONFERENCE_TIMEDOUT = 7;
        #endregion Participant State

        # region Virtual Conference Status and Inheritance Mask

        // Inheritance mask for bit masking
        public const int VCC_TEMPLATE = 0x00000001;
        /// <summary>
        /// Each flag has its own bit, so both can be set at once: 0x1 | 0x2 gives 3, and (value
        /// &amp; VCC_PREACTIVE) != 0 tests one of them. VCC_ALL is 0 with no bit set, so it cannot
        /// be tested with &amp; and has to be compared directly.
        /// </summary>
        public const int VCC_PREACTIVE = 0x00000002;
        public const int VCC_ALL = 0;
        #endregion Virtual Conference Status

        #region VCC specific constants

        /// <summary>
        /// The service topic is VCC_EVENT_TOPIC followed by ".SvcTopic".
        /// </summary>
        public const string VCC_EVENT_TOPIC = "com.siemens.symphonia.virtualconferencecontroller.eventing.impl.VCCEventPublisherImpl";
        public const string VCC_SVC_EVENT_TOPIC = "com.siemens.symphonia.virtualconferencecontroller.eventing.impl.VCCEventPublisherImpl.SvcTopic";
        /// <summary>
        /// These two are short camel-case key names, not topics.
        /// </summary>
        public const string VCC_CONFID_FILTER = "conferenceID";
        public const string VCC_USER_ID = "userId";
        #endregion

        #region  WebConferenceTypes

        /// <summary>
        /// Two groups share this region: 1 and 2 for ACCEPT_REJECT and ADD_ON_ANSWER, and 1 to 10
        /// for the web conference type list that follows. As a result, ACCEPT_REJECT has the same
        /// value as the first type, 1.
        /// </summary>
        public const int ACCEPT_REJECT = 1;
        public const int ADD_ON_ANSWER = 2;

        public const int SAMETIME_MEETING = 1;
        public const int LIVE_MEETING = 2;
        public const int NET_VIEWER = 3;
        public const int WEB_CONF_PROVIDER1 = 4;
        public const int WEB_CONF_PROVIDER2 = 5;
        public const int WEB_CONF_PROVIDER3 = 6;
        public const int WEB_CONF_PROVIDER4 = 7;
        public const int WEB_CONF_PROVIDER5 = 8;
        public const int WEBEX = 9;
        /// <summary>
        /// ALL_WEB_CONFERENCE_TYPES is 10, one past the last single type (9). It is a sequence
        /// value, not a bit mask of the others.
        /// </summary>
        public const int ALL_WEB_CONFERENCE_TYPES = 10;
        #endregion
                 
        #region Conferencing Resource Server connector properties

        /// <summary>
        /// Connector codes 100 to 105 have no case in GetErrorsMessage's switch, so passing one
        /// prints "Unknown error code: 100" and so on.
        /// </summary>
        public const int MISSING_CONNECTOR_FULLY_QUALIFIED_HOSTNAME = 100;
        public const int MISSING_CONNECTOR_TYPE = 101;
        public const int MISSING_CONNECTOR_NAME = 102;
        public const int MISSING_CONNECTOR_USERNAME = 103;
        public const int MISSING_CONNECTOR_PASSWORD = 104;
        public const int INVALID_CONNECTOR_TYPE = 105;

        #endregion

        #region Voice Connferencing Info
        /// <summary>
        /// All three markers end in '=', so a search for one matches only where the equals sign
        /// directly follows the word.
        /// </summary>
        public const string VOICE_PORTAL_STARTER = "VOICE_PORTAL_STARTER=";
        public const string IBM_CONFERENCE = "IBM CONFERENCE=";
        public const string OPEN_CONFERENCE_STARTER = "OPEN_CONFERENCE_STARTER=";
        #endregion

        #region TCSPI Message Source
        /// <summary>
        /// This lower-case value differs from the upper-case prefix in TCSPI_CLIENT, so an ordinal
        /// comparison treats them as different strings.
        /// </summary>
        public const string TCSPI_REQUEST = "tcspi";
        #endregion

        #region Reply status values
        /// <summary>
        /// Statuses run from 1 to 3. Errors-only and errors-with-warnings share the value 2, so the
        /// number alone cannot tell those two replies apart; OK-with-warnings is 3.
        /// </summary>
        public const int REPLY_STATUS_OK = 1;
        public const int REPLY_STATUS_NOT_OK_WITH_ERRORS = 2;
        public const int REPLY_STATUS_NOT_OK_WITH_ERRORS_AND_WARNINGS = 2;
        public const int REPLY_STATUS_OK_WITH_WARNINGS = 3;
        #endregion

        #region Media Types
        /// <summary>
        /// Media types start at 1, unlike the element positions 0 and 1 above; VOICE_AND_WEB is 2.
        /// </summary>
        public const int VOICE_ONLY = 1;
        public const int VOICE_AND_WEB = 2;
        public const int WEB_ONLY = 3;
        #endregion

        #region EventPublisher
        public const int CONF_CREATED_MSSG = 1;
        public const int CONF_UPDATED_MSSG = 2;
        public const int CONF_PIN_REGENERATED_MSSG = 3;
        public const int CONF_MEDIA_ADDED_MSSG = 4;
        #endregion

        #region Configured Roles

        /// <summary>
        /// Both role strings use a prefix, a colon, then a name.
        /// </summary>
        public const string ROLE_WEBSERVER = "Symphonia:WebServer";
        public const string ROLE_IBMCONFERENCE = "Symphonia:IBMConference";
        
        #endregion 

        /// <summary>
        /// Builds one line per code, in the order given: each known code becomes its constant's
        /// name, and any other code becomes "Unknown error code: " plus the number. For {1001,
        /// 9999} the result is "TITLE_MISSING", a newline, "Unknown error code: 9999", then a
        /// newline. An empty array yields an empty string, and a null array makes the foreach throw
        /// NullReferenceException.
        /// </summary>
        public static string GetErrorsMessage(int[] aiErrorCodes)
        {
            // StringBuilder collects the lines without creating a new string on each append.
            StringBuilder oBuilder = new StringBuilder();

            // Duplicate codes are not merged; each occurrence adds its own line.
            foreach (int iErrorCode in aiErrorCodes)
            {
                // Case labels must be distinct constants. A new constant that shares a value with
                // one already in the switch cannot be added as a case, because the compiler
                // rejects the duplicate label.
                switch (iErrorCode)
                {
                    // Family bases such as 1000 are accepted as codes in their own right and print
                    // their own names.
                    case VirtualConferenceConstants.VIRTUAL_CONFERENCE_DTO_ERRORS:
                        oBuilder.Append("VIRTUAL_CONFERENCE_DTO_ERRORS");
                        break;
                    case VirtualConferenceConstants.TITLE_MISSING:
                        oBuilder.Append("TITLE_MISSING");
                        break;
                    case VirtualConferenceConstants.CREATOR_MISSING:
                        oBuilder.Append("CREATOR_MISSING");
                        break;
                    case VirtualConferenceConstants.START_DATETIME_MISSING:
                        oBuilder.Append("START_DATETIME_MISSING");
                        break;
                    case VirtualConferenceConstants.COUNT_MISSING:
                        oBuilder.Append("COUNT_MISSING");
                        break;
                    case VirtualConferenceConstants.DURATION_MISSING:
                        oBuilder.Append("DURATION_MISSING");
                        break;
                    case VirtualConferenceConstants.CONFERENCE_MEDIA_MISSING:
                        oBuilder.Append("CONFERENCE_MEDIA_MISSING");
                        break;
                    case VirtualConferenceConstants.CREATOR_NOT_IN_DOMAIN:
                        oBuilder.Append("CREATOR_NOT_IN_DOMAIN");
                        break;
                    case VirtualConferenceConstants.CONFERENCE_MEDIA_ELEMENT_0_MUST_BE_VOICE:     
                        oBuilder.Append("CONFERENCE_MEDIA_ELEMENT_0_MUST_BE_VOICE");                                        
                        break;
                    case VirtualConferenceConstants.CONFERENCE_MEDIA_ELEMENT_1_MUST_BE_WEB:                            
                        oBuilder.Append("CONFERENCE_MEDIA_ELEMENT_1_MUST_BE_WEB");   
                        break;
                    case VirtualConferenceConstants.CONFERENCE_MEDIA_NOT_WELL_FORMED:                                                        
                        oBuilder.Append("CONFERENCE_MEDIA_NOT_WELL_FORMED");                           
                        break;
                    case VirtualConferenceConstants.DESCRIPTION_MISSING:
                        oBuilder.Append("DESCRIPTION_MISSING");
                        break;
                    case VirtualConferenceConstants.LEADER_CONFERENCE_HAS_NO_MODERATOR:
                        oBuilder.Append("LEADER_CONFERENCE_HAS_NO_MODERATOR");
                        break;
                    case VirtualConferenceConstants.CONFERENCE_HAS_NO_INVITEES:
                        oBuilder.Append("CONFERENCE_HAS_NO_INVITEES");
                        break;
                    case VirtualConferenceConstants.CREATOR_IS_NOT_AN_INVITEE:
                        oBuilder.Append("CREATOR_IS_NOT_AN_INVITEE");
                        break;
                    case VirtualConferenceConstants.LEADERLESS_CONFERENCE_MUST_HAVE_ALL_MODERATORS:
                        oBuilder.Append("LEADERLESS_CONFERENCE_MUST_HAVE_ALL_MODERATORS");
                        break;
                    case VirtualConferenceConstants.CREATOR_IS_NOT_A_MODERATOR:
                        oBuilder.Append("CREATOR_IS_NOT_A_MODERATOR");
                        break;
                    case VirtualConferenceConstants.SERVICE_REQUEST_IDENTITY_IS_NOT_THE_CREATOR:
                        oBuilder.Append("SERVICE_REQUEST_IDENTITY_IS_NOT_THE_CREATOR");
                        break;
                    // The printed text is a literal typed by hand, so renaming a constant does not
                    // change its text; the literal has to be edited to match.
                    case VirtualConferenceConstants.DESCRIPTION_TOO_LONG:
                        oBuilder.Append("DESCRIPTION_TOO_LONG");
                        break;
                    case VirtualConferenceConstants.TITLE_TOO_LONG:
                        oBuilder.Append("TITLE_TOO_LONG");
                        break;
                    case VirtualConferenceConstants.SOURCE_ID_TOO_LONG:
                        oBuilder.Append("SOURCE_ID_TOO_LONG");
                        break;
                    // URL_TOO_LONG (1022) is listed after SOURCE_ID_TOO_LONG (1023). The order
                    // does not matter, because a switch matches by value, not by position.
                    case VirtualConferenceConstants.URL_TOO_LONG:
                        oBuilder.Append("URL_TOO_LONG");
                        break;                    
                    case VirtualConferenceConstants.VOICE_CONFERENCE_DTO_ERRORS:
                        oBuilder.Append("VOICE_CONFERENCE_DTO_ERRORS");
                     break;                    
                    case VirtualConferenceConstants.CANNOT_CREATE_VOICE_CONFERENCE:
                        oBuilder.Append("CANNOT_CREATE_VOICE_CONFERENCE");
                        break;                                                                     	
                    case VirtualConferenceConstants.INVALID_CALL_OUT_MODE:
                        oBuilder.Append("INVALID_CALL_OUT_MODE");
                        break;                   
                    case VirtualConferenceConstants.WEB_CONFERENCE_DTO_ERRORS:
                        oBuilder.Append("WEB_CONFERENCE_DTO_ERRORS");
                        break;                    
                    case VirtualConferenceConstants.CANNOT_CREATE_WEB_CONFERENCE:
                        oBuilder.Append("CANNOT_CREATE_WEB_CONFERENCE");
                        break;                    
                    case VirtualConferenceConstants.HTTP_UNAUTHORIZED_USER:
                        oBuilder.Append("HTTP_UNAUTHORIZED_USER");
                        break;						            
                    case VirtualConferenceConstants.WEB_CONFERENCE_INVALID_PARAMETER:
                        oBuilder.Append("WEB_CONFERENCE_INVALID_PARAMETER");
                        break;                    
                    case VirtualConferenceConstants.CONFERENCE_USER_ERRORS:
                        oBuilder.Append("CONFERENCE_USER_ERRORS");
                        break;                    
                    case VirtualConferenceConstants.CONFERENCE_USER_ROLE_UNDEFINED:
                        oBuilder.Append("CONFERENCE_USER_ROLE_UNDEFINED");
                        break;                    
                    case VirtualConferenceConstants.CONFERENCE_USER_ID_UNDEFINED:
                        oBuilder.Append("CONFERENCE_USER_ID_UNDEFINED");
                        break;                    
                    case VirtualConferenceConstants.CONFERENCE_USER_UNUSABLE_FOR_WEB_CONFERENCE:
                        oBuilder.Append("CONFERENCE_USER_UNUSABLE_FOR_WEB_CONFERENCE");
                        break;                    
                    case VirtualConferenceConstants.CONFERENCE_USER_NOT_IN_DOMAIN:
                        oBuilder.Append("CONFERENCE_USER_NOT_IN_DOMAIN");
                        break;                    
                    case VirtualConferenceConstants.CONFERENCE_USER_ID_NOT_UNIQUE:
                        oBuilder.Append("CONFERENCE_USER_ID_NOT_UNIQUE");
                        break;
                    case VirtualConferenceConstants.CONFERENCE_USER_CALL_OUT_ADDRESS_NOT_UNIQUE:
                        oBuilder.Append("CONFERENCE_USER_CALL_OUT_ADDRESS_NOT_UNIQUE");
                        break;
                    case VirtualConferenceConstants.CONFERENCE_USER_ALREADY_EXISTS_IN_VIRTUALCONFERENCE:
                        oBuilder.Append("CONFERENCE_USER_ALREADY_EXISTS_IN_VIRTUALCONFERENCE");
                        break;
                    case VirtualConferenceConstants.CONFERENCE_USER_TYPE_UNDEFINED:
                        oBuilder.Append("CONFERENCE_USER_TYPE_UNDEFINED");
                        break;
                    case VirtualConferenceConstants.EXTERNAL_USER_CANT_BE_A_MODERATOR:
                        oBuilder.Append("EXTERNAL_USER_CANT_BE_A_MODERATOR");
                        break;
                    case VirtualConferenceConstants.MISSING_WEB_CONF_AUTHENTICATION_ID:
                        oBuilder.Append("MISSING_WEB_CONF_AUTHENTICATION_ID");
                        break;
                    case VirtualConferenceConstants.MISSING_WEB_CONF_AUTHENTICATION_PASSWORD:
                        oBuilder.Append("MISSING_WEB_CONF_AUTHENTICATION_PASSWORD");
                        break;
                    case VirtualConferenceConstants.MISSING_WEB_CONF_SERVER_NAME:
                        oBuilder.Append("MISSING_WEB_CONF_SERVER_NAME");
                        break;
                    case VirtualConferenceConstants.WEB_CONF_CONNECTOR_NOT_FOUND:
                        oBuilder.Append("WEB_CONF_CONNECTOR_NOT_FOUND");
                        break;
                    case VirtualConferenceConstants.CONFERENCE_USER_DISPLAY_NAME_TOO_LONG:
                        oBuilder.Append("CONFERENCE_USER_DISPLAY_NAME_TOO_LONG");
                        break;
                    case VirtualConferenceConstants.CONFERENCE_USER_CALLOUT_ADDRESS_TOO_LONG:
                        oBuilder.Append("CONFERENCE_USER_CALLOUT_ADDRESS_TOO_LONG");
                        break;
                    case VirtualConferenceConstants.CONFERENCE_USER_INVITATION_ADDRESS_TOO_LONG:
                        oBuilder.Append("CONFERENCE_USER_INVITATION_ADDRESS_TOO_LONG");
                        break;
                    case VirtualConferenceConstants.CONFERENCE_USER_ID_TOO_LONG:
                        oBuilder.Append("CONFERENCE_USER_ID_TOO_LONG");
                        break;
                    // Warning codes are translated too, so the text can mix errors and warnings
                    // with nothing marking which is which.
                    case VirtualConferenceConstants.CONFERENCE_USER_WARNINGS:
                        oBuilder.Append("CONFERENCE_USER_WARNINGS");
                        break;                                          
                    case VirtualConferenceConstants.CONFERENCE_USER_HAS_NO_CALL_OUT_ADDRESS:
                        oBuilder.Append("CONFERENCE_USER_HAS_NO_CALL_OUT_ADDRESS");
                        break;
                    case VirtualConferenceConstants.VOICE_CONFERENCE_DTO_WARNINGS:
                        oBuilder.Append("VOICE_CONFERENCE_DTO_WARNINGS");
                        break;
                    case VirtualConferenceConstants.WEB_CONFERENCE_DTO_WARNINGS:
                        oBuilder.Append("WEB_CONFERENCE_DTO_WARNINGS");
                        break;
                    case VirtualConferenceConstants.CONFERENCE_ATTRIBUTE_DTO_WARNINGS:
                        oBuilder.Append("CONFERENCE_ATTRIBUTE_DTO_WARNINGS");
                        break;
                    // At 20000, this is the highest value the switch names.
                    case VirtualConferenceConstants.CONFERENCE_NOT_FOUND_ERROR_CODE:                                                
                        oBuilder.Append("CONFERENCE_NOT_FOUND_ERROR_CODE");
                        break;
                    // Codes without a case fall through to here and keep their number in the text.
                    // These include 1018, 1019, 4003 and the connector codes 100 to 105.
                    default:
                        oBuilder.Append("Unknown error code: " + iErrorCode.ToString());
                        break;
                }
                // Environment.NewLine is "\r\n" on Windows and "\n" on Unix-like systems. A
                // newline follows every entry, including the last, so any non-empty result ends
                // with one.
                oBuilder.Append(Environment.NewLine);
            }
            return oBuilder.ToString();
        }
    }
}
