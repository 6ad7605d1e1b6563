/*
 * Sets up one ad hoc web-collaboration conference for the logged-in user through the wrapper's
 * CCM, then exposes its ids and links. Create runs the whole sequence: create the conference, poll
 * until the user's web link appears, check the links, start the conference, then fetch the master
 * link. It stops at the first failing step and records that step in errorState, which FaultString
 * turns into text. The id and link properties read the stored createConfResult and
 * getWCLinkResults and return null until a usable result is present. CleanUp terminates and
 * deletes the conference once Create has stored a valid creation result.
 */
using Siemens.Diagnostics;
using Siemens.Symphonia.Services.AppShareService;
using Siemens.Symphonia.Services.ConferencingWebService;
using Siemens.Symphonia.Services.ConferencingService;

namespace Siemens.OptiClient.SharedServices.AppShareService
{
    /// <summary>
    /// Each Create call overwrites createConfResult and getWCLinkResults, so one instance tracks at
    /// most one conference at a time.
    /// </summary>
    class AppShareSession
    {
        private SymphoniaWrapper symph;
        /// <summary>
        /// Starts as the creation reply, but the polling in Create replaces it with each freshly
        /// fetched conference, so afterwards it holds the latest GetConferenceEx result.
        /// </summary>
        private ConferenceDtoResultArgs createConfResult;
        /// <summary>
        /// Set only in Create, after the conference was started; MasterLink is the only reader.
        /// </summary>
        private GetWebConferenceLinkResultArgs getWCLinkResults;

        /// <summary>
        /// Stays NotSet until Create runs; Create then leaves it either Clean or the state of the
        /// first step that failed.
        /// </summary>
        private Symphonia.Services.AppShareService.ErrorState errorState = ErrorState.NotSet;

        public AppShareSession(SymphoniaWrapper symph)
        {
            this.symph = symph;
        }

        public ErrorState State
        {
            get
            {
                return errorState;
            }
        }
        /// <summary>
        /// Null until checkCreateConfResults accepts the stored result, e.g. before Create or after
        /// creation failed.
        /// </summary>
        public string ConferenceId
        {
            get
            {
                if (!checkCreateConfResults())
                {
                    return null;
                }
                return createConfResult.Dto.conferenceId;
            }
        }
        /// <summary>
        /// Null when the link was never fetched, the reply was unsuccessful or it carried no link
        /// object.
        /// </summary>
        public string MasterLink
        {
            get
            {
                if ((getWCLinkResults == null) ||
                    (!getWCLinkResults.Successful) ||
                    (getWCLinkResults.WebConferenceLink == null))
                {
                    return null;
                }
                return getWCLinkResults.WebConferenceLink.link;
            }
        }
        /// <summary>
        /// Reads user 0, the only user Create adds; checkCreateConfResults guarantees at least one
        /// user, and an empty link is reported as null rather than an empty string.
        /// </summary>
        public string ParticipantLink
        {
            get
            {
                if (!checkCreateConfResults())
                {
                    return null;
                }
                if ((createConfResult.Dto.users[0].webData == null) ||
                    string.IsNullOrEmpty(createConfResult.Dto.users[0].webData.link))
                {
                    return null;
                }
                return createConfResult.Dto.users[0].webData.link;
            }
        }
        /// <summary>
        /// Same pattern as ParticipantLink, but returns the user's webLink field instead of link.
        /// </summary>
        public string WebLink
        {
            get
            {
                if (!checkCreateConfResults())
                {
                    return null;
                }
                if ((createConfResult.Dto.users[0].webData == null) ||
                    string.IsNullOrEmpty(createConfResult.Dto.users[0].webData.webLink))
                {
                    return null;
                }
                return createConfResult.Dto.users[0].webData.webLink;
            }
        }
        /// <summary>
        /// Taken from the conference-level webData, not from the per-user webData used by the link
        /// properties.
        /// </summary>
        public string WebConferenceId
        {
            get
            {
                if (!checkCreateConfResults())
                {
                    return null;
                }
                if (createConfResult.Dto.webData == null)
                {
                    return null;
                }
                return createConfResult.Dto.webData.conferenceId;
            }
        }

