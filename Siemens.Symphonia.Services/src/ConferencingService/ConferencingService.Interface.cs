/*
 * Result containers for conferencing service calls. Each class extends ServiceResultArgs, starts
 * out unsuccessful, and is filled through an internal ChangeTo overload. That overload either
 * stores a reply and marks success, or records a failure message when the reply is missing. A
 * second internal ChangeTo(Exception) forwards exceptions to the base, and ToString returns the
 * base text on failure or a short summary of the stored reply on success. WebConnectorConstants
 * collects the property keys, value types and error codes used with web connector property DTOs.
 */
using System;
using System.Text;
using Siemens.Symphonia.Services.ConferencingWebService;

namespace Siemens.Symphonia.Services.ConferencingService
{
    /// <summary>
    /// Holds a GetConferenceOccurrenceNotificationReply; ConferenceNotification stays null until
    /// ChangeTo receives a non-null reply.
    /// </summary>
    public class GetConferenceOccurrenceNotificationResultArgs : ServiceResultArgs
    {
        private GetConferenceOccurrenceNotificationReply m_ConferenceNotification;

        /// <summary>
        /// Starts unsuccessful through base(false), so a result that is never filled reports
        /// failure; the sibling classes all start the same way.
        /// </summary>
        public GetConferenceOccurrenceNotificationResultArgs() : base(false)
        {
        }

        public GetConferenceOccurrenceNotificationReply ConferenceNotification
        {
            get
            {
                return m_ConferenceNotification;
            }
        }

        /// <summary>
        /// Hides the base ChangeTo(Exception) with an internal method that forwards to it
        /// unchanged; every class in this file repeats this.
        /// </summary>
        internal new void ChangeTo(Exception ex)
        {
            base.ChangeTo(ex);
        }

        /// <summary>
        /// A null reply records a failure through the base ChangeTo(string, string) with an empty
        /// second text and leaves the field unset. Otherwise success is set first and the reply is
        /// then stored.
        /// </summary>
        internal void ChangeTo(GetConferenceOccurrenceNotificationReply conferenceNotification)
        {
            if (conferenceNotification == null)
            {
                ChangeTo("No valid ConferenceNotification was found", "");
            }
            else
            {
                ChangeTo(true);
                m_ConferenceNotification = conferenceNotification;
            }
        }

        /// <summary>
        /// A successful result prints the reply's conferenceId and notification.
        /// </summary>
        public override string ToString()
        {
            if (!Successful) return base.ToString();
            StringBuilder sb = new StringBuilder();
            if (m_ConferenceNotification == null)
                sb.Append("No ConferenceNotification");
            else
                sb.Append("ConferenceNotification.conferenceId = \'" + m_ConferenceNotification.conferenceId + "\'" +
                          "ConferenceNotification.notification = \'" + m_ConferenceNotification.notification + "\'");

            return sb.ToString();
        }
    }

    /// <summary>
    /// Holds the array of available web connectors. Only a null array is rejected, so an empty
    /// array still counts as success.
    /// </summary>
    public class GetAvailableWebConnectorsResultArgs : ServiceResultArgs
    {
        private WebConnectorDTO[] m_WebConnectorDtos;

        public GetAvailableWebConnectorsResultArgs() : base(false)
        {
        }

        public WebConnectorDTO[] WebConnectorDtos
        {
            get
            {
                return m_WebConnectorDtos;
            }
        }

        internal new void ChangeTo(Exception ex)
        {
            base.ChangeTo(ex);
        }

        /// <summary>
        /// Calls base.ChangeTo(true) explicitly. This resolves the same way as the unqualified
        /// ChangeTo(true) in the sibling classes, because no local overload takes a bool.
        /// </summary>
        internal void ChangeTo(WebConnectorDTO[] WebConnectorDtos)
        {
            if (WebConnectorDtos == null)
            {
                ChangeTo("No valid WebWebConnectorDto was found", "");
            }
            else
            {
                base.ChangeTo(true);
                m_WebConnectorDtos = WebConnectorDtos;
            }
        }

