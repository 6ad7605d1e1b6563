/*
 * Wraps one web or app-share conference for a single user on top of CallControlService. A
 * conference is created (CreateWebConference, or CreateWebConferenceSync, which blocks until the
 * service's WebConferenceCreated event delivers the new id), attached by id (AddWebConference) or
 * loaded by id (SetWebConference). Those calls fill the shared conferenceData and, for FastViewer,
 * the master link and version, which the read-only properties expose; while no conference data is
 * held they return null, false or empty. Operations record their outcome in errorState, read
 * through State and FaultString. The Get* helpers query the service afresh by id and trace
 * exceptions instead of throwing.
 */
namespace Elmerio.OptiClient.ServletServices.AppShareService {
	using net.pridalor.clientapi.ServletConnector.proto;
	using System;
	using System.Text.RegularExpressions;
	using global::ServletConnector.net.pridalor.clientapi.ServletConnector;
	using Siemens.Symphonia.Services.AppShareService;
	using Siemens.Symphonia.Services.ConferencingService;
	using Elmerio.OptiClient.ServletServices.Provider;
	using Elmerio.OptiClient.ServletServices.CallControl;
	using Siemens.OptiClient.Runtime;


    internal class AppShareSession {
        /// <summary>
        /// Manual reset, so once set it stays signalled until CreateWebConferenceSync resets it
        /// before its next request.
        /// </summary>
        private System.Threading.EventWaitHandle _eventWaitHandleCreateConferece;
        private Trace Trace = new Trace( "USAPS" );

        private CallControlService _callControlService = null;
        private string _sSymUserId = string.Empty;
        private ConferenceDtoResultArgs createConfResult = null;
        private ConferenceData conferenceData = null;
        /// <summary>
        /// Starts in the "not attempted" state so FaultString has a message before any operation
        /// runs; the create, add and set calls overwrite it.
        /// </summary>
        private ErrorState errorState = ErrorState.USER_DID_NOT_ATTEMPT_TO_GET_MASTER_LINK;
        /// <summary>
        /// _masterLink and _version are only filled by SetWebConference outside native
        /// screen-sharing mode; otherwise they keep their last value, empty at construction.
        /// </summary>
        private string _masterLink = string.Empty;
        private string _masterFileName = string.Empty;
        private string _version = string.Empty;

        public AppShareSession( CallControlService callControlService, string sSymUserId ) {
            _eventWaitHandleCreateConferece = new System.Threading.EventWaitHandle( false, System.Threading.EventResetMode.ManualReset );
            _callControlService = callControlService;
            _sSymUserId = sSymUserId;
        }

        // Properties
        public ErrorState State {
            get {
                return errorState;
            }
        }

        public string ConferenceId {
            get {
                if( !checkConferenceData() ) return null;
                return conferenceData.conferenceId;
            }
        }

        public string MasterLink {
            get {
                // The link is stored apart from conferenceData, yet is still hidden (null) while
                // no conference data is held.
                if( !checkConferenceData() ) return null;
                return _masterLink;
            }
        }
        public string ParticipantLink {
            get {
                if( !checkConferenceData() ) return null;
                return conferenceData.fastviewerParticipantLink;
            }
        }

        public string Title {
            get {
                if( !checkConferenceData() ) return null;
                return conferenceData.title;
            }
        }

        public bool IsModerated {
            get {
                if( !checkConferenceData() ) return false;
                // isModerated is nullable; a missing value counts as not moderated.
                return conferenceData.isModerated != null ? conferenceData.isModerated.Value : false;
            }
        }

        public bool IsModerator {
            get {
                if( checkConferenceData() ) {
                    if( conferenceData.participants != null ) {
                        foreach( Participant p in conferenceData.participants ) {
                            // The id match ignores case, and the first participant whose id
                            // matches decides the result. If that entry is not both device A and
                            // moderator, the answer is false even if a later entry for the same
                            // user would qualify.
                            if( string.Compare( p.user.userId, _sSymUserId, true ) == 0 ) {
                                if( p.isDeviceA && p.isModerator ) {
                                    return true;
                                } else {
                                    return false;
                                }
                            }
                        }
                    }
                    // No participant list, or no entry for this user, means not a moderator.
                    return false;
                } else return false;
            }
        }

