/*
 * Turns the choices made in the Tell-Me-When settings form into an observation on another user.
 * Both onTellMeWhenOk overloads first subscribe to that user's presence, then map the form's
 * status to a delegate state, build a Notification from the chosen action with
 * getNotificationType, and call createObservation with the expiration time as a string. Failures
 * are not rethrown: each known exception type is logged and shown as its own message box, with a
 * general fallback. The target user, display name and number to call are fixed at construction.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.UI.TellMeWhenSettings;
using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;
using System;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using System.Windows.Forms;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class TellMeWhenCallbackListener : TellMeWhenSettingsCallback
    {
        /// <summary>
        /// Target user data, set once by the constructor and used by every callback; numberToCall
        /// is only read, never changed, by getNotificationType.
        /// </summary>
        TellMeWhenDelegate tellMeWhenDelegate;
        PresenceDelegate presenceDelegate;
        string userId;
        string displayName;
        string numberToCall;
        private static LogDispatcher log = LogDispatcher.Instance;

        public TellMeWhenCallbackListener(TellMeWhenDelegate tellMeWhenDelegate, PresenceDelegate presenceDelegate, string userId, string displayName, string numberToCall)
        {
            this.tellMeWhenDelegate = tellMeWhenDelegate;
            this.presenceDelegate = presenceDelegate;
            this.userId = userId;
            this.displayName = displayName;
            this.numberToCall = numberToCall;
        }

        #region TellMeWhenSettingsCallback implementation

        /// <summary>
        /// Voice variant: watches for the user's voice media state to reach the chosen value.
        /// </summary>
        public void onTellMeWhenOk(object context, FormTellMeWhenSettings.ActionType actionType, FormTellMeWhenSettings.VoiceStatus voiceStatus, int expirationTime)
        {
            try
            {
                log.info("onTellMeWhenOk(VoiceStatus)");
                // Subscribing comes before creating the observation; if it throws, no observation
                // is created and the presence catch clauses below report the failure.
                presenceDelegate.subscribe(userId);

                // The expiration time is passed on as its decimal text, so 30 becomes "30".
                string expTime = expirationTime.ToString();
                // Starts as UNKNOWN, so an unmatched voice status still creates an observation,
                // with UNKNOWN as the target state, unlike the presence variant below.
                MediaState newVoiceStatus = VoiceMediaState.VOICE_MEDIA_STATE_UNKNOWN;
                switch (voiceStatus)
                {
                    case FormTellMeWhenSettings.VoiceStatus.VOICE_STATUS_AVAILABLE:
                        newVoiceStatus = VoiceMediaState.VOICE_MEDIA_STATE_AVAILABLE;
                        break;
                    case FormTellMeWhenSettings.VoiceStatus.VOICE_STATUS_BUSY:
                        newVoiceStatus = VoiceMediaState.VOICE_MEDIA_STATE_BUSY;
                        break;
                    case FormTellMeWhenSettings.VoiceStatus.VOICE_STATUS_OFFLINE:
                        newVoiceStatus = VoiceMediaState.VOICE_MEDIA_STATE_OFFLINE;
                        break;
                    default:
                        //should never happen
                        break;
                }

                Notification notif = getNotificationType(actionType, numberToCall);
                tellMeWhenDelegate.createObservation(userId, notif, newVoiceStatus, expTime);
            }
            catch (TellMeWhenUserAlreadyObservedException)
            {
                log.info("User " + userId + " has already an active Tell-Me-When observation.");
                // Uses the default icon; the condition-already-met case below shows an information
                // icon instead.
                FusionCommandExecutor.showMessageBox(Resources.TMWUserAlreadyObservedText);
            }
            catch (TellMeWhenConditionAlreadyMetException)
            {
                log.info("Tell-Me-When condition of user " + userId + " already met.");
                FusionCommandExecutor.showMessageBox(Resources.TMWConditionAlreadyMetText, MessageBoxIcon.Information);
            }
            catch (TellMeWhenDelegateException e)
            {//all others
                log.info("A Tell-Me-When specific problem occured during feature execution: " + e.ToString());
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }
            catch (PresenceInvalidArgumentException e)
            {
                log.info("Received Invalid Argument Execption when subscribing for user=" + userId + " : " + e.ToString());
                FusionCommandExecutor.showMessageBox(Resources.InvalidAddress);
            }
            catch (PresenceDelegateException e)
            {//all others
                log.info("A Presence specific problem occured during feature execution: " + e.ToString());
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }
            catch (Exception e)
            {//all others
                log.info("A Problem occured during feature execution: " + e.ToString());
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }//catch
        }

        /// <summary>
        /// Presence variant. The states map onto three families (PridaLor, OCS for the Lync
        /// values, ST for the XMPP values), and all of them are handled as UserPresenceState.
        /// </summary>
        public void onTellMeWhenOk(object context, FormTellMeWhenSettings.ActionType actionType, FormTellMeWhenSettings.PresenceStatus presenceStatus, int expirationTime)
        {
            try
            {
                log.info("onTellMeWhenOk(PresenceStatus)");
                // The subscription is made before the status is checked, so an unmatched status
                // below still leaves the user subscribed.
                presenceDelegate.subscribe(userId);

                string expTime = expirationTime.ToString();
                // Stays null when no case matches; the check before createObservation relies on
                // that.
                UserPresenceState newPresenceState = null;
                switch (presenceStatus)
                {
                    case FormTellMeWhenSettings.PresenceStatus.PRIDALOR_STATUS_AVAILABLE:
                        newPresenceState = PridaLorUserPresenceState.USER_STATUS_AVAILABLE;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.PRIDALOR_STATUS_BERIGHTBACK:
                        newPresenceState = PridaLorUserPresenceState.USER_STATUS_BE_RIGHT_BACK;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.PRIDALOR_STATUS_BUSY:
                        newPresenceState = PridaLorUserPresenceState.USER_STATUS_BUSY;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.PRIDALOR_STATUS_INMEETING:
                        newPresenceState = PridaLorUserPresenceState.USER_STATUS_IN_MEETING;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.PRIDALOR_STATUS_NOINTERRUPTION:
                        newPresenceState = PridaLorUserPresenceState.USER_STATUS_NO_INTERRUPTIONS;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.PRIDALOR_STATUS_UNAVAILABLE:
                        newPresenceState = PridaLorUserPresenceState.USER_STATUS_UNAVAILABLE;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.LYNC_STATUS_AWAY:
                        newPresenceState = OCSUserPresenceState.USER_STATUS_AWAY;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.LYNC_STATUS_BERIGHTBACK:
                        newPresenceState = OCSUserPresenceState.USER_STATUS_BE_RIGHT_BACK;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.LYNC_STATUS_BUSY:
                        newPresenceState = OCSUserPresenceState.USER_STATUS_BUSY;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.LYNC_STATUS_DND:
                        newPresenceState = OCSUserPresenceState.USER_STATUS_DND;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.LYNC_STATUS_IDLEBUSY:
                        newPresenceState = OCSUserPresenceState.USER_STATUS_IDLE_BUSY;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.LYNC_STATUS_IDLEONLINE:
                        newPresenceState = OCSUserPresenceState.USER_STATUS_IDLE_ONLINE;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.LYNC_STATUS_OFFLINE:
                        newPresenceState = OCSUserPresenceState.USER_STATUS_OFFLINE;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.LYNC_STATUS_ONLINE:
                        newPresenceState = OCSUserPresenceState.USER_STATUS_ONLINE;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.XMPP_STATUS_ACTIVE:
                        newPresenceState = STUserPresenceState.USER_STATUS_ACTIVE;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.XMPP_STATUS_ACTIVE_MOBILE:
                        newPresenceState = STUserPresenceState.USER_STATUS_ACTIVE_MOBILE;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.XMPP_STATUS_AWAY:
                        newPresenceState = STUserPresenceState.USER_STATUS_AWAY;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.XMPP_STATUS_DND:
                        newPresenceState = STUserPresenceState.USER_STATUS_DND;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.XMPP_STATUS_DONTCARE:
                        newPresenceState = STUserPresenceState.USER_STATUS_DONTCARE;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.XMPP_STATUS_INMEETING:
                        newPresenceState = STUserPresenceState.USER_STATUS_IN_MEETING;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.XMPP_STATUS_MOBILE:
                        newPresenceState = STUserPresenceState.USER_STATUS_MOBILE;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.XMPP_STATUS_NOT_USING:
                        newPresenceState = STUserPresenceState.USER_STATUS_NOT_USING;
                        break;
                    case FormTellMeWhenSettings.PresenceStatus.XMPP_STATUS_OFFLINE:
                        newPresenceState = STUserPresenceState.USER_STATUS_OFFLINE;
                        break;
                    default:
                        //should never happen
                        break;
                }

                // An unmatched presence status skips the observation silently: no message box and
                // no log entry beyond the one above.
                if (newPresenceState != null)
                {
                    Notification notif = getNotificationType(actionType, numberToCall);
                    tellMeWhenDelegate.createObservation(userId, notif, newPresenceState, expTime);
                }
            }
            catch (TellMeWhenUserAlreadyObservedException)
            {
                log.info("User " + userId + " has already an active Tell-Me-When observation.");
                FusionCommandExecutor.showMessageBox(Resources.TMWUserAlreadyObservedText);
            }
            catch (TellMeWhenConditionAlreadyMetException)
            {
                log.info("Tell-Me-When condition of user " + userId + " already met.");
                FusionCommandExecutor.showMessageBox(Resources.TMWConditionAlreadyMetText, MessageBoxIcon.Information);
            }
            catch (TellMeWhenDelegateException e)
            {//all others
                log.info("A Tell-Me-When specific problem occured during feature execution: " + e.ToString());
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }
            catch (PresenceInvalidArgumentException e)
            {
                log.info("Received Invalid Argument Execption when subscribing for user=" + userId + " : " + e.ToString());
                FusionCommandExecutor.showMessageBox(Resources.InvalidAddress);
            }
            catch (PresenceDelegateException e)
            {//all others
                log.info("A Presence specific problem occured during feature execution: " + e.ToString());
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }
            catch (Exception e)
            {//all others
                log.info("A Problem occured during feature execution: " + e.ToString());
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }//catch
        }

        /// <summary>
        /// Cancelling only logs; no subscription or observation has been made at this point.
        /// </summary>
        public void onTellMeWhenCancel()
        {
            log.info("onTellMeWhenCancel()");
        }

        #endregion

        /// <summary>
        /// Builds the Notification for the chosen action. CALLBACK and IM leave subject and body
        /// null; only EMAIL fills them, from resource format strings with the display name
        /// inserted. Any unexpected action yields NONE with null texts.
        /// </summary>
        private Notification getNotificationType(FormTellMeWhenSettings.ActionType actionType, string numberToCall)
        {
            NotificationType notifyType;

            string subject = null;
            string body = null;

            switch (actionType)
            {
                case FormTellMeWhenSettings.ActionType.ACTION_CALLME:
                    notifyType = Delegates.TellMeWhen.NotificationType.CALLBACK;
                    break;
                case FormTellMeWhenSettings.ActionType.ACTION_EMAILME:
                    notifyType = Delegates.TellMeWhen.NotificationType.EMAIL;

                    subject = System.String.Format(Resources.TMWEmailSubject, displayName);
                    body = System.String.Format(Resources.TMWEmailBody, displayName);
                    // A call-to line is appended to the mail body only when a number was given; an
                    // empty or null number leaves the body as formatted above.
                    if (!System.String.IsNullOrEmpty(numberToCall))
                    {
                        // This assigns to the parameter, which hides the field, so the field keeps
                        // the raw number and each call normalizes it again.
                        numberToCall = Delegates.Common.PhoneAddress.normalizePhoneNumber(numberToCall);
                        body = body + System.String.Format(Resources.TMWEmailBodyCallTo, numberToCall);
                    }
                    break;
                case FormTellMeWhenSettings.ActionType.ACTION_IMMESSAGEME:
                    notifyType = Delegates.TellMeWhen.NotificationType.IM;
                    break;
                default:
                    //should never happen
                    notifyType = Delegates.TellMeWhen.NotificationType.NONE;
                    break;
            }

            return new Notification(notifyType, subject, body);
        }
    }
}
