// Stands in for the desktop client ODC: plugin configurations, chat and application sharing sessions, escape commands and the extended view window of the SDK's configuration, instant messaging, application sharing, escape and extended view delegates.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// - Plugin configurations: one configuration text per plugin name, replaced by each put; a
    ///   put is confirmed to the clients with a ConfigurationEvent.
    /// - Chats and application sharing sessions: opened with a partner whose address fits the
    ///   address type (an IM or e-mail address has an '@', a telephone number has digits).
    /// - Escape commands: each feature number keeps its own properties; a command sets the
    ///   properties it carries with a value, answers with all properties of its feature and tells
    ///   the clients about the change.
    /// - The extended view window: shown on the tab asked for, at the position asked for.
    /// </summary>
    public partial class OdcRequestHandler
    {
        private readonly object sessionLock = new object();
        private readonly Dictionary<string, string> pluginConfigurations = new Dictionary<string, string>();
        private readonly List<string> chatPartners = new List<string>();
        private readonly Dictionary<string, string> appShareSessions = new Dictionary<string, string>();
        private readonly Dictionary<int, Dictionary<string, string>> escapeFeatures = new Dictionary<int, Dictionary<string, string>>();

        #region Plugin configuration

        private Reply Answer(GetODCConfigurationRequest request)
        {
            lock (sessionLock)
            {
                string configuration;
                pluginConfigurations.TryGetValue(request.pluginName ?? "", out configuration);
                return new GetODCConfigurationReply { pluginName = request.pluginName, pluginConfiguration = configuration ?? "" };
            }
        }

        private Reply Answer(PutODCConfigurationRequest request)
        {
            if (string.IsNullOrEmpty(request.pluginName))
            {
                throw new ArgumentException("No plugin name given.");
            }
            lock (sessionLock)
            {
                pluginConfigurations[request.pluginName] = request.pluginConfiguration ?? "";
            }
            SendEvent(new ConfigurationEvent { replyingToPUT = true, putSucceeded = true, pluginName = request.pluginName, pluginConfiguration = request.pluginConfiguration });
            return new PutODCConfigurationReply { pluginName = request.pluginName };
        }

        private Reply Answer(ShowAudioSchemeWindowRequest request)
        {
            return new ShowAudioSchemeWindowReply();
        }

        private Reply Answer(ShowVideoSchemeWindowRequest request)
        {
            return new ShowVideoSchemeWindowReply();
        }

        private Reply Answer(ShowRingTonesWindowRequest request)
        {
            return new ShowRingTonesWindowReply();
        }

        #endregion

        #region Chat and application sharing

        private Reply Answer(CreateIMSessionRequest request)
        {
            CheckPartner(request.partnerID, request.addressType);
            lock (sessionLock)
            {
                if (!chatPartners.Contains(request.partnerID))
                {
                    chatPartners.Add(request.partnerID);
                }
            }
            return new CreateIMSessionReply();
        }

        /// <summary>
        /// The chat window can only be shown once a chat was opened.
        /// </summary>
        private Reply Answer(ShowIMWindowRequest request)
        {
            lock (sessionLock)
            {
                if (chatPartners.Count == 0)
                {
                    throw new InvalidOperationException("There is no chat to show.");
                }
            }
            return new ShowIMWindowReply();
        }

        /// <summary>
        /// Opens a sharing session under a new id; the partner joins through the participant URL,
        /// the user presents through the master URL.
        /// </summary>
        private Reply Answer(CreateAppShareRequest request)
        {
            CheckPartner(request.partnerID, request.addressType);
            string guid = Guid.NewGuid().ToString();
            lock (sessionLock)
            {
                appShareSessions[guid] = request.partnerID;
            }
            string session = "https://localhost/appshare/" + guid;
            return new CreateAppShareReply
            {
                guid = guid,
                statusCode = "200",
                statusMessage = "Session created for " + request.partnerID,
                webClientURL = "https://localhost/appshare",
                masterURL = session + "/master",
                participantURL = session + "/join?partner=" + System.Uri.EscapeDataString(request.partnerID),
                cachedMasterURL = session + "/master",
                cachedParticipantURL = session + "/join"
            };
        }

        private static void CheckPartner(string partner, AddressType addressType)
        {
            if (string.IsNullOrEmpty(partner))
            {
                throw new ArgumentException("No partner given.");
            }
            bool fits;
            if (addressType == AddressType.TELEPHONE)
            {
                fits = DigitsOf(partner).TrimStart('+').Length > 0;
            }
            else
            {
                int at = partner.IndexOf('@');
                fits = at > 0 && at < partner.Length - 1;
            }
            if (!fits)
            {
                throw new ArgumentException(partner + " is no " + addressType + " address.");
            }
        }

        #endregion

        #region Escape

        private Reply Answer(APIEscapeRequest request)
        {
            List<Property> changed = new List<Property>();
            List<Property> all = new List<Property>();
            lock (sessionLock)
            {
                Dictionary<string, string> properties;
                if (!escapeFeatures.TryGetValue(request.feature, out properties))
                {
                    properties = new Dictionary<string, string>();
                    escapeFeatures[request.feature] = properties;
                }
                foreach (Property property in request.properties ?? new Property[0])
                {
                    if (property != null && !string.IsNullOrEmpty(property.key) && property.value != null)
                    {
                        properties[property.key] = property.value;
                        changed.Add(new Property { key = property.key, value = property.value });
                    }
                }
                foreach (KeyValuePair<string, string> property in properties)
                {
                    all.Add(new Property { key = property.Key, value = property.Value });
                }
            }
            if (changed.Count > 0)
            {
                SendEvent(new APIEscapeEvent { feature = request.feature, reason = request.reason, properties = changed.ToArray() });
            }
            return new APIEscapeReply { feature = request.feature, reason = request.reason, properties = all.ToArray() };
        }

        #endregion

        #region Extended view

        private Reply Answer(ShowExtendedViewWindowRequest request)
        {
            string tab = string.IsNullOrEmpty(request.tabname) ? "Favorites" : request.tabname;
            lock (sessionLock)
            {
                return new ShowExtendedViewWindowReply
                {
                    windowTitle = "Extended View - " + tab + " at " + request.positionX + "," + request.positionY,
                    windowHandle = System.Threading.Interlocked.Increment(ref lastWindowHandle),
                    windowProcessId = Process.GetCurrentProcess().Id
                };
            }
        }

        #endregion
    }
}