        public string webstate {
            get {
                if( !checkConferenceData() ) return string.Empty;
                // webState is nullable; its value is turned into text, and a missing value gives
                // an empty string.
                return conferenceData.webState != null ? conferenceData.webState.Value.ToString() : string.Empty;
            }
        }

        public string Version {
            get {
                return _version;
            }
        }

        public string WebLink {
            get {
                if( !checkConferenceData() ) return null;
                return conferenceData.fastviewerWebLink;
            }
        }


        public string WebConferenceId {
            get {
                if( !checkConferenceData() ) return null;

                return conferenceData.webConferenceId;
            }
        }

        public string WebConferencePassword {
            get {
                if( !checkConferenceData() ) return null;
                return conferenceData.webConferencePassword;
            }
        }

        public string FaultString {
            get {
                // States without a case here, such as NO_ERROR, give an empty string.
                switch( errorState ) {
                    case ErrorState.USER_DID_NOT_ATTEMPT_TO_GET_MASTER_LINK:
                        return "the user did not even attempt to create the appshare session";
                    case ErrorState.CANT_CREATE_CONFERENCE:
                        return "cannot create conference";
                    case ErrorState.CANT_START_CONFERENCE:
                        return "cannot start the created conference";
                    case ErrorState.CANT_ADD_WEB_CONFERENCE:
                        return "cannot add a web collaboration to the created conference";
                    case ErrorState.CANT_GET_MASTER_LINK:
                        return "cannot retrieve the appshare session master application link";
                    case ErrorState.CANT_GET_PARTICIPANT_LINK:
                        return "cannot retrieve the appshare session participant link";
                    case ErrorState.CANT_GET_WEB_LINK:
                        return "cannot retrieve the appshare session web link";
                    case ErrorState.EXCEPTION:
                        return "an exception was thrown";
                    case ErrorState.NO_WEB_CONNECTOR:
                        return "the uc server has not web connector configured";
                    case ErrorState.CONNECTION_OR_AUTENTICATION_ERROR:
                        return "connection or authentication error";
                    default:
                        return "";
                }
            }
        }


        // Public
        public void CleanUp() {
            // drop and delete the conference
            if( _callControlService != null ) {
                try {
                    // Drop runs before delete; if DropConference throws, DeleteConference is
                    // skipped and the exception is only traced. Without conference data
                    // ConferenceId is null and that null is passed to both calls.
                    _callControlService.DropConference( ConferenceId );
                    _callControlService.DeleteConference( ConferenceId );
                } catch( Exception e ) {
                    if( Trace.Active ) Trace.DoException( e );
                }
            }
        }

        public ErrorState CreateWebConference() {
            if( _callControlService == null ) return ErrorState.CANT_ADD_WEB_CONFERENCE;
            else {
                try {
                    // The conference is created with exactly one participant: the current user,
                    // marked as a domain user and moderator, shown under the user id itself.
                    Participant m = new Participant();
                    m.user = new UserInfo();
                    m.user.userId = _sSymUserId;
                    m.user.display = _sSymUserId;
                    m.user.domainUser = true;
                    m.isModerator = true;

                    Participant[] participants = new Participant[] { m };
                    _callControlService.CreateWebConference( participants );
                    // conferenceData is not touched here, so the id-based properties keep whatever
                    // an earlier call left.
                    errorState = ErrorState.NO_ERROR;
                } catch( Exception e ) {
                    errorState = ErrorState.CANT_ADD_WEB_CONFERENCE;
                    if( Trace.Active ) Trace.DoException( e );
                }

                return errorState;
            }
        }

