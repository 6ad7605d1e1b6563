/*
 * Drives the life cycle of a server-side voice, web and video conference tied to an Outlook
 * appointment. It creates, updates, deletes, starts and checks that conference through the
 * ResolveConnector singleton, and keeps the conference ID and web link in the appointment's user
 * properties through AppointmentUserPropertyManager. Creation and update both build a
 * ConferenceDataDTO from the form data (attributes with iCalendar bytes, users, voice, optional
 * web and video parts), send it, and then reread the server a few times until a web link appears.
 * Most status checks first read the conference ID stored on the appointment, then ask the server,
 * and refuse to work or return false when the connector is not logged in. The attendee-sync
 * methods compare Outlook recipients with conference users by SMTP address, then either tell the
 * user or push a full update.
 */
#region Namespaces

using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Outlook;
using PridaLor.Connector;
using PridaLor.Connector.Dto;
using PridaLor.Logger;
using Redemption;
using Siemens.NorsaRio.Office.Common;
using Siemens.NorsaRio.Office.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using AddressEntry = Microsoft.Office.Interop.Outlook.AddressEntry;
using Recipient = Microsoft.Office.Interop.Outlook.Recipient;
using Exception = System.Exception;

#endregion Namespaces

namespace Siemens.NorsaRio.Office.Conference
{
    public class ConferenceManager
    {
        #region private static members

        /// <summary>
        /// Shared logger; every instance of the manager and the static helpers at the end of the
        /// class write through this same dispatcher instance.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        #endregion private static members

        #region private members

        /// <summary>
        /// Number of extra rereads after the first check while waiting for a web link. With 4,
        /// createConference and updateConference read the conference at most five times, about one
        /// second apart, so the caller can be blocked for roughly four seconds.
        /// </summary>
        private const int MAX_NUMBER_OF_WEBCON_REREAD = 4;
        private const string SAMETIME_CONNECTOR = "Sametime";
        private const string LIVEMEETING_CONNECTOR = "Livemeeting";
        private const string WEBEX_CONNECTOR = "WebEx";
        private const string UNKNOWN_CONNECTOR = "unknown WebConference Type";
        /// <summary>
        /// Address-entry type codes compared with Redemption's RDOAddressEntry.Type in
        /// resolveUserCallOutAddress(string). An EX entry takes its numbers from the directory
        /// entry itself; an SMTP entry takes them from the default Contacts folder; any other type
        /// yields no number.
        /// </summary>
        private const string SMTP_ADDRESS_TYPE = "SMTP";
        private const string EXCHANGE_ADDRESS_TYPE = "EX";
        /// <summary>
        /// Address of the first device flagged ons in the user's device list, set once by the
        /// constructor. addOganizer prefers it over any directory phone number when it builds the
        /// organizer. It stays null when the list is null or holds no such device.
        /// </summary>
        private string onsDevice = null;
        /// <summary>
        /// Snapshot of the last loaded configuration, taken by loadConfigSubset in the constructor.
        /// SymUserId, OscUser, DefaultLcid, AvailableLanguages, CallOut and ModeratedConference are
        /// all read from it, so a configuration loaded later is not seen by an existing instance.
        /// </summary>
        private ConfigurationData config = null;
        /// <summary>
        /// Cache for the server's WebRTC screen-sharing setting, where null means the server has
        /// not been asked yet; see WebRtcEnableScreenSharing for when it gets filled.
        /// </summary>
        private bool? webRtcEnableScreenSharing = null;

        /// <summary>
        /// Character set used by the native import below; with Ansi the string argument and the
        /// returned string are marshaled as single-byte ANSI text.
        /// </summary>
        public const CharSet DefaultCharSet = CharSet.Ansi;

        /// <summary>
        /// Binding to the GetSMTPAddress export of the native MapiEx.dll. The runtime loads the
        /// library on the first call, so a missing DLL or entry point shows up only then, as
        /// DllNotFoundException or EntryPointNotFoundException.
        /// </summary>
        [DllImport("MapiEx.dll", EntryPoint = "GetSMTPAddress", CharSet = DefaultCharSet)]
        protected static extern string GetSMTPAddress(string strProfile);

        /// <summary>
        /// Separator for evaluateOSCUserFromExchangeIdentifier; only the semicolon splits the
        /// identifier list.
        /// </summary>
        private char[] externalIdentifierSeparators = { ';' };
        /// <summary>
        /// Kept negative so that Start.AddMilliseconds(gracePeriod) gives a moment before the
        /// start. With the default -300000, a meeting starting at 10:00 counts as FUTURE until
        /// 09:55 and as ON TIME from then on.
        /// </summary>
        private int gracePeriod = -300000; //5 minutes in milliseconds
        /// <summary>
        /// Whether a moderated conference needs its moderator dialed out. The constructor may
        /// override it from the server, and getDialOutModeratorRequired returns it. It stays true
        /// when the server has no such parameter.
        /// </summary>
        private bool modConfRequiresDialOutModerator = true;

        #endregion private members

        #region Constructor