        /// <summary>
        /// Reports only the array length; three connectors print as WebConnectorDtos.Length = '3'.
        /// </summary>
        public override string ToString()
        {
            if (!Successful) return base.ToString();
            StringBuilder sb = new StringBuilder();
            if (m_WebConnectorDtos == null)
                sb.Append("No WebConnectorDto");
            else
                sb.Append("WebConnectorDtos.Length = \'" + m_WebConnectorDtos.Length + "\'");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Stores just the bridgeNumbers string from a GetBridgeNumbersReply, not the reply object.
    /// </summary>
    public class GetBridgeNumbersResultArgs : ServiceResultArgs
    {
        private string m_bridgeNumber;

        public GetBridgeNumbersResultArgs() : base(false)
        {
        }

        public string BridgeNumbers
        {
            get
            {
                return m_bridgeNumber;
            }
        }

        internal new void ChangeTo(Exception ex)
        {
            base.ChangeTo(ex);
        }

        /// <summary>
        /// Stricter than the other classes: a null or empty bridgeNumbers is also a failure. A
        /// result that succeeded through this overload therefore always has a non-empty
        /// BridgeNumbers.
        /// </summary>
        internal void ChangeTo(GetBridgeNumbersReply BridgeNumbersReply)
        {
            if (BridgeNumbersReply == null || string.IsNullOrEmpty(BridgeNumbersReply.bridgeNumbers))
            {
                ChangeTo("No valid bridge number was found", "");
            }
            else
            {
                ChangeTo(true);
                m_bridgeNumber = BridgeNumbersReply.bridgeNumbers;
            }
        }

        public override string ToString()
        {
            if (!Successful) return base.ToString();
            var sb = new StringBuilder();
            if (string.IsNullOrEmpty(m_bridgeNumber))
                sb.Append("No bridge number");
            else
                sb.Append("BridgeNumbers = \'" + m_bridgeNumber + "\'");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Same pattern as GetConferenceNotificationResultArgs, but for the localized reply type;
    /// ToString prints the same two fields.
    /// </summary>
    public class GetConferenceNotificationLocalizedResultArgs : ServiceResultArgs
    {
        private GetConferenceNotificationLocalizedReply m_ConferenceNotification;

        public GetConferenceNotificationLocalizedResultArgs() : base(false)
        {
        }

        public GetConferenceNotificationLocalizedReply ConferenceNotification
        {
            get
            {
                return m_ConferenceNotification;
            }
        }

        internal new void ChangeTo(Exception ex)
        {
            base.ChangeTo(ex);
        }

        internal void ChangeTo(GetConferenceNotificationLocalizedReply conferenceNotification)
        {
            if (conferenceNotification == null)
            {
                ChangeTo("No valid ConferenceNotification was found", "");
            }
            else
            {
                ChangeTo(true);
                m_ConferenceNotification = conferenceNotification;
            }
        }

        public override string ToString()
        {
            if (!Successful) return base.ToString();
            StringBuilder sb = new StringBuilder();
            if (m_ConferenceNotification == null)
                sb.Append("No ConferenceNotification");
            else
                sb.Append("ConferenceNotification.conferenceId = \'" + m_ConferenceNotification.conferenceId + "\'" +
                          "ConferenceNotification.notification = \'" + m_ConferenceNotification.notification + "\'");

            return sb.ToString();
        }
    }

    /// <summary>
    /// Holds a GetConferenceNotificationReply; its ToString matches the occurrence variant.
    /// </summary>
    public class GetConferenceNotificationResultArgs : ServiceResultArgs
    {
        private GetConferenceNotificationReply m_ConferenceNotification;

        public GetConferenceNotificationResultArgs() : base(false)
        {
        }

        public GetConferenceNotificationReply ConferenceNotification
        {
            get
            {
                return m_ConferenceNotification;
            }
        }

        internal new void ChangeTo(Exception ex)
        {
            base.ChangeTo(ex);
        }

        internal void ChangeTo(GetConferenceNotificationReply conferenceNotification)
        {
            if (conferenceNotification == null)
            {
                ChangeTo("No valid ConferenceNotification was found", "");
            }
            else
            {
                ChangeTo(true);
                m_ConferenceNotification = conferenceNotification;
            }
        }

        public override string ToString()
        {
            if (!Successful) return base.ToString();
            StringBuilder sb = new StringBuilder();
            if (m_ConferenceNotification == null)
                sb.Append("No ConferenceNotification");
            else
                sb.Append("ConferenceNotification.conferenceId = \'" + m_ConferenceNotification.conferenceId + "\'" +
                          "ConferenceNotification.notification = \'" + m_ConferenceNotification.notification + "\'");

            return sb.ToString();
        }
    }

    /// <summary>
    /// Holds the web conference link reply; ToString shows only the reply's link field.
    /// </summary>
    public class GetWebConferenceLinkResultArgs : ServiceResultArgs
    {
        private GetWebConferenceLinkReply m_WebConferenceLink;

        public GetWebConferenceLinkResultArgs() : base(false)
        {
        }

        public GetWebConferenceLinkReply WebConferenceLink
        {
            get
            {
                return m_WebConferenceLink;
            }
        }


        internal new void ChangeTo(Exception ex)
        {
            base.ChangeTo(ex);
        }

        internal void ChangeTo(GetWebConferenceLinkReply WebConferenceLink)
        {
            if (WebConferenceLink == null)
            {
                ChangeTo("No valid WebConferenceLink was found", "");
            }
            else
            {
                ChangeTo(true);
                m_WebConferenceLink = WebConferenceLink;
            }
        }

        public override string ToString()
        {
            if (!Successful) return base.ToString();
            var sb = new StringBuilder();
            if (m_WebConferenceLink == null)
                sb.Append("No WebConferenceLink");
            else
                sb.Append("WebConferenceLink = \'" + m_WebConferenceLink.link + "\'");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Holds a web connector's user-properties reply; ToString reports only connectorValid.
    /// </summary>
    public class GetWebConnectorUserPropertiesResultArgs : ServiceResultArgs
    {
        private GetWebConnectorUserPropertiesReply m_WebConnectorUserProperties;

        public GetWebConnectorUserPropertiesResultArgs() : base(false)
        {
        }

        public GetWebConnectorUserPropertiesReply WebConnectorUserProperties
        {
            get
            {
                return m_WebConnectorUserProperties;
            }
        }

        internal new void ChangeTo(Exception ex)
        {
            base.ChangeTo(ex);
        }

        internal void ChangeTo(GetWebConnectorUserPropertiesReply WebConnectorUserProperties)
        {
            if (WebConnectorUserProperties == null)
            {
                ChangeTo("No valid WebConnectorUserProperties was found", "");
            }
            else
            {
                ChangeTo(true);
                m_WebConnectorUserProperties = WebConnectorUserProperties;
            }
        }

        public override string ToString()
        {
            if (!Successful) return base.ToString();
            StringBuilder sb = new StringBuilder();
            if (m_WebConnectorUserProperties == null)
                sb.Append("No WebConnectorUserProperties");
            else
                sb.Append("connectorValid = \'" + m_WebConnectorUserProperties.connectorValid + "\'");

            return sb.ToString();
        }
    }

    /// <summary>
    /// Holds a ConferenceUserDTO; Dto stays null unless ChangeTo received a non-null DTO, and
    /// ToString prints its userId.
    /// </summary>
    public class UserDtoResultArgs : ServiceResultArgs
    {
        private ConferenceUserDTO m_dtoUser;

        public UserDtoResultArgs() : base(false)
        {
        }

        public ConferenceUserDTO Dto
        {
            get
            {
                return m_dtoUser;
            }
        }

        internal new void ChangeTo(Exception ex)
        {
            base.ChangeTo(ex);
        }

        internal void ChangeTo(ConferenceUserDTO dtoUser)
        {
            if (dtoUser == null)
            {
                ChangeTo("No valid DTO was found", "");
            }
            else
            {
                ChangeTo(true);
                m_dtoUser = dtoUser;
            }
        }

        public override string ToString()
        {
            if (!Successful) return base.ToString();
            StringBuilder sb = new StringBuilder();
            if (m_dtoUser == null)
                sb.Append("No ConferenceUserDTO");
            else
                sb.Append("UserId = \'" + m_dtoUser.userId + "\'");

            return sb.ToString();
        }
    }

    /// <summary>
    /// Counterpart of UserDtoResultArgs for web-conference users, holding a WebUserDTO and printing
    /// its userId in the same way.
    /// </summary>
    public class WebConferenceUserDtoResultArgs : ServiceResultArgs
    {
        private WebUserDTO m_dtoWebConferenceUser;

        public WebConferenceUserDtoResultArgs() : base(false)
        {
        }

        public WebUserDTO Dto
        {
            get
            {
                return m_dtoWebConferenceUser;
            }
        }

        internal new void ChangeTo(Exception ex)
        {
            base.ChangeTo(ex);
        }

        internal void ChangeTo(WebUserDTO dtoUser)
        {
            if (dtoUser == null)
            {
                ChangeTo("No valid DTO was found", "");
            }
            else
            {
                ChangeTo(true);
                m_dtoWebConferenceUser = dtoUser;
            }
        }

        public override string ToString()
        {
            if (!Successful) return base.ToString();
            var sb = new StringBuilder();
            if (m_dtoWebConferenceUser == null)
                sb.Append("No ConferenceUserDTO");
            else
                sb.Append("UserId = \'" + m_dtoWebConferenceUser.userId + "\'");

            return sb.ToString();
        }
    }


    /// <summary>
    /// Shared string constants for the key and value types of web connector property DTOs, plus the
    /// numeric web connector error codes 10001 to 10004.
    /// </summary>
    public class WebConnectorConstants
    {
        // <summary>Defines the Key value of the Property-DTO which contains the External ID of the Web Connector</summary>
        public const string PROPERTY_KEY_EXTERNALID = "externalId";
        // <summary>Defines the type of the value in the Property-DTO</summary>
        public const string PROPERTY_TYPE_STRING = "STRING";
        // <summary>Defines the type of the value in the Property-DTO</summary>
        public const string PROPERTY_TYPE_BOOLEAN = "BOOLEAN";
        // <summary>Defines the type of the value in the Property-DTO</summary>
        public const string PROPERTY_TYPE_INTEGER = "INTEGER";
        // <summary>
        //   Defines the type of the value of a password property in the Property-DTO. In this case the ReplaceTag is "$PASSWORD" 
        //   which means the password will be included automatically into the URIs before they are sent to the clients.
        // </summary>
        public const string PROPERTY_TYPE_PASSWORD_REPLACEABLE = "PASSWORD_REPLACEABLE";
        // <summary>
        //   Defines the type of the value of a password property in the Property-DTO. In this case the ReplaceTag is undefined
        //   and the password can only be used in a specific way.
        // </summary>
        public const string PROPERTY_TYPE_PASSWORD_SPECIFIC = "PASSWORD_SPECIFIC";
        /**
         *** List of error codes const for the web connectors
         **/
        /// <summary>General error in the web connector.</summary>
        public const int ERROR_WC_GENERAL_ERROR = 10001;
        /// <summary>Not authorized.</summary>
        public const int ERROR_WC_NOT_AUTHORIZED = 10002;
        /// <summary>Invalid parameter.</summary>
        public const int ERROR_WC_INVALID_PARAM = 10003;
        /// <summary>Operation not supported.</summary>
        public const int ERROR_WC_NOT_SUPPORTED = 10004;
    }
}