        public string GetGuestAccessConferenceUrl( string conferenceId ) {
            string sGuestAccessConferenceUrl = null;
            try {
                if( _callControlService != null ) {
                    // Only the English mail content is requested.
                    string lang = "en-US";
                    MailContent mc = _callControlService.GetMailContent( conferenceId, new string[] { lang } );// by default english.
                    // Every body line is scanned, so when several lines hold the conference path
                    // the URL from the last one wins. A null body or mail content throws, is
                    // traced, and null is returned.
                    foreach( string bodyStr in mc.body ) {

                        if( bodyStr.Contains( "/pridaloruc/conference/" ) ) {
                            MatchCollection urls = System.Text.RegularExpressions.Regex.Matches( bodyStr, @"(www[^ \s]+|http[^ \s]+)([\s]|$)", RegexOptions.IgnoreCase );
                            if( urls.Count > 0 ) {
                                sGuestAccessConferenceUrl = urls[ 0 ].Value;
                            }
                        }
                    }
                }
            } catch( Exception e ) {
                if( Trace.Active ) Trace.DoException( e );
            }

            return sGuestAccessConferenceUrl;
        }

        public string GetScreenShareUrl( string conferenceId ) {
            string screenShareUrl = null;
            try {
                // A non-empty registry value overrides the service lookup and is returned
                // unchanged.
                string overwriteurl = Registry.Read( "LocalhostScreenshareUrl", string.Empty );
                if( !string.IsNullOrEmpty( overwriteurl ) ) {
                    Trace.TW( "GetScreenShareUrl, detected LocalhostScreenshareUrl:" + overwriteurl );
                    return overwriteurl;
                }

                if( _callControlService != null ) {
                    ConferenceData conf = _callControlService.GetConferenceById( conferenceId, true );
                    if( conf != null ) {
                        if( !string.IsNullOrEmpty( conf.viewerEncryptedURL ) ) {
                            screenShareUrl = conf.viewerEncryptedURL;// Guess Url, contains the guess view: GV
                            screenShareUrl = screenShareUrl.Substring( 0, screenShareUrl.IndexOf( "/conference/" ) );// to remove guess view path
                            screenShareUrl += "/screenshare/";
                        } else {
                            Trace.TW( "GetScreenShareUrl, Error: no guess url for confId:" + ConferenceId );
                        }
                    } else {
                        Trace.TW( "GetScreenShareUrl, Error: could not get the conference data for confId:" + ConferenceId );
                    }
                }

            } catch( Exception e ) {
                if( Trace.Active ) Trace.DoException( e );
            }
            return screenShareUrl;
        }

        public string GetCriptoConfId( string conferenceId ) {
            string criptoConfId = null;
            try {
                if( _callControlService != null ) {
                    ConferenceData conf = _callControlService.GetConferenceById( conferenceId, true );
                    if( conf != null ) {
                        if( !string.IsNullOrEmpty( conf.viewerEncryptedURL ) ) {
                            criptoConfId = conf.viewerEncryptedURL;// Guess Url, contains the guess view: GV
                            // Keeps the text from "/pridaloruc/conference/" on and then removes
                            // that marker, e.g. ".../pridaloruc/conference/ab" gives "ab".
                            // Without the marker Substring throws and null is returned.
                            criptoConfId = criptoConfId.Substring( criptoConfId.IndexOf( "/pridaloruc/conference/" ) );// to remove guess view path
                            criptoConfId = criptoConfId.Replace( "/pridaloruc/conference/", "" );
                        } else {
                            Trace.TW( "GetCriptoConfId, Error: no guess url for confId:" + ConferenceId );
                        }
                    } else {
                        Trace.TW( "GetCriptoConfId, Error: could not get the conference data for confId:" + ConferenceId );
                    }
                }

            } catch( Exception e ) {
                if( Trace.Active ) Trace.DoException( e );
            }
            return criptoConfId;
        }