        public string WebConferencePassword
        {
            get
            {
                if (!checkCreateConfResults())
                {
                    return null;
                }
                if (createConfResult.Dto.webData == null)
                {
                    return null;
                }
                return createConfResult.Dto.webData.password;
            }
        }
        /// <summary>
        /// Clean and any state without a case give an empty string, so an empty FaultString means
        /// no fault was recorded.
        /// </summary>
        public string FaultString
        {
            get
            {
                switch (errorState)
                {
                    case Symphonia.Services.AppShareService.ErrorState.NotSet:
                        return "the user did not even attempt to create the appshare session";
                    case Symphonia.Services.AppShareService.ErrorState.ConferenceCreationFailed:
                        return "cannot create conference";
                    case Symphonia.Services.AppShareService.ErrorState.ConferenceStartFailed:
                        return "cannot start the created conference";
                    case Symphonia.Services.AppShareService.ErrorState.WebCollaborationNotAddedToConference:
                        return "cannot add a web collaboration to the created conference";
                    case Symphonia.Services.AppShareService.ErrorState.NoMaster:
                        return "cannot retrieve the appshare session master application link";
                    case Symphonia.Services.AppShareService.ErrorState.NoParticipant:
                        return "cannot retrieve the appshare session participant link";
                    case Symphonia.Services.AppShareService.ErrorState.NoWeb:
                        return "cannot retrieve the appshare session web link";
                    case Symphonia.Services.AppShareService.ErrorState.SymphoniaException:
                        return "an exception was thrown";
                    case Symphonia.Services.AppShareService.ErrorState.NoWebConnector:
                        return "the uc server has not web connector configured";
                    case Symphonia.Services.AppShareService.ErrorState.ConnectionError:
                        return "connection or authentication error";
                    case Symphonia.Services.AppShareService.ErrorState.Clean:
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// Does nothing without a valid creation result; otherwise asks the server to terminate the
        /// conference and then to delete it, both by its id.
        /// </summary>
        public void CleanUp()
        {
            if (!checkCreateConfResults())
            {
                return;
            }
            symph.CCM.TerminateConferenceAsyncEx(createConfResult.Dto.conferenceId);
            symph.CCM.DeleteConferenceAsync(createConfResult.Dto.conferenceId);
        }
        /// <summary>
        /// Any exception from any step is caught and recorded as SymphoniaException, so callers see
        /// only the returned state and never an exception.
        /// </summary>
        public ErrorState Create()
        {
            try
            {
                // One ad hoc, moderated conference created by the current user with email
                // notification turned off; the single user's numeric role and type are passed as
                // they stand.
                ConferenceDataDTO confData = new ConferenceDataDTO();
                confData.count = 1;
                confData.isAdHoc = true;
                confData.isModerated = true;
                confData.creator = symph.UserId;
                confData.sourceId = "OUTLOOK_PLUGIN";
                confData.subject = "Web collaboration";
                confData.preventEmailNotification = true;

                ConferenceUserDTO[] confUser =
                    new ConferenceUserDTO[]{
                        new ConferenceUserDTO()
                        {
                            voiceData = null,
                            userId = symph.UserId,
                            displayName = symph.UserId,
                            invitationAddress = symph.UserId,
                            role = 1202,
                            type = 1401
                        }
                    };

                confData.users = confUser;
                confData.voiceData = null;
                confData.videoData = null;
                // The web part uses symph.WebConnectorId, which is -1 unless InitWebConnectors
                // succeeded on the wrapper before this call.
                confData.webData = new WebDataDTO()
                {
                    connectorId = symph.WebConnectorId
                };

                // A null, unsuccessful, Dto-less or user-less reply fails checkCreateConfResults
                // and ends Create with ConferenceCreationFailed.
                createConfResult = symph.CCM.CreateConferenceEx(confData);
                if (!checkCreateConfResults())
                {
                    errorState = ErrorState.ConferenceCreationFailed;
                    return errorState;
                }
                // Now wait until the web conference was added.
                int timeout = 0;
                // One check plus up to 10 retries 100 ms apart: at most 11 GetConferenceEx calls
                // and about one second of sleeping before WebCollaborationNotAddedToConference.
                bool created = checkWebConferenceCreated(ref createConfResult);
                while (!created && timeout < 10)
                {
                    System.Threading.Thread.Sleep(100);
                    created = checkWebConferenceCreated(ref createConfResult);
                    ++timeout;
                }
                if (!created)
                {
                    errorState = ErrorState.WebCollaborationNotAddedToConference;
                    return errorState;
                }

                // These checks run on the conference as last fetched by the polling; missing
                // webData or link gives NoParticipant, a missing webLink gives NoWeb.
                if (createConfResult.Dto.users[0].webData == null)
                {
                    errorState = ErrorState.NoParticipant;
                    return errorState;
                }
                if (string.IsNullOrEmpty(createConfResult.Dto.users[0].webData.link))
                {
                    errorState = ErrorState.NoParticipant;
                    return errorState;
                }
                if (string.IsNullOrEmpty(createConfResult.Dto.users[0].webData.webLink))
                {
                    errorState = ErrorState.NoWeb;
                    return errorState;
                }

                // The conference is started only after its web links exist; a false reply gives
                // ConferenceStartFailed.
                if (!symph.CCM.StartConference(createConfResult.Dto.conferenceId))
                {
                    errorState = ErrorState.ConferenceStartFailed;
                    return errorState;
                }
                // The master link is requested for the current user after starting; a null or
                // unsuccessful reply gives NoMaster, and MasterLink then stays null.
                getWCLinkResults = symph.CCM.GetWebConferenceLink(createConfResult.Dto.conferenceId,
                                                                                            symph.UserId);
                if ((getWCLinkResults == null) ||
                    (!getWCLinkResults.Successful))
                {
                    errorState = ErrorState.NoMaster;
                    return errorState;
                }

                // success!
                errorState = ErrorState.Clean;
            }
            catch
            {
                errorState = ErrorState.SymphoniaException;
            }
            return errorState;
        }

        /// <summary>
        /// checks whether the symphonia answer was actually valid or got recognized as SOAP failure
        /// </summary>
        /// <returns>true if OK, else false</returns>
        private bool checkCreateConfResults()
        {
            // The checks run in this order so that each dereference follows its null check;
            // ConferenceId, the link properties, CleanUp and Create all rely on this.
            if (createConfResult == null)
            {
                return false;
            }
            if (!createConfResult.Successful)
            {
                return false;
            }
            if (createConfResult.Dto == null)
            {
                return false;
            }
            if (createConfResult.Dto.users == null)
            {
                return false;
            }
            if (createConfResult.Dto.users.Length < 1) // do we have at least one user (that's us)?
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Re-fetches the conference by id and, whenever GetConferenceEx returns, replaces par
        /// before checking, so the caller's createConfResult is updated even when this returns
        /// false. Any exception, including one from a null Dto, users array or webData on the
        /// fetched result, is swallowed and read as not yet created.
        /// </summary>
        private bool checkWebConferenceCreated(ref ConferenceDtoResultArgs par)
        {
            try
            {
                par = symph.CCM.GetConferenceEx(par.Dto.conferenceId);
                if ((par.Dto.users.Length > 0) &&
                    !string.IsNullOrEmpty(par.Dto.users[0].webData.link))
                {
                    return true;
                }
            }
            catch { }
            return false;
        }


    }
}