        /// <summary>
        /// Loads the configuration first, because the device lookup below needs config.OscUser.
        /// Each server parameter is optional: a missing or empty value keeps the field default.
        /// Convert.ToInt32 and Convert.ToBoolean throw FormatException on text they cannot parse,
        /// and that exception makes the constructor itself fail.
        /// </summary>
        public ConferenceManager()
        {
            // Must run before the device list request, which reads config.OscUser.
            loadConfigSubset();
            string gracePeriodStr = ResolveConnector.Instance.GetParameter("entranceGracePeriod");
            if (!string.IsNullOrEmpty(gracePeriodStr))
            {
                log.info("EntranceGracePeriod for conferences retrieved from server: " + gracePeriodStr + "ms");
                // The server sends a positive number of milliseconds, and it is negated here. For
                // example 600000 becomes -600000, which moves the ON TIME window to ten minutes
                // before the start.
                gracePeriod = Convert.ToInt32(gracePeriodStr) * -1;
            }
            // The same local variable is reused for the second parameter. Convert.ToBoolean
            // accepts True or False in any letter case.
            gracePeriodStr = ResolveConnector.Instance.GetParameter("ModConfRequiresDialoutModerator");
            if (!string.IsNullOrEmpty(gracePeriodStr))
            {
                log.info("ModConfRequiresDialoutModerator is set to: " + gracePeriodStr + " on server.");
                modConfRequiresDialOutModerator = Convert.ToBoolean(gracePeriodStr);
            }
            else
            {
                log.info("ModConfRequiresDialoutModerator parameter not found on server, a Dial Out moderator will be mandatory.");
            }

            // Analyzes the user's device
            UserIdentityDTO userId = new UserIdentityDTO();
            // The device list is looked up by the fully qualified user ID from the configuration,
            // not by SymUserId, which the conference calls use.
            userId.fullyQualifiedUserId = config.OscUser;
            DeviceListDTO deviceListDTO = ResolveConnector.Instance.GetDeviceList(userId);


            // A null device list leaves onsDevice null, and addOganizer then falls back to
            // directory phone numbers.
            if (deviceListDTO != null)
            {
                // Only the first device with ons set is kept. The return ends the constructor
                // right there, and since this loop is its last step nothing else is skipped.
                foreach (DeviceDTO device in deviceListDTO.devList)
                {
                    if (device.ons == true)
                    {
                        log.debug("Device found: " + device.address);
                        onsDevice = device.address;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Asks the server once, and only while the connector is logged in. Before login it returns
        /// false without storing anything, so a read after login still asks the server. Once a
        /// value is stored it is kept for the lifetime of this instance.
        /// </summary>
        internal bool WebRtcEnableScreenSharing
        {
            get
            {
                if (!webRtcEnableScreenSharing.HasValue
                    && ResolveConnector.Instance.IsLogged)
                {
                    webRtcEnableScreenSharing = true;
                    webRtcEnableScreenSharing = ResolveConnector.Instance.GetWebRtcEnableScreenSharing();
                }
                // GetValueOrDefault(false) gives false for as long as the setting is still
                // unknown.
                return webRtcEnableScreenSharing.GetValueOrDefault(false);
            }
        }

        #endregion Constructor

        #region Conference

        /// <summary>
        /// Wraps the last loaded configuration in a new ConfigurationData; the constructor is the
        /// only caller.
        /// </summary>
        private void loadConfigSubset()
        {
            config = new ConfigurationData(ConfigurationManager.Instance.LastLoadedConfiguration);
        }

        #region : Get Notification

        /// <summary>
        /// Asks the server for the invitation text of a conference and joins its body lines with a
        /// newline after each, so lines a and b become a, newline, b, newline. Returns null when
        /// the server call fails. The locale must not be null, because it is lowered before being
        /// compared with the locale the server answered in; a mismatch is only logged.
        /// </summary>
        public string getConferenceNotification(_AppointmentItem appointment, CreateConferenceResult ccresult, string locale)
        {
            // Items requested for the notification text. Only the non-recurring branch sends them;
            // the occurrence call takes no item list.
            List<int> notificationItems = new List<int>();
            string conferenceId = null;

            conferenceId = ccresult.getConferenceID();
            if (!string.IsNullOrEmpty(conferenceId))
            {
                // The PIN, web address and video items are requested only when the create result
                // really holds a conference ID, a web conference URL and the video flag.
                notificationItems.Add((int)NotificationItemID.CONFERENCE_PIN);
            }

            if (!string.IsNullOrEmpty(ccresult.getWebConferenceURL()))
            {
                notificationItems.Add((int)NotificationItemID.CONFERENCE_WEBADDRESS);
            }
            if (ccresult.getVideoConference())
            {
                notificationItems.Add((int)NotificationItemID.CONFERENCE_VIDEO_URLS);
            }
            string userId;
            // The conference owner's user ID, set by createConference when a manager address was
            // given, takes precedence over the configured user ID; with it the server picks the
            // owner's text.
            if (!string.IsNullOrEmpty(ccresult.getUserIdFromConfOwner())) {
                userId = ccresult.getUserIdFromConfOwner();
            } else {
                userId = config.SymUserId;
            }

            // A single occurrence or a changed occurrence of a series is asked for by recurrence
            // ID with the WEB place. Every other item, the series master included, uses the
            // OUTLOOK place with the item list.
            if (appointment.RecurrenceState == OlRecurrenceState.olApptException ||
                appointment.RecurrenceState == OlRecurrenceState.olApptOccurrence)
            {
                // createReccurrenceId reads the RECURRENCE-ID date from the appointment's
                // iCalendar data, and the time zone too when a time part is present.
                string recurrenceId = createReccurrenceId(appointment);
                GetConferenceOccurrenceNotificationResultArgs result = ResolveConnector.Instance.GetConferenceOccurrenceNotification((int)ConferenceEvent.CONFERENCE_DETAILS_CREATE,
                                                                                                                   (int)ConferencePlace.WEB,
                                                                                                                   conferenceId,
                                                                                                                   recurrenceId,
                                                                                                                   userId,
                                                                                                                   locale);
                if (result.Successful)
                {
                    log.debug("successfully got notification text from server");
                    // ToLowerInvariant makes the check ignore letter case, so en-US and en-us
                    // count as the same locale.
                    if (locale.ToLowerInvariant() != result.ConferenceNotification.notification.locale.ToLowerInvariant())
                    {
                        log.debug("The user requested locale <" + locale + "> but the server returned a text in <" + result.ConferenceNotification.notification.locale + ">. This language is probably not supported by the server.");
                    }
                    string ret = "";
                    // Each body line ends with a newline, so the returned text always ends with
                    // one, and an empty body gives an empty string, not null.
                    foreach (string s in result.ConferenceNotification.notification.body)
                        ret = ret + s + "\n";
                    return ret;
                }

            }
            else//Request from normal conference
            {
                GetConferenceNotificationResultArgs result = ResolveConnector.Instance.GetConferenceNotification((int)ConferenceEvent.CONFERENCE_DETAILS_CREATE,
                                                                                                                   (int)ConferencePlace.OUTLOOK,
                                                                                                                   conferenceId,
                                                                                                                   userId,
                                                                                                                   locale,
                                                                                                                   notificationItems.ToArray());
                if (result.Successful)
                {
                    log.debug("successfully got notification text(occurrence) from server");
                    if (locale.ToLowerInvariant() != result.ConferenceNotification.notification.locale.ToLowerInvariant())
                    {
                        log.debug("The user requested locale <" + locale + "> but the server returned a text in <" + result.ConferenceNotification.notification.locale + ">. This language is probably not supported by the server.");
                    }
                    string ret = "";
                    foreach (string s in result.ConferenceNotification.notification.body)
                        ret = ret + s + "\n";
                    return ret;
                }
            }
            // Reached only when the server call of either branch reports failure.
            return null;
        }

        #endregion : Get Notification

        /// <summary>
        /// Creates the server conference for an appointment and returns what the invitation needs:
        /// ID, bridge numbers, PIN, video flag, floor-control URL and a web conference URL or a
        /// marker text. Throws NoOSCServerConnectionException when not logged in or when the server
        /// cannot be reached. Throws CreateConferenceException when the meeting lies in the past,
        /// when attendees cannot be handled, or when the server rejects the request.
        /// </summary>
        public CreateConferenceResult createConference(_AppointmentItem appointment, ConferenceFormData conferenceParams, string managerEmail)
        {
            log.verbose("");

            CreateConferenceResult result = null;
            // Set only by the web-link polling below; it decides between a real link and the
            // CreateWebConferenceUrlLater text.
            bool webConCreated = false;

            if (ResolveConnector.Instance.IsLogged == false)
            {
                throw new NoOSCServerConnectionException();
            }

            // The DTO, with its attendee resolution, is built before the time check, so attendee
            // errors surface as CreateConferenceException even for a meeting that has already
            // ended.
            ConferenceDataDTO dtoConference = createConferenceDTO(appointment, conferenceParams);

            // For a single meeting the end time decides; for any recurring state the pattern end
            // date decides, so a series whose last occurrence is over cannot get a conference. The
            // short-circuit order means GetRecurrencePattern is never called on a non-recurring
            // item.
            if (((appointment.RecurrenceState == OlRecurrenceState.olApptNotRecurring) && (appointment.End < DateTime.Now)) ||
               ((appointment.RecurrenceState != OlRecurrenceState.olApptNotRecurring) && (appointment.GetRecurrencePattern().PatternEndDate < DateTime.Now)))
            {
                throw new CreateConferenceException(AddinResources.UpdateConferenceError_Timeframe);
            }

            log.debug("try to create a conference" + ConferenceDTO2DebugString(dtoConference));
            // CreateConferenceEx may return null. Both null and an unsuccessful answer end in the
            // else branch below.
            ConferenceDtoResultArgs createConfResult = ResolveConnector.Instance.CreateConferenceEx(dtoConference);
            if (createConfResult != null)
            {
                log.debug("result of create a conference : + Successful=" + createConfResult.Successful.ToString() + ConferenceDTO2DebugString(createConfResult.Dto));
            }
            else
            {
                log.debug("createConfResult == null");
            }

            if (createConfResult != null && createConfResult.Successful)
            {
                // The first answer may still lack the web link, so the conference is reread until
                // some user has one: one read now plus up to four more, one second apart. Nothing
                // is polled on the app-sharing or WebRTC paths, since those set a marker text
                // instead of a link.
                if (conferenceParams.getAddWebConference() && !UseLyncForChat && !WebRtcEnableScreenSharing)
                {
                    // Meeting with WebCon created
                    int i = 0;
                    // checkWebConferenceCreated replaces createConfResult by ref with the freshly
                    // read conference, so every field copied below comes from the last read rather
                    // than from the create answer.
                    webConCreated = checkWebConferenceCreated(ref createConfResult);
                    Stopwatch stopWatch = new Stopwatch();
                    while (webConCreated == false && i < MAX_NUMBER_OF_WEBCON_REREAD)
                    {
                        stopWatch.Restart();
                        // Waits one second in 10 ms sleeps, measured by the stopwatch. The calling
                        // thread is blocked for the whole wait.
                        while (stopWatch.ElapsedMilliseconds < 1000) // wait 1 sec.
                        {
                            Thread.Sleep(10);
                        }
                        stopWatch.Stop();
                        webConCreated = checkWebConferenceCreated(ref createConfResult);
                        i++;
                        log.debug("checkWebConferenceCreated : webConCreated=" + webConCreated.ToString()
                            + " noTries=" + i.ToString());
                    }
                }

                // The result object is filled only on success; every failure path below throws
                // instead of returning null.
                result = new CreateConferenceResult();
                result.setConferenceID(createConfResult.Dto.conferenceId);
                result.setConferenceBridge(createConfResult.Dto.bridgeNumbers);
                // voiceData is read without a null check, so the server answer is expected to
                // always carry voice data.
                result.setConferencePin(createConfResult.Dto.voiceData.accessCode);
                // The video flag reflects whether the server answer has a video part, not what the
                // form asked for.
                result.setVideoConference(createConfResult.Dto.videoData != null);
                // Any exception while scanning properties, for example a null properties array,
                // leaves the floor-control URL null instead of failing the creation. When several
                // conferenceViewerURL entries exist, the last one wins.
                try
                {
                    for (int i = 0; i < createConfResult.Dto.properties.Length; i++)
                    {
                        if (createConfResult.Dto.properties[i].key.Equals("conferenceViewerURL"))
                        {
                            result.setFloorControlURL(createConfResult.Dto.properties[i].value);
                        }
                    }
                }
                catch (Exception)
                {
                    result.setFloorControlURL(null);
                }

                // Decides what the WebConference property holds: the first real link, the
                // CreateWebConferenceUrlLater text when no link came in time, or a fixed marker
                // text on the app-sharing and WebRTC paths.
                if (conferenceParams.getAddWebConference())
                {
                    if (!this.WebRtcEnableScreenSharing)
                    {
                        if (!UseLyncForChat)
                        {

                            if (webConCreated)
                            {
                                // Looks for the first user with a web link. Without a managerEmail
                                // the loop stops there. With a managerEmail it keeps going so the
                                // manager's user ID can be stored as conference owner, while
                                // managerFound stops later links from replacing the first one.
                                bool managerFound = false;
                                foreach (ConferenceUserDTO dtoUser in createConfResult.Dto.users)
                                {
                                    if (!string.IsNullOrEmpty(dtoUser.webData.link) && !managerFound)
                                    {
                                        result.setWebConferenceURL(dtoUser.webData.link);
                                        result.setWebConferenceWebURL(dtoUser.webData.webLink);
                                        if (string.IsNullOrEmpty(managerEmail))
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            managerFound = true;
                                        }
                                    }
                                    // The manager is matched by invitation address, ignoring case.
                                    // getConferenceNotification later uses that user ID to ask for
                                    // the owner's text.
                                    if (!string.IsNullOrEmpty(managerEmail) && dtoUser.invitationAddress.Equals(managerEmail, StringComparison.OrdinalIgnoreCase))
                                    {
                                        log.debug("UserId from Manager: " + dtoUser.userId);
                                        result.setUserIdFromConfOwner(dtoUser.userId);
                                    }
                                }
                            }
                            else
                            {
                                // The link did not arrive within the polling time, so a localized
                                // text stands in for it.
                                result.setWebConferenceURL(AddinResources.CreateWebConferenceUrlLater);
                            }
                        }
                        else
                        {
                            result.setWebConferenceURL("Lync App Share");
                        }
                    }
                    else
                    {
                        result.setWebConferenceURL("WebRTC Screen Sharing");
                    }

                    // Stored even when it holds the later text or a marker, so the appointment
                    // always shows that a web part was requested.
                    AppointmentUserPropertyManager.SetUserProperty(appointment
                        , "WebConference"
                        , result.getWebConferenceURL()
                        , false);


                }

                // Records the server conference ID on the appointment under VCCConferenceID,
                // whether or not a web part was requested.
                AppointmentUserPropertyManager.SetUserProperty(appointment
                    , "VCCConferenceID"
                    , createConfResult.Dto.conferenceId
                    , false);
            }
            else//createConfResult.Successful == false
            {
                // && binds tighter than ||, so this reads as: no answer at all, or a problem text
                // mentioning a name-resolution or closed-connection failure. Both cases count as a
                // lost server connection.
                if (createConfResult == null || createConfResult.ProblemText != null && (createConfResult.ProblemText.Contains("remote name could not be resolved")
                        || createConfResult.ProblemText.Contains("underlying connection was closed")))
                {
                    throw new NoOSCServerConnectionException();
                }
                else
                {
                    // With a problem text the message starts with a newline and ends with the
                    // solution text; without one a fixed message is used.
                    string error = "";
                    if (!string.IsNullOrEmpty(createConfResult.ProblemText))
                    {
                        error = error + "\n" + createConfResult.ProblemText + "\n" + createConfResult.SolutionText + "\n";
                    }
                    else
                    {
                        error = "unexpected internal error";
                    }


                    throw new CreateConferenceException(error);
                }
            }

            log.verbose("");

            return result;
        }

        /// <summary>
        /// Builds the full conference DTO in a fixed order: attributes with iCalendar data, users,
        /// the voice part, then the optional web and video parts. Any failure while building users
        /// is wrapped in CreateConferenceException with the attendee-handling text, so callers see
        /// a single error type.
        /// </summary>
        private ConferenceDataDTO createConferenceDTO(_AppointmentItem appointment,
                                                      ConferenceFormData conferenceParams)
        {
            log.debug("start");

            ConferenceDataDTO dtoConference = null;
            VoiceDataDTO dtoVoiceConference = null;
            WebDataDTO dtoWebConference = null;
            VideoDataDTO dtoVideoConference = null;

            // The creator is always the configured user ID, whoever the Outlook organizer is.
            dtoConference = createConferenceAttributes(appointment,
                config.SymUserId,
                conferenceParams.getModeratedConference(),
                conferenceParams.getConferenceTitle(),
                conferenceParams.getAttendees());

            //
            // create according users related to the conference at PridaLor
            //

            try
            {
                // Only exceptions from user building are wrapped here; failures in the attribute
                // step above propagate unchanged.
                dtoConference.users = createConferenceUsers(appointment, conferenceParams);
            }
            catch (Exception ex)
            {
                throw new CreateConferenceException(AddinResources.ErrorAttendeeHandling, ex);
            }



            //
            // create DTO for voice conference
            //
            dtoVoiceConference = createVoiceConferenceDTO(conferenceParams.getNameRecording());
            // Every conference gets a voice part; only the name-recording flag is set on it here.
            dtoConference.voiceData = dtoVoiceConference;

            //
            // if conference with web conference --> create DTO for web conference
            //
            if (conferenceParams.getAddWebConference() && !UseLyncForChat)
            {
                // The web part is left out when app sharing is configured, but it is still added
                // when WebRTC screen sharing is on.
                dtoWebConference = createWebConferenceDTO(appointment);
                dtoConference.webData = dtoWebConference;
            }

            if (conferenceParams.getAddVideoConference())
            {
                log.debug("add video conference DTO");
                // The video part is an empty VideoDataDTO; its presence alone requests video from
                // the server.
                dtoVideoConference = createVideoConferenceDTO();
                dtoConference.videoData = dtoVideoConference;
            }

            return dtoConference;
        }

        /// <summary>
        /// Turns each form attendee into a ConferenceUserDTO of internal type; a null attendee list
        /// gives an empty array. Only an organizer whose first e-mail equals the current user's
        /// SMTP address, compared case-sensitively, gets a user ID, and it is the configured one.
        /// Everyone else is sent without a user ID.
        /// </summary>
        private ConferenceUserDTO[] createConferenceUsers(_AppointmentItem appointment,
                                                          ConferenceFormData conferenceParams)
        {
            List<ConferenceUserDTO> conferenceUsers = new List<ConferenceUserDTO>();

            if (conferenceParams.getAttendees() != null)
            {
                foreach (var item in conferenceParams.getAttendees())
                {
                    string creatorUserId = null;
                    if (item.getIsOrganizer() && item.getEMails()[0].Equals(AppointmentUserPropertyManager.CurrentUserSmtpAddress))
                    {
                        creatorUserId = config.SymUserId;
                    }
                    // Moderators become host attendees and everyone else a plain attendee.
                    int participantRole = item.getIsModerator() ? UserRole.ROLE_HOST_ATTENDEE : UserRole.ROLE_ATTENDEE;

                    // An attendee without e-mail addresses gets a null invitation address.
                    string eMail = item.getEMails().Count > 0 ? item.getEMails()[0] : null;
                    var conferenceUser = createConferenceUser(creatorUserId
                        , participantRole
                        , UserType.USER_TYPE_INTERNAL
                        , item.getSelectedNumber()
                        , eMail
                        , item.getName()
                        , item.getIsDialOut());

                    // Users keep the order of the form's attendee list.
                    conferenceUsers.Add(conferenceUser);
                }
            }
            return conferenceUsers.ToArray();
        }

        /// <summary>
        /// Formats a conference DTO for the debug log, one field per line between start and end
        /// marker lines; a null DTO gives only the start marker. The two web password fields are
        /// written as asterisks, and only when they are set.
        /// </summary>
        string ConferenceDTO2DebugString(ConferenceDataDTO dtoConference)
        {
            string retVal = "\nVirtualConferenceDTO:---------------------------START------>";
            if (dtoConference != null)
            {
                retVal += "\nid=" + dtoConference.conferenceId;
                retVal += "\nconferenceType=" + dtoConference.conferenceType;
                retVal += "\ncount=" + dtoConference.count;
                retVal += "\ncreationDate=" + dtoConference.creationDate;
                retVal += "\ncreator=" + dtoConference.creator;
                retVal += "\nendTime=" + dtoConference.endTime;
                retVal += "\nisAdHoc=" + dtoConference.isAdHoc.ToString();
                retVal += "\nisModerated=" + dtoConference.isModerated.ToString();
                retVal += "\nlocale=" + dtoConference.locale;
                retVal += "\npreventEmailNotification=" + dtoConference.preventEmailNotification.ToString();
                retVal += "\nsourceId=" + dtoConference.sourceId;
                retVal += "\nstartTime=" + dtoConference.startTime;
                retVal += "\nsubject=" + dtoConference.subject;
                retVal += "\nterminationTimer=" + dtoConference.terminationTimer;
                retVal += "\nupdateId=" + dtoConference.updateId;

                retVal += getTextFromResourceURLArray(dtoConference.resourceURL);

                // The user section is left out when the users array is null; each entry is
                // numbered from 0 by the i++ inside the string.
                if (dtoConference.users != null)
                {
                    retVal += "\nusers: " + dtoConference.users.Length + " ---------------------------------------------->";
                    int i = 0;
                    foreach (var tmpUser in dtoConference.users)
                    {
                        retVal += "\nuser[" + i++ + "]--------------->";
                        retVal += "\ndisplayName=" + tmpUser.displayName;
                        retVal += "\ninvitationAddress=" + tmpUser.invitationAddress;
                        retVal += "\nisInvitee=" + tmpUser.isInvitee.ToString();
                        retVal += "\nlocale=" + tmpUser.locale;
                        retVal += "\nrole=" + tmpUser.role.ToString();
                        retVal += "\ntype=" + tmpUser.type.ToString();
                        // Each user's voiceData is read without a null check, while webData is
                        // checked below.
                        retVal += "\nvoiceData.isDialOut=" + tmpUser.voiceData.isDialout.ToString();
                        retVal += "\nvoiceData.calloutAddress=" + tmpUser.voiceData.calloutAddress;
                        if (tmpUser.webData != null)
                        {
                            retVal += "\nwebData.link=" + tmpUser.webData.link;
                            retVal += "\nwebData.weblink=" + tmpUser.webData.webLink;
                        }
                    }
                }

                // Voice, web and video sections are each written only when that part exists.
                if (dtoConference.voiceData != null)
                {
                    retVal = retVal + "\nvoiceConference:  ---------------------------------------------->";
                    retVal = retVal + "\naccessCode=" + dtoConference.voiceData.accessCode;
                    retVal = retVal + "\nhasNameRecording=" + dtoConference.voiceData.hasNameRecording.ToString();
                    retVal = retVal + "\nisDirectAdd=" + dtoConference.voiceData.isDirectAdd.ToString();
                    retVal = retVal + "\nisMuted=" + dtoConference.voiceData.isMuted.ToString();
                    retVal = retVal + "\nnodeId=" + dtoConference.voiceData.nodeId;
                    retVal = retVal + "\nstate=" + dtoConference.voiceData.state;
                }

                if (dtoConference.webData != null)
                {
                    retVal = retVal + "\nwebConference:  ------------------------------------------------>";
                    retVal = retVal + "\nauthenticationId=" + dtoConference.webData.authenticationId;
                    if (!string.IsNullOrEmpty(dtoConference.webData.authenticationPassword)) retVal = retVal + "\nauthenticationPassword=***********";
                    retVal = retVal + "\nconferenceId=" + dtoConference.webData.conferenceId;
                    retVal = retVal + "\nconnectorId=" + dtoConference.webData.connectorId;
                    retVal = retVal + "\nstate=" + dtoConference.webData.state;
                    if (!string.IsNullOrEmpty(dtoConference.webData.password)) retVal = retVal + "\npassword=***********";
                }

                if (dtoConference.videoData != null)
                {
                    retVal = retVal + "\nvideoConference:  ------------------------------------------------>";
                    retVal = retVal + "\nstate=" + dtoConference.videoData.state;
                    retVal = retVal + "\nfailedReason=" + dtoConference.videoData.failedReason;
                }
                // The end marker is written only for a non-null DTO.
                retVal = retVal + "\nVirtualConferenceDTO:------------------------------END--->";
            }
            return retVal;
        }

        /// <summary>
        /// Lists resource URLs on one line after a label; a null or empty array gives only the
        /// label.
        /// </summary>
        private static string getTextFromResourceURLArray(string[] resources)
        {
            string ret = "\nresources: ";
            if (resources != null && resources.Length > 0)
            {
                int i = 0;
                foreach (var tmpResource in resources)
                {
                    ret = ret + " resourceURL[" + i++ + "]=" + tmpResource;
                }
            }
            return ret;
        }

        /// <summary>
        /// Deletes the server conference linked to the appointment and clears the conference data
        /// from the appointment. Returns true when the conference was deleted or was already gone
        /// from the server, and false for a null appointment, no conference ID, or a failed server
        /// delete. checkConferenceExists throws NoOSCServerConnectionException when not logged in,
        /// and this method does not catch it.
        /// </summary>
        public bool deleteConference(_AppointmentItem appointment)
        {
            bool result = false;
            string conferenceID = null;
            if (appointment != null)
            {
                // check if a conference (initiated by us) is related to the appointment
                log.debug("An appointment/meeting request will be deleted. Check for attached OSC conference...");
                conferenceID = AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointment);
                if (!string.IsNullOrEmpty(conferenceID))
                {
                    log.info("An appointment/meeting request with an attached OSC conference will be deleted. Delete OSC conference as well.");

                    //
                    // perform a delet command for the conference
                    //
                    if (checkConferenceExists(appointment))
                    {
                        ServiceResultArgs deleteConferenceResult;
                        // An occurrence or a changed occurrence is deleted by recurrence ID only,
                        // leaving the rest of the series on the server; any other item deletes the
                        // whole conference.
                        if (appointment.RecurrenceState == OlRecurrenceState.olApptException ||
                            appointment.RecurrenceState == OlRecurrenceState.olApptOccurrence)
                        {
                            string recurrenceId = createReccurrenceId(appointment);
                            deleteConferenceResult = ResolveConnector.Instance.DeleteOccurrence(conferenceID,
                                recurrenceId,
                                null);
                        }
                        else
                        {
                            deleteConferenceResult = ResolveConnector.Instance.DeleteConferenceEx(conferenceID);
                        }

                        // On failure the appointment keeps its conference data, so a later call
                        // can try again.
                        if (deleteConferenceResult.Successful == false)
                        {
                            log.error("can not delete conference");
                        }
                        else
                        {
                            log.debug("result of delete conference : + Successful=" + deleteConferenceResult.Successful.ToString());
                            AppointmentUserPropertyManager.deleteConferenceFromAppointment(appointment);
                            result = true;
                        }
                    }
                    else
                    {
                        // The appointment holds a conference ID that the server no longer knows,
                        // so only the local data is removed and the call still reports success.
                        log.debug("conference has been removed at another client, just update appointment");
                        AppointmentUserPropertyManager.deleteConferenceFromAppointment(appointment);
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Adds recipients of the appointment that are not yet conference users to the conference,
        /// with one Addparticipant call each. Recipients are matched by SMTP address resolved
        /// through Redemption, ignoring case, and the organizer is skipped by display name. Throws
        /// NoOSCServerConnectionException when not logged in; a failed add only shows a message box
        /// and the loop goes on.
        /// </summary>
        public void checkForAdditionalParticipants(_AppointmentItem appointment)
        {
            // check if server connection is established
            if (ResolveConnector.Instance.IsLogged == false)
            {
                log.debug("Could not check for additional participants, not logged yet or connection to OSC lost");
                throw new NoOSCServerConnectionException();
            }

            if (appointment != null)
            {
                string conferenceID = null;
                ConferenceDataDTO existentConference = new ConferenceDataDTO();

                // check if a conference (initiated by us) is related to the appointment
                conferenceID = AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointment);
                // If reading the conference fails, the empty DTO created above stays in place and
                // the loop below runs against it.
                try
                {
                    existentConference = ResolveConnector.Instance.GetConference(conferenceID);
                }
                catch (Exception)
                {

                    log.debug("Problem getting conference DTO");
                }

                // In a moderated conference newcomers join as plain attendees; in an unmoderated
                // one they join as host attendees.
                int participantRole = existentConference.isModerated ? UserRole.ROLE_ATTENDEE : UserRole.ROLE_HOST_ATTENDEE;

                // for all the attendees of the current appointment
                foreach (Recipient attendee in appointment.Recipients)
                {
                    // The invitation address comes from Redemption by entry ID, so it is the SMTP
                    // form even for Exchange recipients.
                    string userInvitationAddress = resolveUserInvitationAddress(attendee.AddressEntry);

                    bool isInConference = false;
                    // The inner loop does not stop at the first match; it only sets the flag.
                    foreach (ConferenceUserDTO confUser in existentConference.users)
                    {
                        if (confUser.invitationAddress.Equals(userInvitationAddress, StringComparison.OrdinalIgnoreCase))
                        {
                            isInConference = true;
                        }
                    }

                    if (!isInConference
                        && !attendee.Name.Equals(appointment.Organizer, StringComparison.OrdinalIgnoreCase))
                    {
                        // Dial-out for every newcomer follows the appointment's CallOut UCC value,
                        // and is true only when that value equals the text True. The call-out
                        // number comes from the directory entry through resolveUserCallOutAddress.
                        ConferenceUserDTO dtoParticipant =
                            createConferenceUser(null,
                            participantRole,
                            UserType.USER_TYPE_INTERNAL,
                            resolveUserCallOutAddress(attendee.AddressEntry),
                            userInvitationAddress,
                            attendee.Name,
                            AppointmentUserPropertyManager.getUccDataValue((AppointmentItem)appointment, "CallOut") == true.ToString());
                        try
                        {
                            ResolveConnector.Instance.Addparticipant(conferenceID, dtoParticipant);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show(AddinResources.NoConnectionToServer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the appointment has a conference ID and the server returns a
        /// conference for it. Unlike checkConferenceStarted(string), it throws
        /// NoOSCServerConnectionException when not logged in instead of returning false. Only a
        /// null ID is filtered out; an empty one is sent to the server.
        /// </summary>
        public bool checkConferenceExists(_AppointmentItem appointment)
        {
            bool confExists = false;
            string conferenceID = null;

            if (PridaLor.Connector.ResolveConnector.Instance.IsLogged == false)
            {
                log.debug("Not logged or connection lost");
                throw new NoOSCServerConnectionException();
            }

            log.debug("checkConferenceExists - start");
            if (appointment != null)
            {
                // check if a conference (initiated by us) is attach to the appointment
                conferenceID =
                    AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointment);
                if (conferenceID != null)
                {
                    log.info("Check if conference with the ID " + conferenceID + " exists");
                    if (PridaLor.Connector.ResolveConnector.Instance.GetConference(conferenceID) != null)
                    {
                        confExists = true;
                    }
                }
            }
            log.info("Conference with the ID started - " + confExists.ToString());
            return confExists;
        }

        /// <summary>
        /// Does not contact the server. A web conference counts as existing when the appointment
        /// has a conference ID and a non-empty web conference value stored for its organizer.
        /// </summary>
        public bool checkWebConferenceExists(_AppointmentItem appointment)
        {
            bool confStarted = false;
            string conferenceID = null;

            log.debug("checkWebConferenceExists - start");
            if (appointment != null)
            {
                // check if a conference (initiated by us) is attach to the appointment
                conferenceID =
                    AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointment);
                if (conferenceID != null)
                {
                    log.info("Check if conference with the ID " + conferenceID + " exists");
                    confStarted = !String.IsNullOrEmpty(
                        AppointmentUserPropertyManager.checkAppointmentForWebConference(appointment,
                            AppointmentUserPropertyManager.returnOrganizer(appointment)));
                }
            }
            log.info("Conference with the ID started - " + confStarted.ToString());
            return confStarted;
        }

        /// <summary>
        /// Returns false for a null appointment or a missing or empty conference ID; otherwise it
        /// delegates to checkConferenceStarted(string), which needs the connector to be logged in.
        /// </summary>
        public bool checkConferenceStarted(_AppointmentItem appointment)
        {
            bool confStarted = false;
            string conferenceID = null;

            log.debug("checkConferenceStarted - start");
            if (appointment != null)
            {
                // check if a conference (initiated by us) is attach to the appointment
                conferenceID =
                    AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointment);
                if (!string.IsNullOrEmpty(conferenceID))
                {
                    confStarted = checkConferenceStarted(conferenceID);
                }
            }
            log.info("Conference with the ID started - " + confStarted.ToString());
            return confStarted;
        }

        /// <summary>
        /// Reports whether the configured user is in the conference's voice part, where joining, on
        /// hold by user and calling out all count as joined. Throws when not logged in; returns
        /// false when the conference or the user is not found.
        /// </summary>
        public bool checkUserHasJoined(_AppointmentItem appointment)
        {
            bool hasJoined = false;
            string conferenceID = null;

            if (PridaLor.Connector.ResolveConnector.Instance.IsLogged == false)
            {
                log.debug("Not logged or connection lost, cannot check if user has joined or not.");
                throw new NoOSCServerConnectionException();
            }

            log.debug("checkUserHasJoined - start");
            if (appointment != null)
            {
                conferenceID =
                    AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointment);
                if (!string.IsNullOrEmpty(conferenceID))
                {
                    // The conference is fetched first only as an existence check; the user's state
                    // comes from the second call.
                    if (PridaLor.Connector.ResolveConnector.Instance.GetConference(conferenceID) != null)
                    {
                        ConferenceUserDTO confUser = PridaLor.Connector.ResolveConnector.Instance.GetConferenceUser(conferenceID, config.SymUserId);
                        if (confUser != null)
                        {
                            if (confUser.voiceData.state == VoiceUserState.VOICE_USER_STATE_JOINING
                                || confUser.voiceData.state == VoiceUserState.VOICE_USER_STATE_ON_HOLD_BY_USER
                                || confUser.voiceData.state == VoiceUserState.VOICE_USER_STATE_CALLING_OUT)
                            {
                                hasJoined = true;
                            }
                            log.info("User state into conference with the ID - " + confUser.voiceData.state.ToString());
                        }
                        else
                        {
                            log.debug("ConfUser is null");
                        }
                    }
                    else
                    {
                        log.error("Conference not found!");
                    }
                }
            }
            return hasJoined;
        }

        /// <summary>
        /// Classifies an appointment as ConfTime.PAST, ONTIME or FUTURE relative to now, where
        /// FUTURE means earlier than start plus the negative grace period. A series master is never
        /// ONTIME: it is FUTURE when the series has no end date or an occurrence within about a
        /// month still lies beyond the grace point, and PAST otherwise. Every other item is PAST
        /// after its end, FUTURE before the grace point, and ONTIME in between.
        /// </summary>
        public ConfTime checkConferenceIsOnTimeRange(_AppointmentItem appointment)
        {
            log.debug("checkConferenceIsOnTimeRange - Appointment Start: " + appointment.Start.ToString());
            if (appointment.RecurrenceState == OlRecurrenceState.olApptMaster)
            {
                //
                // if any future occurrence exist, respond that the meeting is ONTIME
                //
                log.debug("this is a master appointment");
                RecurrencePattern rp = appointment.GetRecurrencePattern();
                // A series without end date always counts as FUTURE, even when every occurrence so
                // far is over.
                if (rp.NoEndDate)
                {
                    log.debug("recurrence with no end date!");
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rp);
                    return ConfTime.FUTURE;
                }

                DateTime dtNow = DateTime.Now;
                DateTime objStart;
                // objStart is today at the series' time of day. The scan starts at whichever is
                // later, this or the series start, and ends one month after that. For a daily
                // 09:00 series checked at 14:00, today's 09:00 occurrence is past its grace point,
                // so tomorrow's returns FUTURE.
                objStart = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, appointment.Start.Hour, appointment.Start.Minute, appointment.Start.Second);
                DateTime objEnd = appointment.Start > objStart ? appointment.Start.AddMonths(1) : objStart.AddMonths(1);

                for (DateTime currentDate = (appointment.Start > objStart) ? appointment.Start : objStart; currentDate <= objEnd; currentDate = currentDate.AddDays(1))
                {
                    try
                    {
                        // GetOccurrence throws when no occurrence starts at that exact date and
                        // time, and the catch turns that into a skip to the next day. So only
                        // occurrences at the series' usual time of day are found.
                        AppointmentItem occ = rp.GetOccurrence(currentDate);
                        // Each occurrence COM object is released right after its test, so the scan
                        // of up to a month of days does not keep them alive.
                        if (DateTime.Now < occ.Start.AddMilliseconds(gracePeriod))
                        {
                            log.debug("there are occurrences in the future!");
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rp);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(occ);
                            return ConfTime.FUTURE;
                        }
                        else
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(occ);
                        }
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }
                //if got here, there is no occurrences in the future
                log.debug("there is no more occurrences in the future!");
                // Reached when no occurrence in the scanned month starts after its grace point;
                // later occurrences are not looked at.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rp);
                return ConfTime.PAST;

            }
            else
            {
                if (DateTime.Now > appointment.End)
                {
                    return ConfTime.PAST;
                }
                // Example with the default grace: for a 10:00 start this is FUTURE at 09:54 and
                // ONTIME at 09:56, until the end time passes.
                if (DateTime.Now < appointment.Start.AddMilliseconds(gracePeriod))
                {
                    return ConfTime.FUTURE;
                }
                return ConfTime.ONTIME;
            }
        }

        /// <summary>
        /// Asks the server for the user's conference list and reports whether this conference's
        /// voice state is running or waiting for a moderator. Returns false, without throwing, when
        /// not logged in or when the list comes back null.
        /// </summary>
        public bool checkConferenceStarted(string conferenceID)
        {
            bool confStarted = false;
            if (PridaLor.Connector.ResolveConnector.Instance.IsLogged == false)
            {
                log.debug("Plugin is not logged or OSC connection lost.");
                return false;
            }

            log.debug("checkConferenceStarted - start - conferenceID: " + conferenceID);
            log.info("Check if conference with the ID " + conferenceID + " is started");

            // The list is requested per conference ID and configured user; the loop still compares
            // each ID and stops at the first started match.
            ConferenceLightDTO[] listConfResult =
                        PridaLor.Connector.ResolveConnector.Instance.GetConferencesForUser(conferenceID, config.SymUserId);
            if (listConfResult == null)
            {
                log.debug("Problem checking if conference already started, plugin is probably not logged or OSC connection was lost.");
                return false;
            }

            foreach (var tmpConfInfo in listConfResult)
            {
                if (tmpConfInfo.conferenceId == conferenceID)
                {
                    if (tmpConfInfo.voiceState == VoiceState.VOICE_STATE_RUNNING
                        || tmpConfInfo.voiceState == VoiceState.VOICE_STATE_WAITING_FOR_MODERATOR)
                    {
                        confStarted = true;
                        break;
                    }
                }
            }
            log.debug("Conference with the ID started - " + confStarted.ToString());
            return confStarted;
        }

        /// <summary>
        /// Brings the configured user's voice line into a running conference by adding that user
        /// again as a participant. Returns true only when the add reply shows the user joining, on
        /// hold by user or calling out. Shows a message box and returns false when not logged in or
        /// when the user has no active conference. Throws ConferenceNotFoundException for a missing
        /// DTO, and JoinConferenceException when already joined, when the user is not found or when
        /// the server call fails.
        /// </summary>
        public bool startConference(_AppointmentItem appointment)
        {
            bool Joined = false;
            string conferenceID = null;

            if (PridaLor.Connector.ResolveConnector.Instance.IsLogged == false)
            {
                log.error("We arent logged on pridaLor yet or we lost the connection to it. Can't start conference now!");
                MessageBox.Show(AddinResources.StartConference_NoOSCServerConnectionException, AddinResources.NoConnectionToServer, MessageBoxButtons.OK);
                return false;
            }

            if (appointment != null)
            {
                // check if a conference (initiated by us) is attach to the appointment
                conferenceID =
                    AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointment);
                if (conferenceID != null)
                {
                    log.debug("Start conference with the ID: " + conferenceID);
                    ConferenceDtoResultArgs getConferenceResult =
                        PridaLor.Connector.ResolveConnector.Instance.GetConferenceEx(conferenceID);
                    if (getConferenceResult.Successful)
                    {
                        ConferenceDataDTO confData = getConferenceResult.Dto;

                        if (confData == null)
                        {
                            log.debug("conference not found for starting...");
                            throw new ConferenceNotFoundException();
                        }
                        // confData.voiceData is read only for logging; the state checks below use
                        // the per-user active conference instead.
                        log.debug("Conference state: " + confData.voiceData.state);

                        ConferenceDataDTO dtoConference = null;
                        dtoConference = PridaLor.Connector.ResolveConnector.Instance.GetActiveConference(conferenceID, config.SymUserId);
                        if (dtoConference != null)
                        {
                            log.debug("Active conference state: " + dtoConference.voiceData.state);
                        }

                        // user has already joined the conference?
                        if (dtoConference != null)
                        {
                            // The active state is tested first against user states, which mean the
                            // user is already in, and then against conference states in which a
                            // join can work. Any other state falls through, and the method returns
                            // false without a message.
                            if (dtoConference.voiceData.state == VoiceUserState.VOICE_USER_STATE_JOINING ||
                                dtoConference.voiceData.state == VoiceUserState.VOICE_USER_STATE_ON_HOLD_BY_USER ||
                                dtoConference.voiceData.state == VoiceUserState.VOICE_USER_STATE_CALLING_OUT)
                            {
                                log.debug("User has already joined conference with the ID: " + conferenceID);
                                throw new JoinConferenceException(AddinResources.StartConference_AlreadyJoinedConferenceException);
                            }
                            else if (dtoConference.voiceData.state == VoiceState.VOICE_STATE_RUNNING ||
                                     dtoConference.voiceData.state == VoiceState.VOICE_STATE_WAITING_FOR_MODERATOR ||
                                     dtoConference.voiceData.state == VoiceState.VOICE_STATE_ON_HOLD)
                            {
                                log.debug("Join conference with the ID: " + conferenceID);
                                log.debug("Trying to get conference user for: " + config.SymUserId);
                                // The server's own user record is re-sent as is, so its call-out
                                // address and dial-out flag decide how the line is reached.
                                ConferenceUserDTO dtoConfUser =
                                    PridaLor.Connector.ResolveConnector.Instance.GetConferenceUser(conferenceID, config.SymUserId);

                                if (dtoConfUser != null)
                                {
                                    AddParticipantReply addResult =
                                        PridaLor.Connector.ResolveConnector.Instance.Addparticipant(conferenceID, dtoConfUser);
                                    // A null reply from Addparticipant is treated the same as the
                                    // user being already joined.
                                    if (addResult == null)
                                    {
                                        throw new JoinConferenceException(AddinResources.StartConference_AlreadyJoinedConferenceException);
                                    }
                                    else
                                    {
                                        if (addResult.user.voiceData.state == VoiceUserState.VOICE_USER_STATE_JOINING ||
                                            addResult.user.voiceData.state == VoiceUserState.VOICE_USER_STATE_ON_HOLD_BY_USER ||
                                        addResult.user.voiceData.state == VoiceUserState.VOICE_USER_STATE_CALLING_OUT)
                                        {
                                            Joined = true;
                                        }
                                    }
                                }
                                else
                                {
                                    log.warning("User " + config.SymUserId + "was not found.");
                                    throw new JoinConferenceException("User " + config.SymUserId + " was not found on server.");
                                }
                            }
                        }
                        else
                        {
                            log.debug("Cannot join the conference at the given state. Warn user.");
                            MessageBox.Show(AddinResources.StartConference_ConferenceNotStartedException);
                        }
                    }
                    else
                    {
                        throw new JoinConferenceException(getConferenceResult.ProblemText + "\n\n" + getConferenceResult.SolutionText);
                    }
                }
            }
            return Joined;
        }

        /// <summary>
        /// Starts the web part of the conference for the current user. On the app-sharing path it
        /// passes all other conference addresses to StartLyncAppSharing and returns false.
        /// Otherwise organizers and moderators get a link from the server, adding a web part first
        /// if needed, while other users use the link stored on the appointment. The link then
        /// serves to download, cache and launch a client executable. Also returns true when another
        /// caller holds the start or when the client already runs.
        /// </summary>
        public bool startWebConference(_AppointmentItem appointment)
        {
            bool Joined = false;
            string conferenceID = null;
            string invitationAddress = null;

            if (PridaLor.Connector.ResolveConnector.Instance.IsLogged == false)
            {
                log.error("We arent logged on pridaLor yet or we lost the connection to it. Can't start web conference now!");
                MessageBox.Show(AddinResources.StartWebConference_ErrorBoxTxt, AddinResources.NoConnectionToServer, MessageBoxButtons.OK);
                return false;
            }

            if (appointment != null)
            {
                // The ID may be null here: the app-sharing branch passes it to the server as it
                // is, and the web branch checks it inside the mutex.
                conferenceID = AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointment);


                if (UseLyncForChat)
                {
                    log.debug("Start Lync App Share");
                    ConferenceDtoResultArgs getConferenceResult =
                        PridaLor.Connector.ResolveConnector.Instance.GetConferenceEx(conferenceID);

                    if (getConferenceResult.Successful)
                    {
                        ConferenceDataDTO confData = getConferenceResult.Dto;
                        if (confData == null)
                        {
                            log.debug("conference not found for starting...");
                            throw new ConferenceNotFoundException();
                        }
                        string emailOwner = null;
                        string ownerDisplayName = null;
                        // myAddress is the owner's SMTP address as getEmailFromOwner finds it;
                        // comparing to it while ignoring case keeps the user's own address out of
                        // the list.
                        string myAddress = getEmailFromOwner(appointment, ref emailOwner, ref ownerDisplayName);
                        string additionalParticipantsEmailAddresses = "";
                        foreach (var u in confData.users)
                        {
                            if (!string.IsNullOrWhiteSpace(u.invitationAddress))
                            {
                                if (!myAddress.Equals(u.invitationAddress, StringComparison.OrdinalIgnoreCase))
                                {
                                    additionalParticipantsEmailAddresses += u.invitationAddress + ";";
                                }
                            }
                        }
                        // Entries are joined with a semicolon and the trailing one is cut, so
                        // users a, b and self give a;b.
                        if (additionalParticipantsEmailAddresses.Length > 0 && additionalParticipantsEmailAddresses.EndsWith(";"))
                        {
                            additionalParticipantsEmailAddresses = additionalParticipantsEmailAddresses.Substring(0, additionalParticipantsEmailAddresses.Length - 1);
                        }
                        // Joined stays false on this path even when sharing starts.
                        PridaLor.Connector.ResolveConnector.Instance.StartLyncAppSharing(additionalParticipantsEmailAddresses);
                    }
                }
                else
                {

                    log.debug("Start web conference mutexname: 70352B70-ECCE-4F73-B6B4-817E431296FE-" + conferenceID);
                    bool mutexAcquired = false;
                    // A named mutex, made of a fixed prefix plus the conference ID, is shared by
                    // the processes of the user's session. WaitOne(0) tries to take it without
                    // waiting. Only the organizer and moderator path below acts on the outcome.
                    using (Mutex mutex = new Mutex(false, "70352B70-ECCE-4F73-B6B4-817E431296FE-" + conferenceID))
                    {
                        try
                        {
                            mutexAcquired = mutex.WaitOne(0);
                            // The splash screen is shown before any server call, while the mutex
                            // is held.
                            SplashForm.ShowSplashScreen(AddinResources.WebCollaborationSplashText, 0);
                            // check if a conference (initiated by us) is attach to the appointment
                            if (conferenceID != null)
                            {
                                log.debug("Start web conference with the ID: " + conferenceID);
                                ConferenceDtoResultArgs getConferenceResult =
                                    PridaLor.Connector.ResolveConnector.Instance.GetConferenceEx(conferenceID);
                                if (getConferenceResult.Successful)
                                {
                                    ConferenceDataDTO confData = getConferenceResult.Dto;
                                    if (confData == null)
                                    {
                                        log.debug("conference not found for starting...");
                                        throw new ConferenceNotFoundException();
                                    }

                                    // The current user counts as host when their name equals the
                                    // organizer's, or when their SMTP address belongs to a host
                                    // attendee of the conference.
                                    if (AppointmentUserPropertyManager.CurrentUserName
                                        == AppointmentUserPropertyManager.returnOrganizer(appointment)
                                        || this.userIsModerator(AppointmentUserPropertyManager.CurrentUserSmtpAddress, confData.users))
                                    {
                                        // Another caller holds the mutex for this conference and
                                        // is already starting the client, so this one reports
                                        // success without doing anything.
                                        if (!mutexAcquired)
                                        {
                                            log.debug("start webcollaboration mutex is not mine. giving up.");
                                            return true;
                                        }
                                        log.info("Start web conference with the ID: " + conferenceID);

                                        // A conference created without a web part gets one now,
                                        // with the same native gateway connector used at creation.
                                        if (confData.webData == null)
                                        {
                                            log.debug("conference has not webDTO, add it.");
                                            WebDataDTO dtoWebConference = createWebConferenceDTO(appointment);
                                            PridaLor.Connector.ResolveConnector.Instance.AddWebConference(conferenceID,
                                                                                                            config.SymUserId,
                                                                                                            dtoWebConference);
                                        }

                                        log.debug("calling GetWebConferenceLink for conferenceId: " + conferenceID + " and userId: " + config.SymUserId);
                                        GetWebConferenceLinkResultArgs getLinkResult =
                                            PridaLor.Connector.ResolveConnector.Instance.GetWebConferenceLink(conferenceID,
                                                                                                                config.SymUserId);
                                        // Joined follows the link call; on failure the method
                                        // returns false just below.
                                        Joined = getLinkResult.Successful;
                                        if (Joined)
                                        {
                                            invitationAddress = getLinkResult.WebConferenceLink.link;
                                            log.debug("web conference link: " + invitationAddress);
                                        }
                                    }
                                    else
                                    {
                                        // Participants do not ask the server for a link; they
                                        // reuse the one stored on the appointment for the
                                        // organizer.
                                        invitationAddress = AppointmentUserPropertyManager.checkAppointmentForWebConference(appointment,
                                            AppointmentUserPropertyManager.returnOrganizer(appointment));
                                        // The link comes with the invitation: it is followed only when the conference
                                        // server gives a web link of the same origin for this conference.
                                        if (!String.IsNullOrEmpty(invitationAddress) && isWebLinkOfConference(invitationAddress, confData.users))
                                        {
                                            Joined = true;
                                        }

                                    }

                                    // From here on Joined is true and a non-empty link is known.
                                    if (Joined == false || string.IsNullOrEmpty(invitationAddress))
                                    {
                                        return Joined;
                                    }

                                    log.debug("fastclient url: " + invitationAddress);
                                    SplashForm.SetProcessName(invitationAddress);
                                    // The process name is the link's file name without its
                                    // extension; a running process with that name counts as the
                                    // client already being up.
                                    string realProcess = Path.GetFileNameWithoutExtension(invitationAddress);
                                    if (AddinUtil.GetProcess(realProcess, null) != null)
                                    {
                                        log.debug("process is already running: " + realProcess + ". Giving up.");
                                        return true;
                                    }

                                    // The client is cached under the roaming application data
                                    // folder; CreateDirectory also creates any missing parent
                                    // folders.
                                    string odcCachePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                                    odcCachePath = Path.Combine(odcCachePath, @"Siemens\PridaLor\fastclient\");
                                    string odcCacheFile = odcCachePath + @"fastclient.exe";

                                    if (!Directory.Exists(odcCachePath))
                                    {
                                        Directory.CreateDirectory(odcCachePath);
                                    }

                                    //download fastclient to local cache if not exists
                                    if (!File.Exists(odcCacheFile))
                                    {
                                        // Downloaded only when the cached file is absent; an
                                        // existing file is used without being compared to the
                                        // link, and a failed download ends the start with false.
                                        if (!NetworkTransfer.HttpDownload(invitationAddress, odcCacheFile))
                                        {
                                            log.warning("odc cached file does not exist and the download from url failed.");
                                            return false;
                                        }
                                    }

                                    // Defaults to the copy path, and a missing or unparsable file
                                    // version leaves it so. A cached file whose version is at or
                                    // below the fixed threshold is started as a renamed copy; a
                                    // newer one is started directly with a join argument.
                                    bool copyFcMustBeUsed = true;
                                    try
                                    {
                                        var maxVersionForCopies = Version.Parse("3.20.51");
                                        copyFcMustBeUsed = Version.Parse(FileVersionInfo.GetVersionInfo(odcCacheFile).FileVersion) <= maxVersionForCopies;
                                    }
                                    catch
                                    {

                                    }

                                    if (copyFcMustBeUsed)
                                    {
                                        /*
                                         * Copy using the process name and start this copy
                                         */
                                        string odcCacheTmpPath = Path.Combine(odcCachePath, @"Temp\");
                                        // Naming the copy after the link's file name is what lets
                                        // the GetProcess checks find the running client by that
                                        // name. Once copied, the file is not refreshed from the
                                        // cache.
                                        string odcRealProcessFile = odcCacheTmpPath + realProcess + ".exe";
                                        if (!Directory.Exists(odcCacheTmpPath))
                                        {
                                            Directory.CreateDirectory(odcCacheTmpPath);
                                        }

                                        if (!File.Exists(odcRealProcessFile))
                                        {
                                            // The Exists check after the copy returns false if no
                                            // file appeared.
                                            File.Copy(odcCacheFile, odcRealProcessFile);
                                            if (!File.Exists(odcRealProcessFile))
                                            {
                                                log.warning("file does not exist and copy from odc cache failed.");
                                                return false;
                                            }
                                        }

                                        // Checked once more right before starting, after the copy
                                        // step.
                                        if (AddinUtil.GetProcess(realProcess, null) != null)
                                        {
                                            log.debug("process is already running: " + realProcess + ". Giving up.");
                                            return true;
                                        }

                                        log.debug("Starting process: " + odcRealProcessFile);
                                        // The copy is started without arguments.
                                        Process.Start(odcRealProcessFile);
                                    }
                                    else
                                    {
                                        /*
                                         * Start this odc cached version
                                         */
                                        string cachedFilename = Path.GetFileNameWithoutExtension(invitationAddress);
                                        // The session ID is whatever follows the first _i_ in the
                                        // link's file name: for abc_i_12345, IndexOf gives 3, idx
                                        // is 6, and the argument becomes /join:12345. A missing
                                        // tag gives IndexOf -1 and idx 2, and a tag at the very
                                        // end gives idx equal to the length; both return without
                                        // starting anything.
                                        int idx = cachedFilename.IndexOf("_i_") + 3; //length of user's conferences 'id tag'
                                        if (idx < 3 || idx >= cachedFilename.Length)
                                        {
                                            return Joined;
                                        }

                                        string sessionId = cachedFilename.Substring(idx, cachedFilename.Length - idx);
                                        string joinArgument = "/join:" + sessionId;
                                        // GetProcess is asked with the file name and the join
                                        // argument; a non-null answer means a matching client
                                        // runs, and the start is skipped with true.
                                        if (AddinUtil.GetProcess(cachedFilename, joinArgument) != null)
                                        {
                                            log.debug("process is already running: fastclient.exe " + joinArgument + ". Giving up.");
                                            return true;
                                        }

                                        log.debug("Starting process: " + odcCacheFile + " " + joinArgument);
                                        // The cached file itself is started, with the join
                                        // argument.
                                        Process.Start(odcCacheFile, joinArgument);
                                    }
                                }
                                else
                                {
                                    // An unsuccessful conference read throws with the server's
                                    // problem and solution texts.
                                    throw new JoinConferenceException(getConferenceResult.ProblemText + "\n\n" + getConferenceResult.SolutionText);
                                }
                            }
                        }
                        finally
                        {
                            // The finally block runs for every return inside the try, so the mutex
                            // is released only by the caller that owns it and the handle is closed
                            // on all paths.
                            if (mutexAcquired)
                            {
                                mutex.ReleaseMutex();
                            }
                            mutex.Close();
                            mutex.Dispose();
                        }
                    }
                }
            }
            return Joined;
        }

        //ONLY USED FOR EMAIL
        public bool checkLyncForChat()
        {
            // Exposes the registry flag read by UseLyncForChat to other callers.
            return UseLyncForChat;
        }

        /// <summary>
        /// Reads the UseLyncForChat value from the 32-bit view of HKEY_LOCAL_MACHINE on every
        /// access, with no caching. Any value whose text contains the digit 1 turns it on, so 1, 10
        /// or 21 all give true, while 0, a missing value or a missing key give false. ToUpper has
        /// no effect on digits.
        /// </summary>
        private static bool UseLyncForChat
        {
            get
            {
                using (var baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32))
                {
                    if (baseKey != null)
                    {
                        using (var registryKeyAppIntegration = baseKey.OpenSubKey(@"Software\Siemens\NorsaRio\AppIntegration\Outlook\Config", false))
                        {
                            if (registryKeyAppIntegration != null)
                            {
                                return ((registryKeyAppIntegration.GetValue("UseLyncForChat", null) ?? "").ToString()
                                    .ToUpper().Contains("1"));
                            }
                        }

                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Wrapper for callers that only need to know about success. It runs the update with
        /// afterEditConference false, which yields an empty result object on success, and maps a
        /// null result to false. Exceptions from the update pass through.
        /// </summary>
        public bool updateConference(AppointmentItem appointment, ConferenceFormData conferenceParams)
        {
            CreateConferenceResult ccres = updateConference(appointment, conferenceParams, false);

            if (ccres == null)//ERROR OR NO MODIFICATION
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Sends the appointment's current state to the existing server conference. An occurrence
        /// or changed occurrence updates only that occurrence with its iCalendar data. Otherwise
        /// the conference DTO is rebuilt and merged into the server copy: with afterEditConference
        /// false the server's moderation, video, dial-out, call-out and role values win, and with
        /// true the form's values win and web and video parts are added or removed. Returns null
        /// when nothing was sent, an empty result after a plain update, and a filled result after
        /// an edit.
        /// </summary>
        public CreateConferenceResult updateConference(AppointmentItem appointment, ConferenceFormData conferenceParams, bool afterEditConference)
        {
            CreateConferenceResult result = null;
            bool success = false;
            string conferenceID = null;
            string useridFromManager = null;
            bool changedWebConf = false;

            // check that server connection is established
            if (PridaLor.Connector.ResolveConnector.Instance.IsLogged == false)
            {
                log.error("We arent logged on pridaLor yet or we lost the connection to it. Can't update conference now!");
                throw new NoOSCServerConnectionException();
            }

            // The recurrence state is read before the null check below, so a null appointment
            // throws NullReferenceException here.
            if (((appointment.RecurrenceState == OlRecurrenceState.olApptNotRecurring) && (appointment.End < DateTime.Now)) ||
               ((appointment.RecurrenceState != OlRecurrenceState.olApptNotRecurring) && (appointment.GetRecurrencePattern().PatternEndDate < DateTime.Now)))
            {
                throw new UpdateConferenceException(AddinResources.UpdateConferenceError_Timeframe);
            }

            if (appointment != null)
            {
                // check if a conference (initiated by us) is attach to the appointment
                conferenceID =
                    AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointment);
                if (conferenceID != null)
                {
                    log.debug("Updating conference with the ID: " + conferenceID);
                    ConferenceDtoResultArgs getConferenceResult =
                        PridaLor.Connector.ResolveConnector.Instance.GetConferenceEx(conferenceID);
                    if (getConferenceResult.Successful)
                    {
                        log.debug("uc server responded successfully");
                        ConferenceDataDTO tmpConfData = getConferenceResult.Dto;
                        if (tmpConfData != null)
                        {
                            ConferenceDtoResultArgs updConferenceResult;
                            // The state is read again inside a try only to log an Outlook failure
                            // before rethrowing it.
                            OlRecurrenceState tmpRecState = OlRecurrenceState.olApptNotRecurring;
                            try
                            {
                                tmpRecState = appointment.RecurrenceState;
                            }
                            catch (Exception e)
                            {
                                log.debug("exception in outlook API (reading recurrence state from appointment) {0}", e);
                                throw;
                            }
                            if (tmpRecState == OlRecurrenceState.olApptException ||
                                tmpRecState == OlRecurrenceState.olApptOccurrence)
                            {
                                log.debug("calling uc server to update conference (occurence)");

                                // Only the occurrence's iCalendar data and the user ID are sent;
                                // users, web and video parts stay as they are on the server.
                                updConferenceResult = PridaLor.Connector.ResolveConnector.Instance.UpdateOccurrence(conferenceID,
                                                                                                    getiCalData(appointment),
                                                                                                    null,
                                                                                                    config.SymUserId);
                            }
                            else
                            {
                                log.debug("not an occurence");

                                if (!afterEditConference)
                                {
                                    conferenceParams.setModeratedConference(tmpConfData.isModerated); //during meeting request creation, moderation depends on existing conference: see evaluateCheckBoxModerated + button_addEditParticipant_Click
                                    conferenceParams.setAddVideoConference(tmpConfData.videoData != null);
                                }

                                log.debug("creating conference dto");
                                ConferenceDataDTO dtoConference = createConferenceDTO(appointment, conferenceParams);

                                // tmpConfData, the server copy, is what gets sent. From the
                                // freshly built DTO only count, subject and source ID are taken
                                // here, and users, recurrence info and the e-mail flag further
                                // down.
                                tmpConfData.count = dtoConference.count;
                                tmpConfData.subject = dtoConference.subject;
                                tmpConfData.sourceId = dtoConference.sourceId;

                                if (!afterEditConference)
                                {
                                    // update isDialOut value of the corresponding user
                                    CopyDialField(tmpConfData.users, dtoConference.users);
                                    // Moderation is taken from the server again after the dial-out
                                    // copy, so the form stays in step with what is sent.
                                    conferenceParams.setModeratedConference(tmpConfData.isModerated);
                                    // Call-out addresses and roles are copied from server users to
                                    // the matching new users, matched by invitation address or
                                    // user ID; the Copy methods decide which side wins.
                                    CopyCallOutAddressField(tmpConfData.users, dtoConference.users);
                                    CopyRoleField(tmpConfData.users, dtoConference.users);
                                }
                                else
                                {
                                    // After an edit the dial-out flags come from the form's
                                    // attendees instead of from the server.
                                    CopyDialField(conferenceParams.getAttendees(), dtoConference.users);
                                    //update name recording if necessary
                                    tmpConfData.voiceData.hasNameRecording = conferenceParams.getNameRecording();
                                    tmpConfData.isModerated = conferenceParams.getModeratedConference();
                                    // The form title replaces the subject set above as it stands,
                                    // without the 100-character cut of createConferenceAttributes.
                                    tmpConfData.subject = conferenceParams.getConferenceTitle();

                                    // Set when a web or video part is removed. It causes the
                                    // appointment's WebConference property to be deleted and its
                                    // UCC data file to be removed and added again below.
                                    bool webConfRemoved = false;
                                    // update web conference if neccessary
                                    if (!UseLyncForChat)
                                    {
                                        // On the normal path the web part is added to or dropped
                                        // from the DTO itself. changedWebConf on add makes the new
                                        // URL be written to the appointment after the update.
                                        if (conferenceParams.getAddWebConference() && tmpConfData.webData == null)
                                        {
                                            // add web conference at server
                                            log.debug("WebConference was added to the existent conference");
                                            WebDataDTO dtoWebConference = createWebConferenceDTO(appointment);
                                            tmpConfData.webData = dtoWebConference;
                                            changedWebConf = true;
                                        }
                                        else if (!conferenceParams.getAddWebConference() && tmpConfData.webData != null)
                                        {
                                            // delete web conference at server
                                            log.debug("WebConference was removed from the existent conference");
                                            tmpConfData.webData = null;
                                            webConfRemoved = true;
                                        }
                                    }
                                    else if (conferenceParams.getAddWebConference() && !checkWebConferenceExists(appointment))
                                    {
                                        // On the app-sharing path the server has no web part, so
                                        // any change is detected from the appointment's stored web
                                        // value and only flags are set.
                                        log.debug("WebConference was added to the existent conference");
                                        changedWebConf = true;
                                    }
                                    else if (!conferenceParams.getAddWebConference() && checkWebConferenceExists(appointment))
                                    {
                                        log.debug("WebConference was removed from the existent conference");
                                        webConfRemoved = true;
                                    }

                                    // update video conference if necessary
                                    if (conferenceParams.getAddVideoConference() && tmpConfData.videoData == null)
                                    {
                                        // add video conference at server
                                        log.debug("VideoConference was added to the existent conference");
                                        VideoDataDTO dtoVideoConference = createVideoConferenceDTO();
                                        tmpConfData.videoData = dtoVideoConference;
                                    }
                                    else if (!conferenceParams.getAddVideoConference() && tmpConfData.videoData != null)
                                    {
                                        // delete video conference at server
                                        log.debug("VideoConference was removed from the existent conference");
                                        tmpConfData.videoData = null;
                                        // Removing video also sets webConfRemoved, so the
                                        // WebConference property and UCC data are rebuilt just as
                                        // for a removed web part.
                                        webConfRemoved = true;
                                    }

                                    if (webConfRemoved)
                                    {
                                        AppointmentUserPropertyManager.DeleteUserProperty(appointment
                                                                                   , "WebConference");
                                        AppointmentUserPropertyManager.removeUccDataFile(appointment);
                                        AppointmentUserPropertyManager.addUccDataFile(appointment
                                            , AppointmentUserPropertyManager.returnOrganizer(appointment));
                                    }
                                }

                                // Users, recurrence info and the e-mail flag always come from the
                                // new DTO and replace the server's values wholesale; the Copy
                                // calls above are what carry server values into these users.
                                tmpConfData.users = dtoConference.users;
                                tmpConfData.recurrenceInfo = dtoConference.recurrenceInfo;
                                tmpConfData.preventEmailNotification = dtoConference.preventEmailNotification;

                                log.debug("try to update a conference" + ConferenceDTO2DebugString(dtoConference));

                                //
                                // update attendees at PridaLor conference
                                //


                                foreach (var attendee in conferenceParams.getAttendees())
                                {
                                    // The first attendee flagged as manager supplies the owner
                                    // user ID returned to the caller; later managers are ignored.
                                    if (attendee.getIsManager())
                                    {
                                        useridFromManager = attendee.getUserId();
                                        break;
                                    }
                                }

                                log.debug("calling uc server to update conference");
                                updConferenceResult = PridaLor.Connector.ResolveConnector.Instance.UpdateConference(tmpConfData, config.SymUserId);
                            }


                            // A failed update throws right below, so success is true whenever
                            // execution goes past this block.
                            success = updConferenceResult.Successful;
                            if (updConferenceResult.Successful == false)
                            {
                                log.error("can not update conference");
                                throw new UpdateConferenceException(AddinResources.UpdateConferenceMessageBox_Failure);
                            }
                            else
                            {
                                log.debug("result of update conference : + Successful=" +
                                                      updConferenceResult.Successful.ToString() + ConferenceDTO2DebugString(updConferenceResult.Dto));

                                // Only after an edit is a full result built, like in
                                // createConference: ID and bridge numbers come from the server
                                // copy, and PIN and video flag from the update answer when it has
                                // a DTO.
                                if (updConferenceResult.Successful && afterEditConference)
                                {
                                    result = new CreateConferenceResult();

                                    result.setConferenceID(tmpConfData.conferenceId);
                                    result.setConferenceBridge(tmpConfData.bridgeNumbers);
                                    if (updConferenceResult.Dto != null)
                                    {
                                        result.setConferencePin(updConferenceResult.Dto.voiceData.accessCode);
                                        result.setVideoConference(updConferenceResult.Dto.videoData != null);
                                    }
                                    try
                                    {
                                        // A null Dto or properties array throws here and leaves
                                        // the floor-control URL null.
                                        for (int i = 0; i < updConferenceResult.Dto.properties.Length; i++)
                                        {
                                            if (updConferenceResult.Dto.properties[i].key.Equals("conferenceViewerURL"))
                                            {
                                                result.setFloorControlURL(updConferenceResult.Dto.properties[i].value);
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        result.setFloorControlURL(null);
                                    }


                                    bool webConCreated = false;
                                    // Same polling as in createConference: one read plus up to
                                    // four rereads one second apart, each replacing
                                    // updConferenceResult by ref.
                                    if (conferenceParams.getAddWebConference() && !UseLyncForChat)
                                    {
                                        int i = 0;
                                        webConCreated = checkWebConferenceCreated(ref updConferenceResult);
                                        Stopwatch stopWatch = new Stopwatch();
                                        while (webConCreated == false && i < MAX_NUMBER_OF_WEBCON_REREAD)
                                        {
                                            stopWatch.Restart();
                                            while (stopWatch.ElapsedMilliseconds < 1000) // wait 1 sec.
                                            {
                                                Thread.Sleep(10);
                                            }
                                            stopWatch.Stop();
                                            webConCreated = checkWebConferenceCreated(ref updConferenceResult);
                                            i++;
                                            log.debug("checkWebConferenceCreated : webConCreated=" + webConCreated.ToString()
                                                + " noTries=" + i.ToString());
                                        }
                                    }

                                    if (conferenceParams.getAddWebConference())
                                    {
                                        if (!this.WebRtcEnableScreenSharing)
                                        {

                                            if (!UseLyncForChat)
                                            {


                                                if (webConCreated)
                                                {
                                                    // The first user with a link supplies both the link
                                                    // and the web link; no manager search happens here.
                                                    foreach (ConferenceUserDTO u in updConferenceResult.Dto.users)
                                                    {
                                                        if (u.webData.link != null && !String.IsNullOrEmpty(u.webData.link))
                                                        {
                                                            result.setWebConferenceURL(u.webData.link);
                                                            result.setWebConferenceWebURL(u.webData.webLink); ;
                                                            break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    result.setWebConferenceURL(AddinResources.CreateWebConferenceUrlLater);
                                                }
                                            }
                                            else
                                            {
                                                result.setWebConferenceURL("Lync App Share");
                                            }
                                        }
                                        else
                                        {
                                            result.setWebConferenceURL("WebRTC Screen Sharing");
                                        }

                                        // The appointment's WebConference property is written only
                                        // when a web part was added in this edit.
                                        if (changedWebConf)
                                        {
                                            AppointmentUserPropertyManager.SetUserProperty(appointment
                                                                                  , "WebConference"
                                                                                  , result.getWebConferenceURL()
                                                                                  , false);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            log.debug("conference not found for update...");
                            throw new ConferenceNotFoundException();
                        }
                    }
                    else
                    {
                        throw new NoOSCServerConnectionException(getConferenceResult.ProblemText + "\n\n" + getConferenceResult.SolutionText);
                    }
                }
            }

            // success stays false only when the appointment is null or has no conference ID, since
            // every other path either sets it or throws.
            if (success == false) return null;

            if (afterEditConference == false)
            {
                return new CreateConferenceResult();
            }
            else
            {
                // The manager's user ID found above is passed back so that
                // getConferenceNotification can ask for the owner's text.
                if (!string.IsNullOrEmpty(useridFromManager))
                {
                    result.setUserIdFromConfOwner(useridFromManager);
                }
                return result;
            }
        }

        /// <summary>
        /// Creates the web part DTO with the native gateway connector; nothing is read from the
        /// appointment.
        /// </summary>
        protected WebDataDTO createWebConferenceDTO(_AppointmentItem appointment)
        {
            WebDataDTO dtoWebConference = new WebDataDTO();
            dtoWebConference.connectorId = WebConnector.NATIVE_GATEWAY;
            return dtoWebConference;
        }

        /// <summary>
        /// Builds one conference user. An empty call-out address leaves the voice field unset, an
        /// empty display name falls back to the user identity, and a null identity is sent as an
        /// empty user ID.
        /// </summary>
        protected ConferenceUserDTO createConferenceUser(
            string userIdentity, //null if it is not a UC user
            int role,
            int userType,
            string callOutAddress,
            string invitationAddress,
            string displayName,
            bool isCallOut)
        {
            log.verbose("");

            ConferenceUserDTO confUser = new ConferenceUserDTO();
            VoiceUserDTO voiceUser = new VoiceUserDTO();
            if (!string.IsNullOrEmpty(callOutAddress))
            {
                voiceUser.calloutAddress = callOutAddress;
            }
            voiceUser.isDialout = isCallOut;
            confUser.voiceData = voiceUser;
            if (string.IsNullOrEmpty(displayName))
            {
                confUser.displayName = userIdentity;
            }
            else
            {
                confUser.displayName = displayName;
            }

            confUser.invitationAddress = invitationAddress;
            confUser.role = role;
            confUser.type = userType;
            //
            // userIdentity=null means : is not a UC user --> do not add a user id
            //
            if (userIdentity != null)
            {
                confUser.userId = userIdentity;
            }
            else
            {
                confUser.userId = "";
            }


            log.verbose("");
            return confUser;
        }

        /// <summary>
        /// Voice part carrying only the name-recording flag; every other voice field keeps its
        /// default.
        /// </summary>
        protected VoiceDataDTO createVoiceConferenceDTO(bool hasToRecordName)
        {
            VoiceDataDTO dtoVoiceConference;
            dtoVoiceConference = new VoiceDataDTO();
            dtoVoiceConference.hasNameRecording = hasToRecordName;
            return dtoVoiceConference;
        }

        protected VideoDataDTO createVideoConferenceDTO()
        {
            VideoDataDTO dtoVideoConference;
            dtoVideoConference = new VideoDataDTO();
            return dtoVideoConference;
        }

        /// <summary>
        /// Sets the fixed conference attributes: not ad hoc, count 1, source OUTLOOK_PLUGIN and
        /// server e-mail notification off. Creator, moderation, subject and the appointment's
        /// iCalendar data, as recurrence info, come from the arguments.
        /// </summary>
        protected ConferenceDataDTO createConferenceAttributes(_AppointmentItem appointment,
                                                               string creatorAsOSCUser,
                                                               bool isModerated,
                                                               string title,
                                                               List<ConferenceSettingsParticipant> attendees)
        {
            log.verbose("");

            // create OSC conference
            ConferenceDataDTO dtoConference = new ConferenceDataDTO();
            dtoConference.isAdHoc = false;
            dtoConference.creator = creatorAsOSCUser;
            dtoConference.count = 1;
            dtoConference.isModerated = isModerated;

            string tmpTitle = title;
            if (!string.IsNullOrEmpty(tmpTitle))
            {
                // A subject longer than 100 characters is cut to 97 characters plus three dots,
                // exactly 100: a 150-character title keeps its first 97. A null or empty title
                // leaves the subject unset.
                if (tmpTitle.Length <= 100)
                {
                    dtoConference.subject = tmpTitle;
                }
                else
                {
                    dtoConference.subject = tmpTitle.Substring(0, 97) + "...";
                }
            }

            dtoConference.preventEmailNotification = true;
            dtoConference.sourceId = "OUTLOOK_PLUGIN";

            RecurrenceInformationDTO dtoRecInfo = new RecurrenceInformationDTO();
            log.debug("reading ical data");
            // The attendee list is handed to ICal together with the appointment.
            dtoRecInfo.calendarData = getiCalData(appointment, attendees);
            dtoConference.recurrenceInfo = dtoRecInfo;


            log.verbose("");
            return dtoConference;
        }

        /// <summary>
        /// Builds the iCalendar for the appointment and an optional attendee list, logs its text
        /// and returns the bytes. Both the conference attributes and createReccurrenceId use it.
        /// </summary>
        private byte[] getiCalData(_AppointmentItem appointment, List<ConferenceSettingsParticipant> attendees = null)
        {
            log.verbose("");
            ICal iCal = new ICal(appointment, attendees);
            log.debug("iCalendar data: \n" + iCal.ToString());

            return iCal.iCalBytes;

        }

        /// <summary>
        /// Splits a semicolon-separated identifier list into an ArrayList and drops empty entries,
        /// so a;;b gives a and b. Null, empty or separator-only input returns null, not an empty
        /// list.
        /// </summary>
        public ArrayList evaluateOSCUserFromExchangeIdentifier(string externalIdentifierList)
        {
            ArrayList EU_UserList = null;

            log.debug("evaluateOSCUserFromExchangeIdentifier: externalIdentifierList=" + externalIdentifierList);

            if (!((externalIdentifierList == null) || (externalIdentifierList.Length == 0)))
            {
                string[] listElements = externalIdentifierList.Split(externalIdentifierSeparators, StringSplitOptions.RemoveEmptyEntries);
                int cntExternalIdentifier = listElements.Length;
                if (cntExternalIdentifier > 0)
                {
                    EU_UserList = new ArrayList();
                    for (int i = 0; i < cntExternalIdentifier; i++)
                    {
                        EU_UserList.Add(listElements[i]);
                    }
                }
            }
            return EU_UserList;
        }

        /// <summary>
        /// Rereads the conference by its ID and reports whether any user has a web link; the fresh
        /// answer replaces par for the caller through ref. A NullReferenceException, for example
        /// from a missing DTO, user list or web data, counts as no link yet and gives false; other
        /// exceptions pass through.
        /// </summary>
        protected bool checkWebConferenceCreated(ref ConferenceDtoResultArgs par)
        {
            try
            {
                par = PridaLor.Connector.ResolveConnector.Instance.GetConferenceEx(par.Dto.conferenceId);

                foreach (ConferenceUserDTO u in par.Dto.users)
                {
                    if (u.webData.link != null && !String.IsNullOrEmpty(u.webData.link))
                    {
                        return true;
                    }
                }
            }
            catch (NullReferenceException e)
            {
                log.debug("Caught a nullReferenceException which means that there are invalid references inside the result. {0}", e);
                //Do nothing: Assuming that the webcon is not created at present time
            }
            return false;
        }

        /// <summary>
        /// Strips a phone number down to digits, plus signs and the pipe character, which the
        /// character class lists literally: + 1 (234) 567-89 becomes +123456789. Null and empty
        /// input come back unchanged.
        /// </summary>
        private string arrangePhoneNumber(string phoneNumber)
        {
            if (String.IsNullOrEmpty(phoneNumber))
            {
                if (phoneNumber == null)
                {
                    log.debug("arrangePhoneNumber: number is null, nothing to do...");
                }
                else
                {
                    log.debug("arrangePhoneNumber: number is empty, nothing to do...");
                }
                return phoneNumber;
            }

            string result = Regex.Replace(phoneNumber, @"[^0-9|\+]", "");

            log.debug("arrangePhoneNumber: phoneNumber:" + phoneNumber + "  result:" + result);
            return result;
        }

        /// <summary>
        /// Both overloads log the name and resolve the SMTP address through the entry ID.
        /// </summary>
        private string resolveUserInvitationAddress(AddressEntry addressEntry)
        {
            log.debug("returnUserInvitationAddress : recipient.Name=" + addressEntry.Name);

            return resolveUserInvitationAddress(addressEntry.ID);
        }

        private string resolveUserInvitationAddress(Recipient recipient)
        {
            log.debug("returnUserInvitationAddress : recipient.Name=" + recipient.Name);

            return resolveUserInvitationAddress(recipient.EntryID);
        }

        /// <summary>
        /// Opens a new Redemption session on Outlook's own MAPI session for each call and returns
        /// the SMTP address of the address entry with the given ID.
        /// </summary>
        private string resolveUserInvitationAddress(string entryID)
        {
            RDOSession session = RedemptionLoader.new_RDOSession();
            session.MAPIOBJECT = AddinUtil.OutlookInstance.Session.MAPIOBJECT;
            return session.GetAddressEntryFromID(entryID).SMTPAddress;
        }

        /// <summary>
        /// Finds a recipient among the form participants by first e-mail, ignoring case, and
        /// returns its dial-out flag; a recipient not found there defaults to dial-out.
        /// </summary>
        private bool resolveUserDialOutStatus(Recipient addressEntry, List<ConferenceSettingsParticipant> participants)
        {
            if (participants != null)
            {
                foreach (ConferenceSettingsParticipant participant in participants)
                {
                    if (participant.getEMails().Count > 0
                        && participant.getEMails()[0].Equals(resolveUserInvitationAddress(addressEntry.EntryID), StringComparison.OrdinalIgnoreCase))
                    {
                        return participant.getIsDialOut();
                    }
                }
            }
            log.debug("resolveUserDialOutStatus not found : addressEntry.Name=" + addressEntry.Name);

            return true;
        }

        /// <summary>
        /// Role of a recipient: from the matching participant when a non-empty list is given;
        /// HOST_ATTENDEE for the organizer, by display name, only when no list is given; otherwise
        /// ATTENDEE. A non-empty list without a match gives ATTENDEE even for the organizer.
        /// </summary>
        private int resolveUserRoleStatus(Recipient addressEntry, List<ConferenceSettingsParticipant> participants, string Organizer)
        {
            if (participants != null && participants.Count > 0)
            {
                foreach (ConferenceSettingsParticipant participant in participants)
                {
                    if (participant.getEMails().Count > 0
                        && participant.getEMails()[0].Equals(resolveUserInvitationAddress(addressEntry.EntryID), StringComparison.OrdinalIgnoreCase))
                    {
                        return participant.getIsModerator() ? UserRole.ROLE_HOST_ATTENDEE : UserRole.ROLE_ATTENDEE;
                    }
                }
            }
            else if (addressEntry.Name == Organizer)
            {
                return UserRole.ROLE_HOST_ATTENDEE;
            }
            return UserRole.ROLE_ATTENDEE;
        }

        /// <summary>
        /// Prefers the participant's selected number, normalized by arrangePhoneNumber. When no
        /// participant matches or has a number, it falls back to the Recipient overload, which
        /// looks the number up by entry ID.
        /// </summary>
        private string resolveUserCallOutAddress(Recipient addressEntry, List<ConferenceSettingsParticipant> participants)
        {
            if (participants != null)
            {
                foreach (ConferenceSettingsParticipant participant in participants)
                {
                    if (participant.getEMails().Count > 0
                        && participant.getEMails()[0].Equals(resolveUserInvitationAddress(addressEntry.EntryID), StringComparison.OrdinalIgnoreCase)
                        && !String.IsNullOrEmpty(participant.getSelectedNumber()))
                    {
                        return arrangePhoneNumber(participant.getSelectedNumber());
                    }
                }
            }
            log.debug("resolveUserCallOutAddress not found : addressEntry.Name=" + addressEntry.Name);

            return resolveUserCallOutAddress(addressEntry);
        }

        /// <summary>
        /// Both overloads log the name and wrap any failure in CreateConferenceException, so an
        /// error already wrapped by the string overload arrives nested twice.
        /// </summary>
        private string resolveUserCallOutAddress(AddressEntry addressEntry)
        {
            string retValue = "";
            try
            {
                log.debug("resolveUserCallOutAddress : recipient.Name=" + addressEntry.Name);
                retValue = resolveUserCallOutAddress(addressEntry.ID);

            }
            catch (Exception e)
            {
                throw new CreateConferenceException("Error during attendee callout number resolving", e);
            }

            return retValue;
        }

        private string resolveUserCallOutAddress(Recipient recipient)
        {
            string retValue = "";
            try
            {
                log.debug("resolveUserCallOutAddress : recipient.Name=" + recipient.Name);
                retValue = resolveUserCallOutAddress(recipient.EntryID);
            }
            catch (Exception e)
            {
                throw new CreateConferenceException("Error during attendee callout number resolving", e);
            }
            return retValue;
        }
        /// <summary>
        /// Finds a call-out number for an address entry. An EX entry uses its business number, else
        /// its mobile number. An SMTP entry scans each item of the default Contacts folder whose
        /// first, second or third e-mail equals its SMTP address exactly; a matching contact's
        /// business number always replaces the value, while mobile, home and other numbers only
        /// fill an empty one. Other entry types give an empty string, and any failure becomes
        /// CreateConferenceException.
        /// </summary>
        private string resolveUserCallOutAddress(string entryID)
        {
            string retValue = "";
            try
            {
                RDOSession session = RedemptionLoader.new_RDOSession();
                session.MAPIOBJECT = AddinUtil.OutlookInstance.Session.MAPIOBJECT;
                RDOAddressEntry recpAddressEntry = session.GetAddressEntryFromID(entryID);

                log.debug("attendee type: " + recpAddressEntry.Type);

                // Exchange user
                if (recpAddressEntry.Type == EXCHANGE_ADDRESS_TYPE)
                {

                    if (!String.IsNullOrEmpty(recpAddressEntry.BusinessTelephoneNumber))
                    {
                        retValue = recpAddressEntry.BusinessTelephoneNumber;
                    }
                    if (String.IsNullOrEmpty(retValue))
                    {
                        if (!String.IsNullOrEmpty(recpAddressEntry.MobileTelephoneNumber))
                        {
                            retValue = recpAddressEntry.MobileTelephoneNumber;
                        }
                    }

                }
                else if (recpAddressEntry.Type == SMTP_ADDRESS_TYPE)    // not an exchange user
                {
                    // look for the address in the contacts folder
                    foreach (object contactItem in session.GetDefaultFolder(rdoDefaultFolders.olFolderContacts).Items)
                    {
                        // Items that are not contacts, such as distribution lists, are skipped.
                        RDOContactItem contact = contactItem as RDOContactItem;
                        if (contact == null)
                        {
                            continue;
                        }
                        if (contact.Email1Address == recpAddressEntry.SMTPAddress
                            || contact.Email2Address == recpAddressEntry.SMTPAddress
                            || contact.Email3Address == recpAddressEntry.SMTPAddress)
                        {
                            if (!String.IsNullOrEmpty(contact.BusinessTelephoneNumber))
                            {
                                retValue = contact.BusinessTelephoneNumber;
                            }
                            if (String.IsNullOrEmpty(retValue) && !String.IsNullOrEmpty(contact.MobileTelephoneNumber))
                            {
                                retValue = contact.MobileTelephoneNumber;
                            }
                            if (String.IsNullOrEmpty(retValue) && !String.IsNullOrEmpty(contact.HomeTelephoneNumber))
                            {
                                retValue = contact.HomeTelephoneNumber;
                            }
                            if (String.IsNullOrEmpty(retValue) && !String.IsNullOrEmpty(contact.OtherTelephoneNumber))
                            {
                                retValue = contact.OtherTelephoneNumber;
                            }
                        }
                    }
                }
                if (!String.IsNullOrEmpty(retValue))
                {
                    // The number found is normalized the same way as numbers from the form.
                    retValue = arrangePhoneNumber(retValue);
                }


            }
            catch (Exception e)
            {
                throw new CreateConferenceException("Error during attendee callout number resolving", e);
            }


            return retValue;
        }

        /// <summary>
        /// Removes ATTACH properties, together with their tab-indented continuation lines, and the
        /// METHOD:REQUEST line from iCalendar text. The patterns need CRLF line ends, so lines
        /// ending in a bare LF are left alone.
        /// </summary>
        private string filteriCal(string content)
        {
            log.debug("filteriCal - START");

            Regex regEx = new Regex(@"^ATTACH;.*\r\n(\t.*\r\n)*",
                    RegexOptions.Multiline);

            string filteredContent = regEx.Replace(content, "");

            filteredContent = filteredContent.Replace("METHOD:REQUEST\r\n", null);

            log.debug("filteriCal - END");

            return filteredContent;

        }

        /// <summary>
        /// Adds ATTENDEE lines built from the appointment's recipients when the iCalendar text has
        /// none. They go before the first ORGANIZER line, or after the BEGIN:VEVENT line when there
        /// is no organizer. With neither, the text is returned unchanged and an error is logged.
        /// Text that already has ATTENDEE lines comes back as it was.
        /// </summary>
        private string checkValidiCal(string content, _AppointmentItem appointment)
        {
            log.debug("checkValidiCal - START");

            string filteredContent = content;


            Regex regEx = new Regex(@"^ATTENDEE(;|:).*\r\n",
                                    RegexOptions.Multiline | RegexOptions.IgnoreCase);

            if (regEx.Matches(filteredContent).Count == 0)
            {
                log.debug("iCalendar was not generated with attendee! possible Outlook 2003 bug, add manually");
                String attendeeList = "";
                for (int i = 1; i <= appointment.Recipients.Count; i++)
                {   // NOTE: most of the items of the Recipient object needs to be Released   
                    // otherwise it will increase continuously the outlook Memory usage
                    Recipient recip = appointment.Recipients[i];
                    // Recipients without an address get no line; each line carries the quoted
                    // display name and the SMTP address from Redemption.
                    if (recip.Address != null)
                    {
                        log.debug("Creating ical item for the attendee: " + recip.Name);
                        attendeeList = attendeeList + "ATTENDEE;CN=\"" + recip.Name + "\";ROLE=REQ-PARTICIPANT;RSVP=TRUE:" +
                                    resolveUserInvitationAddress(recip) + Environment.NewLine;
                    }
                }

                if (!String.IsNullOrEmpty(attendeeList))
                {
                    Regex regExOrganizer = new Regex(@"^ORGANIZER(:|;).*\r\n",
                                    RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    if (regExOrganizer.Matches(filteredContent).Count > 0)
                    {
                        log.debug("ORGANIZER found at iCal file. Inserting attendee before it.");
                        // The list's trailing newline characters are trimmed and one newline is
                        // added, so the inserted block ends right where the ORGANIZER line starts.
                        filteredContent = filteredContent.Insert(regExOrganizer.Match(filteredContent).Index, attendeeList.TrimEnd(Environment.NewLine.ToCharArray()) + Environment.NewLine);
                    }
                    else
                    {
                        log.debug("ORGANIZER NOT found at iCal file. Look for BEGIN:VEVENT...");
                        regExOrganizer = new Regex(@"^BEGIN:VEVENT.*\r\n",
                                RegexOptions.Multiline | RegexOptions.IgnoreCase);
                        if (regExOrganizer.Matches(filteredContent).Count > 0)
                        {
                            log.debug("BEGIN:VEVENT found at iCal file. Inserting attendee after it.");
                            // Inserting at the match index plus its length puts the block right
                            // after the BEGIN:VEVENT line and its CRLF.
                            filteredContent = filteredContent.Insert(regExOrganizer.Match(filteredContent).Index + regExOrganizer.Match(filteredContent).Length, attendeeList.TrimEnd(Environment.NewLine.ToCharArray()) + Environment.NewLine);
                        }
                        else
                        {
                            log.error("BEGIN:VEVENT NOT found at iCal file. Problems with iCalendar file!");
                        }
                    }
                }
            }

            log.debug("checkValidiCal - END");

            return filteredContent;

        }

        /// <summary>
        /// Builds the recurrence ID from the appointment's iCalendar text. With a date-time, it
        /// returns the first yyyyMMddTHHmmss value after RECURRENCE on that line, the first TZID
        /// line with its colon turned into an equals sign, and TIMEZONEINFO= plus the whole
        /// VTIMEZONE block without carriage returns, joined by space, pipe, space. Without a time
        /// part it returns the bare eight-digit date, or an empty string when no RECURRENCE line
        /// exists.
        /// </summary>
        private string createReccurrenceId(_AppointmentItem appointment)
        {
            byte[] reccurrenceId = getiCalData(appointment);
            string reccurenceIdString = System.Text.Encoding.UTF8.GetString(reccurrenceId);
            string returnString = null;

            Regex regExprDate = new Regex(@"\d{8}T\d{6}");
            Regex regExprReccurenceDate = new Regex(@"(RECURRENCE).*\d{8}T\d{6}");
            // The outer match runs from RECURRENCE to the last date-time on that line, and the
            // inner match takes the first date-time within it.
            string foundDate = regExprDate.Match(regExprReccurenceDate.Match(reccurenceIdString).Value).Value;
            if (!String.IsNullOrEmpty(foundDate))
            {
                Regex regExprTimeZone = new Regex(@"TZID:.*");
                Regex regExprVTimeZone = new Regex(@"BEGIN:VTIMEZONE.*END:VTIMEZONE", RegexOptions.Singleline);

                string foundTimeZone = regExprTimeZone.Match(reccurenceIdString).Value.Replace(":", "=");
                string foundVTimezone = regExprVTimeZone.Match(reccurenceIdString).Value;
                foundVTimezone = foundVTimezone.Replace("\r", "");
                returnString = foundDate + " | " + foundTimeZone + " | " + "TIMEZONEINFO=" + foundVTimezone;
            }
            else
            {
                regExprReccurenceDate = new Regex(@"(RECURRENCE).*\d{8}");
                Regex regExprDateWithoutTime = new Regex(@"\d{8}");

                foundDate = regExprDateWithoutTime.Match(regExprReccurenceDate.Match(reccurenceIdString).Value).Value;
                returnString = foundDate;
            }
            return returnString;
        }

        /// <summary>
        /// Pulls changes made on the server or by attendees into the conference and the
        /// appointment. Returns 0 when everything ran or the appointment has no conference ID.
        /// Returns 1 when the server no longer knows the conference and the conference data was
        /// removed from the appointment. Returns 2 when not logged in or when the server answered
        /// with an exception.
        /// </summary>
        public int checkForExternalConferenceDataChanges(ref AppointmentItem appointment)
        {
            int retVal = 0;
            const int CONFERENCE_NOT_FOUND_AT_SERVER = 1;
            const int CONFERENCE_OTHER_ERROR = 2;


            if (PridaLor.Connector.ResolveConnector.Instance.IsLogged == false)
            {
                log.debug("Cannot check for external changes now, we arent logged on pridaLor yet or we lost the connection to it.");
                return CONFERENCE_OTHER_ERROR;
            }

            log.debug("CheckForExternalConferenceDataChanges() - begin");
            string conferenceID = null;

            // check if a conference is attach to the appointment - if so, return this ID
            conferenceID = AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointment);

            if (conferenceID != null)
            {
                log.info("Check if conference with the ID " + conferenceID + " exists");
                ConferenceDtoResultArgs cdResult =
                    PridaLor.Connector.ResolveConnector.Instance.GetConferenceEx(conferenceID);
                if (cdResult.Dto != null && cdResult.Successful)
                {
                    // A response change triggers a full update and a fresh read, so the
                    // added-attendee check below compares against the updated user list.
                    if (checkAtendeeResponseStatus(ref appointment, cdResult.Dto.users) == true)
                    {
                        PrepareDataAndUpdateConference(appointment);
                        cdResult =
                    PridaLor.Connector.ResolveConnector.Instance.GetConferenceEx(conferenceID);
                    }
                    if (checkIfAttendeeWasAdded(ref appointment, cdResult.Dto.users) == true)
                    {
                        PrepareDataAndUpdateConference(appointment);
                    }

                    // The server subject wins over the appointment's: a different subject is
                    // written to the appointment and saved.
                    if (!cdResult.Dto.subject.Equals(appointment.Subject))
                    {
                        appointment.Subject = cdResult.Dto.subject;
                        AppointmentUserPropertyManager.SaveAppointment(appointment);
                    }
                }
                else//cdResult.Dto == null || cdResult.Successful == false
                {
                    // An unsuccessful or empty answer without an exception is taken to mean the
                    // conference was deleted on the server.
                    if (cdResult.Exception == null)
                    {
                        log.debug("This conference was already deleted on server. Deleting it from appointment");
                        AppointmentUserPropertyManager.deleteConferenceFromAppointment(appointment);
                        retVal = CONFERENCE_NOT_FOUND_AT_SERVER;
                    }
                    else
                    {
                        log.debug("Not possible to retrieve conference: " + cdResult.ProblemText);
                        retVal = CONFERENCE_OTHER_ERROR;
                    }
                }
            }
            else//OSC conference id not found on this appointment
            {
                log.warning("CheckForExternalConferenceDataChanges() - Conference not Found on this Appointment.");
            }
            log.debug("CheckForExternalConferenceDataChanges() - end");
            return retVal;
        }

        //Write code of function responsible to check if an atendee was added to the conference
        private bool checkIfAttendeeWasAdded(ref AppointmentItem appointment, ConferenceUserDTO[] users)
        {
            log.debug("checkIfAtendeeWasAdded() begin");
            // Counts recipients that are not conference users, matched by SMTP address with quotes
            // and spaces trimmed and letter case ignored. Names them by display name, or by SMTP
            // address when the name is empty, separated by commas. Recipients removed in the
            // scheduling assistant, declined ones and the organizer by name are skipped. When any
            // are found, it saves the appointment, shows one message and returns true; adding them
            // is left to the caller.
            string addedAttendees = "";
            int added = 0;

            AddressEntry oAddressEntry = appointment.GetOrganizer();

            foreach (Recipient attendee in appointment.Recipients)
            {
                // Unsendable entries other than the organizer are the ones taken out in the
                // scheduling assistant.
                if (!attendee.Sendable && attendee.AddressEntry.ID != oAddressEntry.ID)
                {
                    log.debug("atendee " + attendee.Name + " was removed from the appointment using the schedule assistant");
                    continue;
                }

                if (attendee.MeetingResponseStatus == OlResponseStatus.olResponseDeclined) continue;

                string name = attendee.Name;
                string smtp = AddinUtil.GetSmtpOfRecipient(attendee);

                bool found = false;

                if (name == null || !name.Equals(appointment.Organizer, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        string smtptmp = smtp;


                        if (smtptmp != null)
                        {
                            // Quotes and spaces around the address are trimmed before comparing; a
                            // null SMTP address is never compared and so counts as added.
                            smtptmp = smtptmp.Trim(new char[] { '\'', '"', ' ' });

                            foreach (ConferenceUserDTO user in users)
                            {
                                if (smtptmp.Equals(user.invitationAddress, StringComparison.OrdinalIgnoreCase))
                                {
                                    found = true;
                                    break;
                                }
                            }
                        }


                        if (found == false)
                        {
                            log.debug("Atendee <{0}> was added to this meeting, should add it to UC conference.", smtp);

                            if (!String.IsNullOrEmpty(name))
                            {
                                if (added == 0)
                                    addedAttendees = addedAttendees + name;
                                else
                                    addedAttendees = addedAttendees + "," + name;
                            }
                            else
                            {
                                if (added == 0)
                                    addedAttendees = addedAttendees + smtp;
                                else
                                    addedAttendees = addedAttendees + "," + smtp;
                            }
                            added++;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.warning("Exception: " + ex.Message);
                    }
                }
            }


            if (added > 0)
            {
                string msg = "";
                if (added == 1)
                {
                    msg = String.Format(AddinResources.AttendeeAdded, addedAttendees);
                }
                else
                {
                    msg = String.Format(AddinResources.AttendeesAdded, addedAttendees);
                }

                AppointmentUserPropertyManager.SaveAppointment(appointment);
                MessageBox.Show(msg, AddinUtil.getAssemblyProduct(),
                                 MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            return false;
        }

        //Write code of function responsible to check if an atendee was removed from the conference
        private void checkIfAtendeeWasRemoved(ref AppointmentItem appointment, ConferenceUserDTO[] users)
        {
            log.debug("checkIfAtendeeWasRemoved() begin");
            // Collects the Outlook indexes of recipients who are no longer conference users,
            // matched by SMTP address and skipping the organizer by name, and lists their names or
            // addresses with commas for the message. When the current user is among them, an
            // IWasRemoved property is set and a different message is shown.
            List<int> attendeesToBeDeletedAtIndex = new List<int>();
            string removedAttendees = "";
            bool iWasRemoved = false;


            RDOSession session = RedemptionLoader.new_RDOSession();
            session.MAPIOBJECT = AddinUtil.OutlookInstance.Session.MAPIOBJECT;
            foreach (Recipient attendee in appointment.Recipients)
            {
                bool found = false;

                RDOAddressEntry addressEntity = session.GetAddressEntryFromID(attendee.EntryID);
                if (!addressEntity.Name.Equals(appointment.Organizer, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {

                        foreach (ConferenceUserDTO user in users)
                        {
                            if (addressEntity.SMTPAddress.Trim(new char[] { '\'', '"', ' ' }).Equals(user.invitationAddress, StringComparison.OrdinalIgnoreCase))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found == false)
                        {
                            log.debug("Atendee <{0}> was removed from conference, should remove it from appointment", addressEntity.SMTPAddress);

                            if (!String.IsNullOrEmpty(addressEntity.Name))
                            {
                                if (attendeesToBeDeletedAtIndex.Count == 0)
                                    removedAttendees = removedAttendees + addressEntity.Name;
                                else
                                    removedAttendees = removedAttendees + "," + addressEntity.Name;

                                if (addressEntity.EntryID.Equals(AddinUtil.OutlookInstance.Session.CurrentUser.EntryID, StringComparison.OrdinalIgnoreCase))
                                {
                                    iWasRemoved = true;
                                }
                            }
                            else
                            {
                                if (attendeesToBeDeletedAtIndex.Count == 0)
                                    removedAttendees = removedAttendees + addressEntity.SMTPAddress;
                                else
                                    removedAttendees = removedAttendees + "," + addressEntity.SMTPAddress;
                            }
                            attendeesToBeDeletedAtIndex.Add(attendee.Index);
                        }
                    }
                    catch (Exception ex)
                    {
                        log.warning("Exception: " + ex.Message);
                    }
                }
            }

            if (attendeesToBeDeletedAtIndex.Count > 0)
            {
                // Removing from the highest index down keeps the lower indexes valid. Removing 2
                // then 5 in ascending order would shift the second target to 4.
                attendeesToBeDeletedAtIndex.Sort();
                attendeesToBeDeletedAtIndex.Reverse();
                foreach (int index in attendeesToBeDeletedAtIndex)
                {
                    appointment.Recipients.Remove(index);
                }
                string msg;
                if (iWasRemoved == true)
                {
                    AppointmentUserPropertyManager.SetUserProperty(appointment
                                                               , "IWasRemoved"
                                                               , "YES"
                                                               , false);
                    msg = AddinResources.YouWasRemoved;

                }
                else if (attendeesToBeDeletedAtIndex.Count == 1)
                {
                    msg = String.Format(AddinResources.AttendeeRemoved, removedAttendees);
                }
                else
                {
                    msg = String.Format(AddinResources.AttendeesRemoved, removedAttendees);
                }

                AppointmentUserPropertyManager.SaveAppointment(appointment);
                MessageBox.Show(msg, AddinResources.ConferenceChanged, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        //Write code of function responsible to check if an atendee has declined
        private bool checkAtendeeResponseStatus(ref AppointmentItem appointment, ConferenceUserDTO[] users)
        {
            log.debug("checkIfAtendeeHasDeclined() begin");
            // Counts declined recipients who are still conference users, and accepted or tentative
            // recipients who are not users yet, and shows one message for each group that is not
            // empty. Returns true when either count is above zero, which makes the caller run a
            // full update. A failure for one recipient, such as a null SMTP address, is logged and
            // only that recipient is skipped.
            int declined = 0;
            string declinedAttendees = "";
            string acceptedAttendees = "";
            int accepted = 0;
            bool wasChanged = false;

            AddressEntry oAddressEntry = appointment.GetOrganizer();

            foreach (Recipient attendee in appointment.Recipients)
            {
                if (!attendee.Sendable && attendee.AddressEntry.ID != oAddressEntry.ID)
                {
                    log.debug("atendee " + attendee.Name + " was removed from the appointment using the schedule assistant");
                    continue;
                }

                try
                {
                    string name = attendee.Name;
                    string smtp = AddinUtil.GetSmtpOfRecipient(attendee);

                    // ATTENDEE HAS DECLINED
                    if (attendee.MeetingResponseStatus == OlResponseStatus.olResponseDeclined)
                    {
                        for (int i = 0; i < users.Length; i++)
                        {
                            if (smtp.Equals(users[i].invitationAddress, StringComparison.OrdinalIgnoreCase))
                            {
                                log.debug("Atendee <{0}> has declined and was a conference participant, should remove it from conference", smtp);
                                if (declined == 0)
                                    declinedAttendees = declinedAttendees + name;
                                else
                                    declinedAttendees = declinedAttendees + "," + name;

                                declined++;
                                break;
                            }
                        }
                    }
                    // ATTENDEE HAS ACCEPTED THE INVITATION
                    else if ((attendee.MeetingResponseStatus == OlResponseStatus.olResponseAccepted) ||
                             (attendee.MeetingResponseStatus == OlResponseStatus.olResponseTentative))
                    {
                        bool isMember = false;
                        for (int i = 0; i < users.Length; i++)
                        {
                            if (smtp.Equals(users[i].invitationAddress, StringComparison.OrdinalIgnoreCase))
                            {
                                isMember = true;
                                break;
                            }
                        }

                        if (isMember == false)
                        {
                            log.debug("Atendee <{0}> has accepted this conference and is not a conference participant, should add it to the conference", smtp);
                            if (accepted == 0)
                                acceptedAttendees = acceptedAttendees + name;
                            else
                                acceptedAttendees = acceptedAttendees + "," + name;
                            accepted++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.debug("Exception finding declined attendees: " + ex.Message);
                }
            }

            if (declined > 0)
            {
                wasChanged = true;
                string msg;
                if (declined > 1)
                {
                    msg = String.Format(AddinResources.AttendeesDeclined, declinedAttendees);
                }
                else
                {
                    msg = String.Format(AddinResources.AttendeeDeclined, declinedAttendees);
                }
                MessageBox.Show(msg, AddinUtil.getAssemblyProduct(),
                                 MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (accepted > 0)
            {
                wasChanged = true;
                string msg;
                if (accepted > 1)
                {
                    msg = String.Format(AddinResources.AttendeesAcepted, acceptedAttendees);
                }
                else
                {
                    msg = String.Format(AddinResources.AttendeeAcepted, acceptedAttendees);
                }

                MessageBox.Show(msg, AddinUtil.getAssemblyProduct(),
                                 MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return wasChanged;
        }

        /// <summary>
        /// Copies the dial-out flag from the first server user matching each new user, by
        /// invitation address ignoring case or by user ID exactly; unmatched users keep their own
        /// flag. An empty address or user ID on the new user never matches.
        /// </summary>
        private void CopyDialField(ConferenceUserDTO[] copyFrom, ConferenceUserDTO[] copyTo)
        {
            // copy isDialOut value of the corresponding user
            foreach (var dtoUser in copyTo)
            {
                foreach (var confUser in copyFrom)
                {
                    if ((!string.IsNullOrEmpty(dtoUser.invitationAddress) && dtoUser.invitationAddress.Equals(confUser.invitationAddress, StringComparison.OrdinalIgnoreCase))
                        || (!string.IsNullOrEmpty(dtoUser.userId) && dtoUser.userId.Equals(confUser.userId)))
                    {
                        dtoUser.voiceData.isDialout = confUser.voiceData.isDialout;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same copy, but from form participants matched by first e-mail or user ID, so after an
        /// edit the form decides dial-out.
        /// </summary>
        private void CopyDialField(List<ConferenceSettingsParticipant> copyFrom, ConferenceUserDTO[] copyTo)
        {
            // copy isDialOut value of the corresponding user
            foreach (var futureUser in copyTo)
            {
                foreach (var actualUser in copyFrom)
                {
                    if ((actualUser.getEMails().Count > 0 && !string.IsNullOrEmpty(futureUser.invitationAddress) && futureUser.invitationAddress.Equals(actualUser.getEMails()[0], StringComparison.OrdinalIgnoreCase))
                        || (!string.IsNullOrEmpty(futureUser.userId) && futureUser.userId.Equals(actualUser.getUserId())))
                    {
                        futureUser.voiceData.isDialout = actualUser.getIsDialOut();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills an empty call-out address on a new user from its matching server user; a new user
        /// who already has an address keeps it.
        /// </summary>
        private void CopyCallOutAddressField(ConferenceUserDTO[] copyFrom, ConferenceUserDTO[] copyTo)
        {
            // copy callout address of the corresponding user
            foreach (var dtoUser in copyTo)
            {
                foreach (var confUser in copyFrom)
                {
                    if ((!string.IsNullOrEmpty(dtoUser.invitationAddress) && dtoUser.invitationAddress.Equals(confUser.invitationAddress, StringComparison.OrdinalIgnoreCase))
                        || (!string.IsNullOrEmpty(dtoUser.userId) && dtoUser.userId.Equals(confUser.userId)))
                    {
                        if (!string.IsNullOrEmpty(dtoUser.voiceData.calloutAddress))
                        {
                            break;
                        }
                        dtoUser.voiceData.calloutAddress = confUser.voiceData.calloutAddress;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gives each new user the role of its matching server user, so hosts chosen earlier keep
        /// their role in an update without edit.
        /// </summary>
        private void CopyRoleField(ConferenceUserDTO[] copyFrom, ConferenceUserDTO[] copyTo)
        {
            // copy role of the corresponding user
            foreach (var dtoUser in copyTo)
            {
                foreach (var confUser in copyFrom)
                {
                    if ((!string.IsNullOrEmpty(dtoUser.invitationAddress) && dtoUser.invitationAddress.Equals(confUser.invitationAddress, StringComparison.OrdinalIgnoreCase))
                        || (!string.IsNullOrEmpty(dtoUser.userId) && dtoUser.userId.Equals(confUser.userId)))
                    {
                        dtoUser.role = confUser.role;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The first user with the given address decides: true for a host attendee, false for any
        /// other role. An address that is not found also gives false.
        /// </summary>
        private bool userIsModerator(string smtp_address, ConferenceUserDTO[] users)
        {
            foreach (ConferenceUserDTO user in users)
            {
                if (smtp_address.Equals(user.invitationAddress, StringComparison.OrdinalIgnoreCase))
                {
                    if (user.role == UserRole.ROLE_HOST_ATTENDEE)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            log.debug("userIsModerator(): user with address <" + smtp_address + "> not found on conference.");
            return false;
        }

        /// <summary>
        /// True when link has the scheme, host and port of a user's web link that the conference
        /// server gives for the conference.
        /// </summary>
        private bool isWebLinkOfConference(string link, ConferenceUserDTO[] users)
        {
            Uri linkUri;
            // A link that is not an absolute URI never matches. The comparison covers scheme, host
            // and port only, ignoring case, so links to different paths on the same server match.
            // Users without web data or without a parsable link are skipped.
            if (!Uri.TryCreate(link, UriKind.Absolute, out linkUri))
            {
                return false;
            }
            foreach (ConferenceUserDTO user in users)
            {
                Uri userLink;
                if (user.webData != null && Uri.TryCreate(user.webData.link, UriKind.Absolute, out userLink)
                    && Uri.Compare(userLink, linkUri, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the configured user created the conference or the given address
        /// belongs to a host attendee. Returns false when not logged in, without a conference ID,
        /// or when the server does not return the conference.
        /// </summary>
        public bool userIsModerator(string smtp_address, AppointmentItem item)
        {
            log.debug("start");

            // if off line, return a value
            if (PridaLor.Connector.ResolveConnector.Instance.IsLogged == false)
            {
                log.debug("Could not check if user is moderator, plugin not logged yet or lost connection to OSc");
                return false;
            }


            //conference ID found on meeting at UC server
            string confId = AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(item);

            if (!String.IsNullOrEmpty(confId))
            {
                log.debug("contacting uc server for details of conference " + confId);
                ConferenceDtoResultArgs cd = PridaLor.Connector.ResolveConnector.Instance.GetConferenceEx(confId);
                if (cd.Successful)
                {
                    log.debug("uc server responded");
                    ConferenceDataDTO dtoConference = cd.Dto;
                    if (dtoConference != null)
                    {
                        if (config.SymUserId.Equals(dtoConference.creator))
                        {
                            return true;
                        }

                        if (userIsModerator(smtp_address, dtoConference.users))
                        {
                            return true;

                        }

                    }
                    else
                    {
                        log.debug("userIsModerator(): conference not found.");
                    }
                }
                else
                {
                    if (cd.Exception != null)
                    {
                        log.debug("Problem retrieving conference: " + cd.Exception.Message);
                    }
                    else
                    {
                        log.debug("userIsModerator(), conference not found on server");
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when the given address, ignoring case, is among the server conference's
        /// users; false when not logged in or when the ID or conference is missing.
        /// </summary>
        public bool userIsConferenceParticipant(string smtp_address, AppointmentItem item)
        {
            // if off line, return a value
            if (PridaLor.Connector.ResolveConnector.Instance.IsLogged == false)
            {
                log.debug("user is not logged yet or we lost connection to UC server.");
                return false;
            }


            //conference ID found on meeting at UC server
            string confId = AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(item);

            if (!String.IsNullOrEmpty(confId))
            {
                ConferenceDtoResultArgs cd = PridaLor.Connector.ResolveConnector.Instance.GetConferenceEx(confId);
                if (cd.Successful)
                {
                    ConferenceDataDTO dtoConference = cd.Dto;
                    if (dtoConference != null)
                    {
                        foreach (ConferenceUserDTO user in dtoConference.users)
                        {
                            if (smtp_address.Equals(user.invitationAddress, StringComparison.OrdinalIgnoreCase))
                            {
                                log.debug("userIsConferenceParticipant(): user with address <" + smtp_address + "> IS a conference Participant!");
                                return true;
                            }
                        }
                        log.debug("userIsConferenceParticipant(): user with address <" + smtp_address + "> not found on conference.");
                    }
                    else
                    {
                        log.debug("userIsModerator(): conference not found.");
                    }
                }
                else
                {
                    log.debug("userIsModerator(), conference not found on server");
                }
            }
            return false;
        }

        /// <summary>
        /// True when the server conference exists and its voice state is anything but ended; false
        /// when not logged in or when the ID or conference is missing.
        /// </summary>
        public bool checkVoiceConferenceExistsAndNotTerminated(AppointmentItem item)
        {
            // check that server connection is established
            if (PridaLor.Connector.ResolveConnector.Instance.IsLogged == false)
            {
                log.debug("Could not check conference status, not logged yet or connection to OSC lost");
                return false;
            }
            string confId = AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(item);
            if (!string.IsNullOrEmpty(confId))
            {
                var cd = PridaLor.Connector.ResolveConnector.Instance.GetConferenceEx(confId);
                if (cd.Successful)
                {
                    var dtoConference = cd.Dto;
                    if (dtoConference != null)
                    {
                        log.debug("checkVoiceConferenceExistsAndNotTerminated(): Conference State: " + dtoConference.voiceData.state);
                        if (dtoConference.voiceData.state == VoiceState.VOICE_STATE_ENDED)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        log.debug("checkVoiceConferenceExistsAndNotTerminated(): conference not found on server.");
                    }
                }
                else
                {
                    log.debug("checkVoiceConferenceExistsAndNotTerminated(), conference not found on server");
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the server conference has a web part whose state is not ended.
        /// </summary>
        public bool checkWebConferenceExistsAndNotTerminated(AppointmentItem item)
        {
            // check that server connection is established
            if (PridaLor.Connector.ResolveConnector.Instance.IsLogged == false)
            {
                log.debug("Could not check Web conference status, not logged yet or connection to OSC lost");
                return false;
            }
            string confId = AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(item);
            if (!string.IsNullOrEmpty(confId))
            {
                var cd = PridaLor.Connector.ResolveConnector.Instance.GetConferenceEx(confId);
                if (cd.Successful)
                {
                    var dtoConference = cd.Dto;
                    if (dtoConference != null)
                    {
                        if (dtoConference.webData == null)
                        {
                            log.debug("checkWebConferenceExistsAndNotTerminated(): web conference not added.");
                            return false;
                        }
                        else
                        {
                            log.debug("checkWebConferenceExistsAndNotTerminated(): Conference State: " + dtoConference.webData.state);
                            if (dtoConference.webData.state == WebState.WEB_STATE_ENDED)
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        log.debug("checkWebConferenceExistsAndNotTerminated(): conference not found on server.");
                    }
                }
                else
                {
                    log.debug("checkWebConferenceExistsAndNotTerminated(), conference not found on server");
                }
            }
            return false;
        }

        /// <summary>
        /// Builds form data from the server conference: name recording, moderation and video come
        /// from the server. The web flag comes from the appointment's stored value on the
        /// app-sharing path and from the server's web part otherwise, and call-out from the
        /// appointment's CallOut UCC value. Returns null when the server has no such conference.
        /// </summary>
        public ConferenceFormData CreateConferenceFormDataToConference(string conferenceID, Microsoft.Office.Interop.Outlook.AppointmentItem appointment, List<int> languageIds)
        {
            var responseConf = ResolveConnector.Instance.GetConference(conferenceID);
            ConferenceFormData form = null;
            if (responseConf != null)
            {

                form = new ConferenceFormData(responseConf.voiceData.hasNameRecording,
                                                              responseConf.isModerated,
                                                              responseConf.videoData != null,
                                                              UseLyncForChat ? checkWebConferenceExists(appointment) : responseConf.webData != null,
                                                              config.DefaultLcid,
                                                              languageIds,
                                                              config.AvailableLanguages,
                                                              appointment.Subject,
                                                              responseConf.users, appointment.Recipients,
                                                              AppointmentUserPropertyManager.getUccDataValue(appointment, "CallOut") == true.ToString());
            }
            return form;
        }

        /// <summary>
        /// Builds the participant list for updating an existing conference from the appointment's
        /// recipients. Each recipient first gets default data from
        /// InspectorWrapper.CreateParticipant. If a conference user has the same first e-mail,
        /// ignoring case, the server's dial-out, numbers, role and name are used, keeping the
        /// organizer and manager flags from the defaults. Recipients failing with COMException are
        /// named together in one warning. Finally the organizer is added when missing, except for
        /// invitations, and each manager gets its user ID.
        /// </summary>
        public List<ConferenceSettingsParticipant> createConferenceUsersForExistingConference(AppointmentItem appointment, ConferenceDataDTO confData)
        {
            log.debug("start");

            bool problemGettingDistributionList = false;
            string problematicRecipients = null;

            bool bIsInvitation = false;

            List<ConferenceSettingsParticipant> att = new List<ConferenceSettingsParticipant>();
            log.debug("begining... there are " + appointment.Recipients.Count.ToString() + " recipients to process");

            Common.AppointmentOwnershipCode ownershipCode = Common.AddinUtil.GetAppointmentOwnershipCode(appointment);

            var organizer = appointment.GetOrganizer();

            bool isOrganizerAddedOnRecipients = false;
            foreach (Recipient recip in appointment.Recipients)
            {
                try
                {
                    // Unsendable recipients other than the organizer are skipped as removed ones.
                    if (!recip.Sendable && recip.AddressEntry.ID != organizer.ID)
                    {
                        log.debug("atendee " + recip.Name + " was removed from the appointment using the schedule assistant");
                        continue;
                    }

                    // do not add participants which have declined (but it is a bug of outlook for non-recurring meetings: participants cannot be removed)
                    if (recip.MeetingResponseStatus == OlResponseStatus.olResponseDeclined)
                    {
                        log.debug("Recipient {0} is on status Declined, so will not be sent on update conference", recip.Name);
                        continue;
                    }

                    ConferenceSettingsParticipant participantDefaultData = InspectorWrapper.CreateParticipant(recip, appointment, getDialOutModeratorRequired(), ownershipCode, bIsInvitation);

                    bool confParticFound = false;
                    if (participantDefaultData.getEMails().Count > 0)
                    {
                        log.debug("Trying to find conf participant for recipient: " + participantDefaultData.getName()
                        + "(" + participantDefaultData.getEMails()[0] + ")");
                        foreach (ConferenceUserDTO confparticipant in confData.users)
                        {
                            if (participantDefaultData.getEMails()[0].Equals(confparticipant.invitationAddress, StringComparison.OrdinalIgnoreCase))
                            {
                                //
                                // add to the list
                                //

                                ConferenceSettingsParticipant newParticipant;
                                newParticipant = createParticipantFromConferenceUser(confparticipant, participantDefaultData);
                                newParticipant.setIsOrganizer(participantDefaultData.getIsOrganizer());
                                newParticipant.setIsManager(participantDefaultData.getIsManager());
                                if (newParticipant.getIsOrganizer())
                                {
                                    isOrganizerAddedOnRecipients = true;
                                }

                                // When the participant got no phone numbers from the merge but the
                                // server has a call-out address, that address becomes the selected
                                // number.
                                if (newParticipant.getTelNumbers().Count == 0
                                    && !string.IsNullOrEmpty(confparticipant.voiceData.calloutAddress))
                                {
                                    List<PhoneNumber> phoneNumbers = new List<PhoneNumber>();
                                    PhoneNumber phoneNumber = new PhoneNumber(PhoneNumber.PhoneType.business, confparticipant.voiceData.calloutAddress);
                                    newParticipant.setTelNumber(phoneNumbers);
                                    newParticipant.setSelectedNumber(confparticipant.voiceData.calloutAddress);
                                }

                                // The duplicate check compares first e-mail addresses with letter
                                // case.
                                if (AlreadyAdded(newParticipant, att))
                                    break;

                                att.Add(newParticipant);

                                confParticFound = true;
                                log.debug("Found participant: " + newParticipant.getName() + " - "
                                    + newParticipant.getEMails()[0] + " - "
                                    + (newParticipant.getIsModerator() ? "MODERATOR - " : "PARTICIPANT - ")
                                    + (newParticipant.getIsDialOut() ? "DIAL OUT" : "DIAL IN"));
                                break;
                            }
                        }
                    }
                    else
                    {
                        log.debug("participant " + participantDefaultData.getName() + " has no email address");
                    }
                    if (!confParticFound)
                    {
                        log.debug("Participant NOT found on conferencing adding it: " + participantDefaultData.getName() + " - "
                            + (participantDefaultData.getEMails().Count > 0 ? participantDefaultData.getEMails()[0] : "email:empty") + " - "
                            + (participantDefaultData.getIsModerator() ? "MODERATOR - " : "PARTICIPANT - ")
                            + (participantDefaultData.getIsDialOut() ? "DIAL OUT" : "DIAL IN"));
                        try
                        {
                            att.Add(participantDefaultData);
                        }
                        catch (Exception e)
                        {
                            log.error("Problem with finding rdoAddressEntry:" + e.ToString());
                        }
                    }
                }
                catch (COMException exc)
                {
                    log.warning("### Probably Outlook Auto Complete List cache is corrupted for the contact: " + recip.Name);
                    log.debug("Exception when creating conference user: " + exc);
                    problemGettingDistributionList = true;
                    if (string.IsNullOrEmpty(problematicRecipients))
                        problematicRecipients = recip.Name;
                    else
                        problematicRecipients = problematicRecipients + "; " + recip.Name;
                    continue;
                }
                catch (Exception e)
                {
                    log.error("Exception on createConferenceUsersForExistingConference(): " + e);
                    continue;
                }
            }

            if (problemGettingDistributionList)
            {
                MessageBox.Show(string.Format(AddinResources.AutoCompleteListCacheProblem_Message, problematicRecipients),
                        AddinResources.AutoCompleteListCacheProblem_Caption,
                            MessageBoxButtons.OK,
                         MessageBoxIcon.Warning);
            }

            // consider also organizer as a participant (with its own e-mail address)
            // organizer appears on recipients, so no need to add it artificially
            if (!isOrganizerAddedOnRecipients && ownershipCode != Common.AppointmentOwnershipCode.ForInvitation)
            {
                addOganizer(att, appointment, confData.users);
            }

            try
            {
                foreach (ConferenceSettingsParticipant attendee in att)
                {
                    // A manager's user ID comes from the conference user with the same address,
                    // ignoring case; an exception anywhere stops this pass but keeps the list.
                    if (attendee.getIsManager())
                    {
                        foreach (ConferenceUserDTO user in confData.users)
                        {
                            if (user.invitationAddress.Equals(attendee.getEMails()[0], StringComparison.OrdinalIgnoreCase))
                            {
                                attendee.setUserId(user.userId);
                                log.debug("UserId from manager was set: " + user.userId);
                                break;
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                log.debug("Exception when finding userId on createConferenceUsersForExistingConference.");
                log.debug(e.Message);
            }


            log.debug("End creating conference users for existing conference....");

            return att;
        }

        /// <summary>
        /// Compares first e-mail addresses with ==, so letter case matters; every participant in
        /// the list must have at least one address.
        /// </summary>
        private bool AlreadyAdded(ConferenceSettingsParticipant p, List<ConferenceSettingsParticipant> list)
        {
            foreach (ConferenceSettingsParticipant attendee in list)
            {
                if (attendee.getEMails()[0] == p.getEMails()[0])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same as the three-argument form with no conference users, so dial-out comes from the
        /// configuration.
        /// </summary>
        public string addOganizer(List<ConferenceSettingsParticipant> attendees, AppointmentItem appointment)
        {
            return addOganizer(attendees, appointment, null);
        }

        /// <summary>
        /// Forms a person corresponding the organizer and adds to the attendees list
        /// </summary>
        /// <param name="attendees">list of attendees to add</param>
        /// <param name="appointment">appointment with all the meeting data</param>
        /// <param name="confUsers">existing conference users used to determine dial field value. If null, configuration option will be used</param>
        /// <returns>e-mail address of the added organizer, or null</returns>

        public string addOganizer(List<ConferenceSettingsParticipant> attendees, AppointmentItem appointment, ConferenceUserDTO[] confUsers)
        {
            // Builds the organizer participant. When the owner's address differs from the current
            // user's, the owner is used as a manager with the owner's name. Otherwise the current
            // user is used, with the ons device, the business number or the mobile number as
            // phone, in that order.
            log.debug("Adding organizer in participant list, since it was not automatically included by Outlook");

            ConferenceSettingsParticipant event_organizer = new ConferenceSettingsParticipant();

            List<string> lstEmails = new List<string>();
            List<PhoneNumber> lstTelNumbers = new List<PhoneNumber>();

            string OwnerPhone = null;
            string OwnerDisplayName = null;
            string smtpAddressFromOwner = getEmailFromOwner(appointment, ref OwnerPhone, ref OwnerDisplayName);
            log.debug("Email from Owner: " + smtpAddressFromOwner);

            RDOSession session = RedemptionLoader.new_RDOSession();
            session.MAPIOBJECT = appointment.Application.Session.MAPIOBJECT;
            log.debug("Redemption loaded....");

            RDOAddressEntry rdocurrentUser = session.CurrentUser;
            string currentUserSMTPAddress = rdocurrentUser.SMTPAddress;
            string currentUserDisplayName = rdocurrentUser.Name;

            // The comparison with the current user's address is exact, so a difference in letter
            // case alone also takes the owner branch.
            if (!String.IsNullOrEmpty(smtpAddressFromOwner) && currentUserSMTPAddress != smtpAddressFromOwner)
            {
                //adding the owner
                log.debug("User is sending appointment on behalf...");
                lstEmails.Add(smtpAddressFromOwner);
                event_organizer.setIsManager(true);
                if (!String.IsNullOrEmpty(OwnerPhone))
                {
                    PhoneNumber tmpPhoneNumber = new PhoneNumber(PhoneNumber.PhoneType.business, OwnerPhone);
                    lstTelNumbers.Add(tmpPhoneNumber);
                }
                event_organizer.setName(OwnerDisplayName);
                event_organizer.setEMails(lstEmails);
                event_organizer.setTelNumber(lstTelNumbers);
            }
            else
            {
                RDOAddressEntry rdoai_organizer = rdocurrentUser;
                log.debug("ons: " + onsDevice);
                if (!String.IsNullOrEmpty(onsDevice))
                {
                    lstTelNumbers.Add(new PhoneNumber(PhoneNumber.PhoneType.business, onsDevice));
                }
                else if (!String.IsNullOrEmpty(rdoai_organizer.BusinessTelephoneNumber))
                {
                    log.debug("onsDevice not found for organizer, usign BusinessTelephoneNumber");
                    lstTelNumbers.Add(new PhoneNumber(PhoneNumber.PhoneType.business, rdoai_organizer.BusinessTelephoneNumber));
                }
                else if (!String.IsNullOrEmpty(rdoai_organizer.MobileTelephoneNumber))
                {
                    log.debug("Neither onsDevice and BusinnessTelephoneNumber not found for organizer, usign MobileTelephoneNumber");
                    lstTelNumbers.Add(new PhoneNumber(PhoneNumber.PhoneType.mobile, rdoai_organizer.MobileTelephoneNumber));
                }
                else
                {
                    log.debug("No telephone number found for this user!");
                }

                if (!String.IsNullOrEmpty(currentUserSMTPAddress))
                {
                    lstEmails.Add(currentUserSMTPAddress);
                }
                else
                {
                    log.debug("SMTP address not found for the organizer");
                }
                event_organizer.setEMails(lstEmails);
                event_organizer.setTelNumber(lstTelNumbers);

                if (!String.IsNullOrEmpty(currentUserDisplayName))
                {
                    event_organizer.setName(currentUserDisplayName);
                }
            }


            bool dialOutFound = false;
            // With conference users, dial-out and the selected number come from the user with
            // exactly the same first e-mail. Without them, a moderated configuration that requires
            // a dial-out moderator forces dial-out; otherwise the configured CallOut applies.
            if (confUsers != null)
            {
                foreach (ConferenceUserDTO confUser in confUsers)
                {
                    if (event_organizer.getEMails().Count > 0 && confUser.invitationAddress == event_organizer.getEMails()[0])
                    {
                        dialOutFound = true;
                        event_organizer.setSelectedNumber(confUser.voiceData.calloutAddress);
                        event_organizer.setIsDialOut(confUser.voiceData.isDialout);
                        break;
                    }
                }
            }
            else
            {
                if (config.ModeratedConference && getDialOutModeratorRequired())
                {
                    event_organizer.setIsDialOut(true);
                }
                else
                {
                    event_organizer.setIsDialOut(config.CallOut);
                }
            }
            // When no conference user supplied the number, the first phone found becomes the
            // selected number.
            if (!dialOutFound && lstTelNumbers.Count > 0)
            {
                event_organizer.setSelectedNumber(lstTelNumbers[0].getNumber());
            }
            // The organizer is always marked as organizer and as moderator.
            event_organizer.setIsOrganizer(true);
            event_organizer.setIsModerator(true);

            bool attendee_exists = false;
            // Added only when no attendee has the same first e-mail, ignoring case. The return
            // value is its address, or null when it was not added or has none.
            foreach (ConferenceSettingsParticipant attendee in attendees)
            {
                if (attendee.getEMails().Count > 0
                    && event_organizer.getEMails().Count > 0
                    && attendee.getEMails()[0].Equals(event_organizer.getEMails()[0], StringComparison.OrdinalIgnoreCase))
                {
                    attendee_exists = true;
                    break;
                }
            }

            if (attendee_exists == false)
            {
                attendees.Add(event_organizer);
                log.debug("Adding also the Organizer: " + event_organizer.getName() + " - "
                               + (event_organizer.getEMails().Count > 0 ? event_organizer.getEMails()[0] : "email:empty") + " - "
                               + (event_organizer.getIsModerator() ? "MODERATOR - " : "PARTICIPANT - ")
                               + (event_organizer.getIsDialOut() ? "DIAL OUT" : "DIAL IN"));
                if (event_organizer.getEMails().Count > 0)
                    return event_organizer.getEMails()[0];
            }
            return null;
        }

        /// <summary>
        /// Requests OSC server for conference DTO
        /// </summary>
        /// <param name="conferenceID"></param>
        /// <returns></returns>
        public ConferenceDtoResultArgs publicGetConference(string conferenceID)
        {
            return ResolveConnector.Instance.GetConferenceEx(conferenceID);
        }

        /// <summary>
        /// Returns setting if moderator must be Dial Out or not.
        /// </summary>
        public bool getDialOutModeratorRequired()
        {
            return modConfRequiresDialOutModerator;
        }

        /// <summary>
        /// Turns a server conference user into a form participant and merges in the phone numbers
        /// from the recipient's default data. A default number that is a suffix of the server
        /// call-out address is replaced by the full address and selected: default 2345 with
        /// call-out +12345 gives +12345. All default numbers are kept; when there are none, the
        /// call-out address becomes the only business number.
        /// </summary>
        private ConferenceSettingsParticipant createParticipantFromConferenceUser(ConferenceUserDTO confUser,
            ConferenceSettingsParticipant partDefaultData)
        {
            ConferenceSettingsParticipant retParticipant;
            retParticipant = new ConferenceSettingsParticipant();
            List<string> lstEmails = new List<string>();
            List<PhoneNumber> lstTelNumbers = new List<PhoneNumber>();
            lstEmails.Add(confUser.invitationAddress);
            retParticipant.setEMails(lstEmails);


            // Without a call-out address the participant is dial-in; without voice data the
            // dial-out flag keeps its default.
            if (confUser.voiceData != null)
            {
                if (confUser.voiceData.calloutAddress != null)
                {
                    retParticipant.setIsDialOut(confUser.voiceData.isDialout);
                    foreach (var tmpPhone in partDefaultData.getTelNumbers())
                    {
                        if (confUser.voiceData.calloutAddress.EndsWith(tmpPhone.getNumber()))
                        {
                            retParticipant.setSelectedNumber(confUser.voiceData.calloutAddress);
                            tmpPhone.setNumber(confUser.voiceData.calloutAddress);
                        }
                        lstTelNumbers.Add(tmpPhone);
                    }
                    if (lstTelNumbers.Count == 0)
                    {
                        PhoneNumber tmpPhoneNumber = new PhoneNumber(PhoneNumber.PhoneType.business, confUser.voiceData.calloutAddress);
                        lstTelNumbers.Add(tmpPhoneNumber);

                    }
                    if (string.IsNullOrEmpty(retParticipant.getSelectedNumber()))
                    {
                        retParticipant.setSelectedNumber(confUser.voiceData.calloutAddress);
                    }
                    retParticipant.setTelNumber(lstTelNumbers);
                }
                else
                {
                    retParticipant.setIsDialOut(false);
                }
            }


            // Only host attendees become moderators; display name and user ID are taken from the
            // server as they are.
            retParticipant.setIsModerator(confUser.role == UserRole.ROLE_HOST_ATTENDEE);
            retParticipant.setName(confUser.displayName);
            retParticipant.setUserId(confUser.userId);

            return retParticipant;
        }

        /// <summary>
        /// Runs a full update from the appointment: adds newcomers live if the meeting has started,
        /// cleans up the recipients, reads the invitation languages, rebuilds participants from the
        /// server conference, and sends the update with afterEditConference true. Throws
        /// ConferenceNotFoundException when the appointment holds no conference ID.
        /// </summary>
        public void PrepareDataAndUpdateConference(AppointmentItem outlookItem)
        {
            log.debug("PrepareDataAndUpdateConference() - begin");
            // Newcomers are added live only once the start time is reached and the server reports
            // the voice part as running, before the stored update is sent.
            if (DateTime.Now >= outlookItem.Start && checkConferenceStarted(outlookItem))
            {
                log.debug("Meeting is running. Lets see if there are user to add");
                checkForAdditionalParticipants(outlookItem);
            }
            log.debug("Meeting Request has changed, update it");
            // Order matters: names are resolved before distribution lists are expanded, and
            // duplicates are removed last, after the expansion may have added members who were
            // already present.
            outlookItem.Recipients.ResolveAll();
            expandDistList(outlookItem);
            removeDuplicatedAttendee(outlookItem);

            List<int> languageIds = new List<int>();
            // InvitationTextLcid holds a comma-separated list. Empty parts are skipped, so 7,9,
            // gives 7 and 9, while a part that is not a number makes int.Parse throw
            // FormatException.
            string[] lang_ids = AppointmentUserPropertyManager.getUccDataValue(outlookItem, "InvitationTextLcid").Split(new char[] { ',' });

            foreach (string id in lang_ids)
            {
                if (!String.IsNullOrEmpty(id))
                {
                    languageIds.Add(int.Parse(id));
                }
            }

            // check if a conference is attachet to the appointment - if so, return this ID
            string confID = AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(outlookItem);

            if (confID == null)
            {
                log.error("Conf Id Not Found!");
                throw new ConferenceNotFoundException("There is no conferenceId saved on this appointment");
            }

            ConferenceDtoResultArgs confData = publicGetConference(confID);

            if (confData != null)
            {
                log.error("Conference found on server!");
            }

            //
            // update dto attendees according to the present recipients
            //
            List<ConferenceSettingsParticipant> cfParticipants;
            cfParticipants = createConferenceUsersForExistingConference(outlookItem, confData.Dto);

            //
            // update conference data according to meeting
            //
            ConferenceFormData formData;
            // The form keeps the server's name recording, moderation and video, takes web as
            // CreateConferenceFormDataToConference does, and uses the appointment subject and the
            // rebuilt participants.
            formData = new ConferenceFormData(confData.Dto.voiceData.hasNameRecording,
                                                  confData.Dto.isModerated,
                                                  confData.Dto.videoData != null,
                                                  UseLyncForChat ? checkWebConferenceExists(outlookItem) : confData.Dto.webData != null,
                                                  config.DefaultLcid,
                                                  languageIds,
                                                  config.AvailableLanguages,
                                                  outlookItem.Subject,
                                                          cfParticipants,
                                                  AppointmentUserPropertyManager.getUccDataValue(outlookItem, "CallOut") == true.ToString());

            updateConference(outlookItem, formData, true);
            log.debug("PrepareDataAndUpdateConference() - end");

        }

        /// <summary>
        /// Replaces each distribution-list recipient by its members' addresses. Members are
        /// appended at the end, the list entry is removed, and i steps back so the recipient that
        /// moved into its place is not skipped. Appended members are visited later because Count is
        /// read again on every pass, so nested lists are expanded too. Recipients failing with
        /// COMException are named together in one warning.
        /// </summary>
        public static void expandDistList(AppointmentItem appointment)
        {

            log.debug("expandDistList - start");
            //NOTE: the order of the code is very important!

            bool problemGettingDistributionList = false;
            string problematicRecipients = null;

            try  //sometimes we have problem while getting the index 
            {
                // NOTE: most of the items of the AppointmentItem object needs to be Released
                // otherwise it will increase continuously the outlook Memory usage
                for (int i = 1; i <= appointment.Recipients.Count; i++)
                {   // NOTE: most of the items of the Recipient object needs to be Released   
                    // otherwise it will increase continuously the outlook Memory usage
                    Recipient recip = appointment.Recipients[i];
                    try
                    {

                        log.debug("Processing attendee: " + recip.Name);
                        log.debug("  - Attendee Display Type: " + recip.AddressEntry.DisplayType.ToString());

                        if ((recip.AddressEntry.DisplayType == OlDisplayType.olDistList) ||
                            (recip.AddressEntry.DisplayType == OlDisplayType.olPrivateDistList))
                        {
                            int countMembers = recip.AddressEntry.Members.Count;
                            log.debug("Members from this distribution list: " + countMembers);
                            for (int j = 1; j <= countMembers; j++)
                            {
                                var x = recip.AddressEntry.Members[j];
                                appointment.Recipients.Add(x.Address);
                            }

                            // We think this is necessary to avoid duplicating the attendees!!!
                            appointment.Recipients.ResolveAll();

                            appointment.Recipients.Remove(i);
                            i--;
                        }
                    }
                    catch (COMException exc)
                    {
                        log.warning("###* Probably Outlook Auto Complete List cache is corrupted for the contact: " + recip.Name);
                        log.debug("Exception when expanding Distribution List: " + exc);
                        problemGettingDistributionList = true;
                        if (string.IsNullOrEmpty(problematicRecipients))
                            problematicRecipients = recip.Name;
                        else
                            problematicRecipients = problematicRecipients + "; " + recip.Name;
                    }
                    catch (Exception e)
                    {
                        log.error("Problem processing attendee inside expandDistList {0}", e);
                    }

                }
                if (problemGettingDistributionList)
                {
                    MessageBox.Show(
                        string.Format(AddinResources.AutoCompleteListCacheProblem_Message, problematicRecipients),
                        AddinResources.AutoCompleteListCacheProblem_Caption,
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Warning);
                }
            }
            catch (Exception e)
            {
                log.error("Exception during expandDistList {0}", e);
            }
        }

        /// <summary>
        /// Removes recipients whose lowercased display name has been seen before: for A, B and a,
        /// the third is removed. Only names are compared, so two people with the same display name
        /// end up as one entry. After a removal both j and the bound i step back, so the next
        /// recipient, now at index j, is still checked.
        /// </summary>
        public static void removeDuplicatedAttendee(AppointmentItem appointment)
        {
            log.debug("removeDuplicatedAttendee - start");
            //NOTE: the order of the code is very important!

            //sometimes we have problem while getting the index 
            try
            {
                Hashtable recipList = new Hashtable();  //Key = recipient.Name; Value = recipient

                // NOTE: most of the items of the AppointmentItem object needs to be Released        
                // otherwise it will increase continuously the outlook Memory usage
                for (int i = appointment.Recipients.Count, j = 1; j <= i; j++)
                {

                    // NOTE: most of the items of the Recipient object needs to be Released       
                    // otherwise it will increase continuously the outlook Memory usage
                    Recipient recip = appointment.Recipients[j];

                    log.debug("processing attendee: " + recip.Name);

                    if (recipList.ContainsKey(recip.Name.ToLower()))
                    {
                        log.debug("attendee already exists, removing from list");
                        appointment.Recipients.Remove(j);
                        i--;
                        j--;
                    }
                    else
                    {
                        log.debug("first found. adding to hastable");
                        recipList.Add(recip.Name.ToLower(), recip);
                    }
                }
            }
            catch (Exception e)
            {
                log.error("Exception during removeDuplicatedAttendee {0}", e);
            }
        }

        /// <summary>
        /// Returns the subject text in the culture of the given LCID followed by the current user's
        /// name; an LCID unknown to .NET makes the CultureInfo constructor throw.
        /// </summary>
        public static string createSubjectForConference(int iLcid)
        {
            CultureInfo tmpCulture = new CultureInfo(iLcid);
            string ret = "";
            ret = AddinResources.ResourceManager.GetString("ConferenceSubjectTxt1", tmpCulture) + " " + AppointmentUserPropertyManager.CurrentUserName;

            return ret;
        }

        /// <summary>
        /// Verifies the email from appointment updatedItem. If Outlook were used, the
        /// property is null. If was used Redemption, return the Smtp Address
        /// </summary>
        /// <param name="item">_AppointmentItem to verify the email</param>
        /// <param name="number">String with OSDevice</param>
        /// <param name="name">String with Display Name</param>
        /// <returns>Smtp Address of the Owner.</returns>
        public static string getEmailFromOwner(_AppointmentItem item, ref string number, ref string name)
        {
            try
            {
                // The sending account's SMTP address is used when it is not blank; otherwise
                // Redemption reads the item's sender. Returns an empty string when the sender has
                // no address either, and null when any step throws. number and name are never
                // assigned.
                if (item.SendUsingAccount != null
                    && !string.IsNullOrEmpty(item.SendUsingAccount.SmtpAddress)
                    && !string.IsNullOrWhiteSpace(item.SendUsingAccount.SmtpAddress))
                {
                    log.debug("Found valid owner smtp address");
                    return item.SendUsingAccount.SmtpAddress;
                }

                if (item.SendUsingAccount == null)
                {
                    log.debug("SendUsingAccount is null");
                }
                else
                {
                    if (String.IsNullOrEmpty(item.SendUsingAccount.SmtpAddress))
                    {
                        log.warning("Owner smtp address is empty, try redemption");
                    }
                    if (String.IsNullOrWhiteSpace(item.SendUsingAccount.SmtpAddress))
                    {
                        log.warning("Owner smtp address is white space, try redemption");
                    }
                }

                RDOSession session = RedemptionLoader.new_RDOSession();
                session.MAPIOBJECT = item.Session.MAPIOBJECT;
                // The dynamic result is cast to RDOAppointmentItem; for an item of another kind
                // the cast throws and the method ends in the null return.
                dynamic dynamicObject = session.GetRDOObjectFromOutlookObject((object)item, true);
                RDOAppointmentItem rdoItem = (RDOAppointmentItem)dynamicObject;

                if (!string.IsNullOrEmpty(rdoItem.Sender.SMTPAddress))
                {
                    return rdoItem.Sender.SMTPAddress;
                }

                log.warning("Could not retrieve SMTP address from owner");
                return string.Empty;
            }
            catch (Exception e)
            {
                log.debug("Problem getting data from owner: " + e);
            }

            return null;
        }

        #endregion Conference
    }
}