        public string GetBridgeNumber( string conferenceId ) {
            string bridgeNumber = null;
            try {
                if( _callControlService != null ) {
                    ConferenceData conf = _callControlService.GetConferenceById( conferenceId, true );
                    if( conf != null ) {
                        // Preference order is toll, then toll-free, then other; the first
                        // non-empty number is returned. A null bridgeNumbers object throws, is
                        // traced, and null is returned.
                        if( !string.IsNullOrEmpty( conf.bridgeNumbers.toll ) ) {
                            bridgeNumber = conf.bridgeNumbers.toll;
                        } else if( !string.IsNullOrEmpty( conf.bridgeNumbers.tollfree ) ) {
                            bridgeNumber = conf.bridgeNumbers.tollfree;
                        } else if( !string.IsNullOrEmpty( conf.bridgeNumbers.other ) ) {
                            bridgeNumber = conf.bridgeNumbers.other;
                        } else {
                            Trace.TW( "GetBridgeNumber, Error: no BridgeNumber for confId:" + ConferenceId );
                        }
                    } else {
                        Trace.TW( "GetBridgeNumber, Error: could not get the conference data for confId:" + ConferenceId );
                    }
                }

            } catch( Exception e ) {
                if( Trace.Active ) Trace.DoException( e );
            }
            return bridgeNumber;
        }

        public string GetPin( string conferenceId ) {
            string pin = null;
            try {
                if( _callControlService != null ) {
                    ConferenceData conf = _callControlService.GetConferenceById( conferenceId, true );
                    if( conf != null ) {
                        // An empty pin is treated like a missing one and gives null.
                        if( !string.IsNullOrEmpty( conf.pin ) ) {
                            pin = conf.pin;
                        } else {
                            Trace.TW( "GetPin, Error: no pin for confId:" + ConferenceId );
                        }
                    } else {
                        Trace.TW( "GetPin, Error: could not get the conference data for confId:" + ConferenceId );
                    }
                }

            } catch( Exception e ) {
                if( Trace.Active ) Trace.DoException( e );
            }
            return pin;
        }

        public ErrorState SetWebConference( string conferenceId, bool setConferenceData = false, bool isNativeUCScreenSharingApp = false ) {
            try {
                if( _callControlService != null ) {
                    if( setConferenceData ) {
                        // With setConferenceData false the existing conferenceData is kept, so the
                        // properties may still describe an earlier conference or return null.
                        conferenceData = _callControlService.GetConferenceById( conferenceId, true );
                    }
                    // Native screen-sharing mode skips the three FastViewer lookups, leaving the
                    // master link, file name and version unchanged.
                    if( !isNativeUCScreenSharingApp ) {
                        _masterFileName = _callControlService.GetFastviewerExecutableName( conferenceId );
                        _masterLink = _callControlService.GetFastviewerExecutableLink( conferenceId );
                        // May store null when the service has no version or the lookup fails.
                        _version = GetFastviewerVersion( conferenceId );
                    }
                    // Success is reported once the lookups return without throwing, even if they
                    // returned empty links.
                    errorState = ErrorState.NO_ERROR;
                } else {
                    errorState = ErrorState.CANT_ADD_WEB_CONFERENCE;
                }
            } catch( Exception e ) {
                errorState = ErrorState.CANT_ADD_WEB_CONFERENCE;
                if( Trace.Active ) Trace.DoException( e );
            }
            return errorState;
        }
        public ErrorState AddWebConference( string conferenceId ) {
            try {
                if( _callControlService != null ) {
                    _callControlService.AddWebConference( conferenceId );
                    errorState = ErrorState.NO_ERROR;
                    // Only the id is known here, so ConferenceId works afterwards while Title,
                    // links and the other data-backed properties return null.
                    conferenceData = new ConferenceData();
                    conferenceData.conferenceId = conferenceId;
                } else {
                    // Returns without updating errorState, so State keeps its previous value in
                    // this case.
                    return ErrorState.CANT_ADD_WEB_CONFERENCE;
                }
            } catch( Exception e ) {
                errorState = ErrorState.CANT_ADD_WEB_CONFERENCE;
                if( Trace.Active ) Trace.DoException( e );
            }
            return errorState;
        }

