/*
 * Provides a ribbon button that dials one phone number and whose icon follows the voice media
 * state of a linked user. The constructor stores the number, the user ID and the parent container,
 * then runs init; any exception there is logged and not rethrown. A click starts a MakeCallTask
 * with this object as its listener, and the task field blocks further clicks until one of the
 * three execution callbacks clears it. A media-state change replaces the stored state array and
 * invalidates this control and its parent, so the ribbon asks again for the icon that getImage
 * picks from that array.
 */
using System;
using System.Drawing;
using Microsoft.Office.Core;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using System.Windows.Forms;


namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class CallButtonWrapper : AbstractRibbonControlWrapper, TaskExecutionListener, IUserPresenceProviderListener
    {

        protected static LogDispatcher log = LogDispatcher.Instance;
        private PhoneNumber phone;
        private MakeCallTask task;
        private MediaState[] mediaStates = null;
        private string pridaLorUserID;
        private AbstractRibbonControlContainerWrapper parent;

        public CallButtonWrapper(string controlId, PhoneNumber phoneNr, string pridaLorUser, AbstractRibbonControlContainerWrapper parentContainerWrapper) : base(controlId)
        {
            try
            {
                this.phone = phoneNr;
                this.pridaLorUserID = pridaLorUser;
                this.parent = parentContainerWrapper;
                // A null phoneNr throws here at TypeName, before the null-conditional is reached;
                // the catch below logs it and init is then skipped.
                log.debug("create CallButtonWrapper for " +
                    "phone=" + phoneNr.TypeName + ":" + (phoneNr?.ToString()) +
                    " UC User=" + (pridaLorUser != null ? pridaLorUser : "no UC user")
                    );
                init();
            }
            catch (System.Exception e)
            {
                log.error("unexpected exception during init CallButtonWrapper {0}", e);
            }
        }

        protected override void init()
        {
            // Only a non-empty user ID with a VOICE number gets past these checks.
            if (!string.IsNullOrEmpty(this.pridaLorUserID))
            {
                if (phone.Type.Equals(PhoneNumber.Types.VOICE))
                {
                    string[] userIds = { this.pridaLorUserID };
                    log.debug("add addUserPresenceEventListener for:" + this.pridaLorUserID);
                }
            }
        }

        public override void finished()
        {
        }

        public override bool isEnabled()
        {
            // The phone is checked only when the base class already allows the control; it stays
            // enabled only if the phone is non-null and has a non-empty Number.
            bool enabled = base.isEnabled();
            if (enabled)
            {

                if (phone != null)
                {
                    if (!String.IsNullOrEmpty(phone.Number))
                    {
                        enabled = true;
                    }
                    else
                    {
                        log.warning("Invalid phone number (null or empty)");
                        enabled = false;
                    }
                }
                else
                {
                    log.warning("Invalid phone object.");
                    enabled = false;
                }

            }
            return enabled;
        }

        public override string getLabel()
        {
            // A single space is the fallback label, returned when reading the phone throws, for
            // example because it is null.
            string label = " ";
            try
            {
                label = phone.TypeName + ": " + phone.Number;
            }
            catch (System.Exception e)
            {
                log.error("unexpected exception during getLabel {0}", e);
            }
            return label;
        }

        public override string getScreentip()
        {
            // Every ID containing this fragment shares one fixed resource key; any other ID looks
            // up its own ID plus "Screentip", so "X" reads "XScreentip".
            if (controlId.Contains("InspectorMenuCall.Menu.CallButton"))
            {
                return AddinResources.ResourceManager.GetString("InspectorMenuCallCallButtonScreentip");
            }

            return AddinResources.ResourceManager.GetString(controlId + "Screentip");
        }

        public override string getSupertip()
        {
            if (controlId.Contains("InspectorMenuCall.Menu.CallButton"))
            {
                return AddinResources.ResourceManager.GetString("InspectorMenuCallCallButtonSupertip");
            }
            // IDs outside the shared fragment read the same "Screentip" key that getScreentip
            // uses.
            return AddinResources.ResourceManager.GetString(controlId + "Screentip");
        }

        public override Bitmap getImage()
        {
            // This default icon is kept when no voice state is known, when the lookup throws, or
            // for number types other than VOICE and PC.
            Bitmap icon = AddinResources.VoiceMediaPresence_1000;
            try
            {
                if (phone.Type.Equals(PhoneNumber.Types.VOICE))
                {
                    VoiceMediaState voiceState = null;
                    if (mediaStates != null)
                    {
                        // Only the first VoiceMediaState in the array is used; states of other
                        // kinds are skipped.
                        foreach (MediaState mState in mediaStates)
                        {
                            voiceState = mState as VoiceMediaState;
                            if (voiceState != null)
                            {
                                break;
                            }
                        }
                    }
                    if (voiceState != null)
                    {
                        // The resource name is built from the state ID, so ID n loads
                        // "VoiceMediaPresence_n"; a missing resource makes GetObject return null
                        // and the icon null.
                        icon = (Bitmap)AddinResources.ResourceManager.GetObject("VoiceMediaPresence_" + voiceState.getID());
                    }
                }
                else if (phone.Type.Equals(PhoneNumber.Types.PC))
                {
                    icon = AddinResources.Device_PC;
                }
            }
            catch (System.Exception e)
            {
                log.debug("Exception in callBack:  {0}", e);
            }

            return icon;
        }

        public override void onClick(IRibbonControl control)
        {
            log.debug("Try to call");

            // A non-null task means a call request is still running; clicks are dropped until a
            // listener callback resets the field.
            if (task == null)
            {
                try
                {
                    String number = phone.FormattedNumber;
                    log.debug("Calling " + control.Id + " : " + (phone?.ToString()));
                    // Passing this as the listener is what routes onExecutionFailed,
                    // onExecutionStopped and onExecutionSucceeded back here to clear the task.
                    task = new MakeCallTask(number, this);
                    task.run();
                }
                catch (System.Exception e)
                {
                    log.error("Exception during makeCall() {0}", e);
                    // Clearing the task after a failed start lets the next click try again.
                    task = null;
                }
            }
            else
            {
                log.debug("Request has already be sent, so click is rejected");
            }
        }

        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.RESOURCE_MENU_CALL_FEATURE;
        }
        public void onExecutionFailed(System.Exception e)
        {
            log.error("Execution has failed");

            // The task is cleared before the dialog is shown, so clicks are accepted again after a
            // failure.
            task = null;
            ReportSdkProblemForm.ShowErrorDialog(AddinResources.ContextMenuButtonCall_ErrorText, e);
        }

        public void onExecutionStopped(int attempts)
        {
            log.warning("The task has been stopped after " + attempts + " attempts");

            task = null;
        }

        public void onExecutionSucceeded(object result)
        {
            log.info("The make call has been executed");

            task = null;
        }

        public void onPresenceStateForUserChanged(String userId, UserPresenceState userPresenceState)
        {
        }

        public void onMediaStateForUserChanged(String userId, MediaState[] _mediaStates)
        {
            try
            {
                // Both labels are computed only for the log line; they do not affect the stored
                // state.
                String labelBefore = getLabelForMediaState(mediaStates);
                String labelAfter = getLabelForMediaState(_mediaStates);

                log.debug(controlId + "phone=" + phone?.ToString() + " mediaStates changed from: " + labelBefore + " to: " + labelAfter);
                // The array is stored before invalidating, so the refresh triggered next already
                // sees the new state in getImage.
                mediaStates = _mediaStates;
                this.invalidate();
            }
            catch (System.Exception e)
            {
                log.error("unexpected exception during onMediaStateForUserChanged {0}", e);
            }
        }

        /// <summary>
        /// The parent container is refreshed as well as this control; with no parent, only this
        /// control is invalidated.
        /// </summary>
        private void invalidate()
        {
            invalidateControl();
            if (this.parent != null)
            {
                parent.invalidateControl();
            }
        }

        /// <summary>
        /// Returns the label of the first state whose ID matches one of the four voice states, or
        /// "undefined" for a null, empty or fully unmatched array; for [unmatched ID, BUSY] it
        /// yields "VOICE_MEDIA_STATE_BUSY".
        /// </summary>
        private String getLabelForMediaState(MediaState[] _mediaStates)
        {
            String label = "undefined";
            if (_mediaStates != null && _mediaStates.Length > 0)
            {
                bool found = false;
                foreach (MediaState state in _mediaStates)
                {
                    switch (state.getID())
                    {

                        case (int)VoiceMediaState.States.AVAILABLE:
                            label = "VOICE_MEDIA_STATE_AVAILABLE";
                            found = true;
                            break;

                        case (int)VoiceMediaState.States.BUSY:
                            label = "VOICE_MEDIA_STATE_BUSY";
                            found = true;
                            break;

                        case (int)VoiceMediaState.States.NOT_AVAILABLE:
                            label = "VOICE_MEDIA_STATE_OFFLINE";
                            found = true;
                            break;

                        case (int)VoiceMediaState.States.UNKNOWN:
                            label = "VOICE_MEDIA_STATE_UNKNOWN";
                            found = true;
                            break;
                    }
                    // found stays false for unmatched IDs, so the loop keeps searching later
                    // entries.
                    if (found)
                    {
                        break;
                    }
                }
            }
            return label;
        }
    }
}