        public ErrorState CreateWebConferenceSync( Participant[] participants ) {
            try {
                if( _callControlService == null ) return ErrorState.CANT_ADD_WEB_CONFERENCE;

                // Clears any signal left by an earlier call so the wait below only ends on this
                // request's event.
                _eventWaitHandleCreateConferece.Reset();

                // hook the event
                _callControlService.WebConferenceCreated += new EventHandler<WebConferenceInfoEventArgs>( CallControlService_WebConferenceCreated );

                _callControlService.CreateWebConference( participants );

                // Waits up to 20000 ms (20 s). On timeout the result is CANT_ADD_WEB_CONFERENCE;
                // once unhooked below, a later event for this request no longer updates
                // conferenceData.
                if( _eventWaitHandleCreateConferece.WaitOne( 20000, false ) ) {
                    errorState = ErrorState.NO_ERROR;
                } else {
                    errorState = ErrorState.CANT_ADD_WEB_CONFERENCE;
                }
            } catch( Exception e ) {
                errorState = ErrorState.CANT_ADD_WEB_CONFERENCE;
                if( Trace.Active ) Trace.DoException( e );
            }

            // unhook the event
            _callControlService.WebConferenceCreated -= new EventHandler<WebConferenceInfoEventArgs>( CallControlService_WebConferenceCreated );

            return errorState;
        }

        public string GetFastviewerVersion( string conferenceId ) {
            if( _callControlService != null ) {
                try {
                    FastViewer fv = _callControlService.GetFastviewerVersion( conferenceId );
                    // A null result or empty version string is reported as null.
                    if( fv != null && !string.IsNullOrEmpty( fv.version ) ) {
                        return fv.version;
                    }
                } catch( Exception e ) {
                    if( Trace.Active ) Trace.DoException( e );
                }
            }
            return null;
        }

        public string GetFastviewerExecutableLink( string conferenceId ) {
            try {
                // A null service gives null; a throwing service call is traced and also gives
                // null.
                return _callControlService != null ? _callControlService.GetFastviewerExecutableLink( conferenceId ) : null;
            } catch( Exception e ) {
                if( Trace.Active ) Trace.DoException( e );
            }
            return null;
        }

        // Events
        private void CallControlService_WebConferenceCreated( object sender, WebConferenceInfoEventArgs e ) {
            // Events without a payload are ignored and leave the waiting caller blocked until its
            // timeout.
            if( e.Event != null && _callControlService != null ) {
                try {
                    // conferenceData is replaced with just the new id before the handle is set, so
                    // the woken caller already sees ConferenceId. Any WebConferenceCreated event
                    // raised while hooked is taken as the result.
                    conferenceData = new ConferenceData();
                    conferenceData.conferenceId = e.Event.conferenceId;
                    if( _eventWaitHandleCreateConferece != null ) _eventWaitHandleCreateConferece.Set();

                } catch( Exception exp ) {
                    if( Trace.Active ) Trace.DoException( exp );
                }
            }
        }

        // Privates
        private bool checkConferenceData() {
            // Guard used by every data-backed property.
            if( conferenceData == null ) return false;
            else return true;
        }

        private bool checkCreateConfResults() {
            if( createConfResult == null ) return false;
            else return true;
        }

        private bool checkWebConferenceCreated( ref Siemens.Symphonia.Services.ConferencingService.ConferenceDtoResultArgs par ) {
            try {
                par = null;
                if( par != null && par.Dto.users.Length > 0 && !string.IsNullOrEmpty( par.Dto.users[ 0 ].webData.link ) ) return true;
            } catch( Exception e ) {
                if( Trace.Active ) Trace.DoException( e );
            }
            return false;
        }


    }// Class
}// Namespace
