/*
 * Drives a chat button for one contact. Visibility depends on limited mode, on whether the item is
 * the user's own, and then either on a deployment flag for context menus or on a non-empty chat
 * address. The enabled state comes from the first IM media state in mediaStates. A click resolves
 * the chat address and a mail subject, then starts one ChatTask at a time. The task field stays
 * set until a TaskExecutionListener callback clears it, so clicks in between are ignored.
 * Configuration and media-state callbacks refresh the shared fields and invalidate the control.
 */
using System;
using System.Drawing;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Properties;
using Fusion4Office.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class ChatButtonWrapper : AbstractCommunicationButtonWrapper, IUserPresenceProviderListener, TaskExecutionListener, ConfigurationChangedListener
    {

        private IConfiguration configuration;
        /// <summary>
        /// Holds the running chat request. Non-null means a click is still in progress, and the
        /// three execution callbacks reset it.
        /// </summary>
        private ChatTask task;
        protected PridaLorLifecycleManager lifecycleManager;
        /// <summary>
        /// Null until PridaLor has been reachable once. After that it keeps the last known value
        /// while PridaLor is unavailable.
        /// </summary>
        private bool? isUCV11 = null;

        /// <summary>
        /// Starts with two unknown states, so until a media-state update arrives no IMMediaState
        /// exists and isEnabled falls through to disabled, unless one of its earlier checks
        /// applies.
        /// </summary>
        private MediaState[] mediaStates = new MediaState[] {
            UnknownMediaState.UNKNOWN_MEDIA_STATE_UNKNOWN,
            UnknownMediaState.UNKNOWN_MEDIA_STATE_UNKNOWN
        };

        /// <summary>
        /// Reads the configuration once and registers for changes. It also caches the lifecycle
        /// manager, which isVisible uses for the limited-mode check.
        /// </summary>
        public ChatButtonWrapper(string controlId)
            : base(controlId)
        {
            configuration = ConfigurationManager.readConfiguration();
            ConfigurationManager.addListener(this);
            lifecycleManager = PridaLorLifecycleManager.getInstance();
        }

        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.INSTANTMESSAGING;
        }

        public override void setCommunicationAddress(ICommunicationAddress communicationAddress)
        {
            init(communicationAddress);
        }

        protected void init(ICommunicationAddress communicationAddress)
        {
            this.communicationAddress = communicationAddress;
            if (this.communicationAddress != null)
            {
                string[] phoneStrings = { this.communicationAddress.getPridaLorAddress() };
            }
        }

        /// <summary>
        /// Hidden in limited mode, when the base check fails, or for the user's own item.
        /// Context-menu controls follow the Outlook_Plugin_ChatButton_Enabled deployment setting,
        /// which defaults to true. Other controls need a non-empty chat address. Any exception
        /// counts as hidden.
        /// </summary>
        public override bool isVisible()
        {
            bool retVal = false;
            try
            {
                if (!lifecycleManager.LimiteMode && base.isVisible())
                {
                    if (!isMyOwn)
                    {
                        if (controlId.Contains("ContextMenu"))
                        {
                            DeploymentXmlReader reader = DeploymentXmlReader.Instance;
                            retVal = reader.getBoolOrDefault("Outlook_Plugin_ChatButton_Enabled", true);
                        }
                        else
                        {
                            if (null != communicationAddress)
                            {
                                if (!String.IsNullOrEmpty(communicationAddress.getChatAddress()))
                                {
                                    retVal = true;
                                }
                                else
                                {
                                    log.debug("ChatAddress is null or empty");
                                }
                            }
                            else
                            {
                                log.warning("CommunicationAddress is null");
                            }
                        }
                    }
                    else
                    {
                        log.debug("Own item not enabled.");
                    }
                }
            }
            catch (Exception e)
            {
                log.error("Caught an unexpected exception during evaluation of the visibility check. {0}", e);
            }

            return retVal;
        }

        private bool isAlwaysChatable()
        {
            return Siemens.NorsaRio.Sdk.Osc.Common.ConfigurationManager.getFeatureConfiguration().getInstantMessaging().isAlwaysChatableEnabled();
        }

        /// <summary>
        /// Checks run in order and the first match wins. Context-menu controls and the
        /// always-chatable feature setting enable the button outright. Otherwise only the first
        /// IMMediaState decides: an id of 2001 enables, and any other id, a missing state or an
        /// exception disables.
        /// </summary>
        public override bool isEnabled()
        {
            if (controlId.Contains("ContextMenu"))
            {
                return true;
            }
            if (isAlwaysChatable())
            {
                return true;
            }
            try
            {
                IMMediaState imMediaState = null;
                if (mediaStates != null)
                {
                    foreach (MediaState mediaState in mediaStates)
                    {
                        imMediaState = mediaState as IMMediaState;
                        if (imMediaState != null)
                            break;
                    }
                }
                if (imMediaState != null)
                {
                    if (imMediaState.getID() != 2001)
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
                    log.debug("It was not possible to retrieve the IM Media State, so chat button will be disabled");
                    return false;
                }
            }
            catch (Exception e)
            {
                log.debug("Exception in callBack when verifying IM Media State:  {0}", e);
            }
            log.debug("Disabling chat button...");
            return false;
        }


        public override String getLabel()
        {
            return AddinResources.Chat;
        }

        /// <summary>
        /// Both tips are looked up as controlId plus "Screentip" or "Supertip", with no fallback,
        /// so a missing key gives null.
        /// </summary>
        public override String getScreentip()
        {
            return AddinResources.ResourceManager.GetString(controlId + "Screentip");
        }

        public override String getSupertip()
        {
            return AddinResources.ResourceManager.GetString(controlId + "Supertip");

        }

        public override Bitmap getImage()
        {
            // Reading IsUCV11 can call out to refresh the cached flag, so choosing the image may
            // query the user delegate each time.
            if (this.IsUCV11)
            {
                return Properties.Resources.RegionChatButtonNew;
            }
            else
            {
                return Properties.Resources.RegionChatButton;
            }
        }

        /// <summary>
        /// Refreshes the cached flag on every read while PridaLor is available; an unknown value
        /// counts as false.
        /// </summary>
        public bool IsUCV11
        {
            get
            {
                if (PridaLorLifecycleManager.getInstance().isPridaLorAvailable())
                {
                    log.debug("ChatButtonWrapper - Get IsUCV11 from ODC client");
                    this.isUCV11 = UserDelegateFactory.getInstance().getIsUCV11();
                }
                return this.isUCV11.HasValue && this.isUCV11.Value;
            }
        }

        /// <summary>
        /// chatAddressToUse is null when there is no address, or when the chosen getter returns
        /// null, and an error dialog is shown instead. The subject comes from the first selected
        /// mail item in the explorer's selection, or from the inspector's mail.
        /// </summary>
        public override void onClick(Microsoft.Office.Core.IRibbonControl control)
        {
            init();
            String chatAddressToUse = null;
            if (communicationAddress != null)
            {
                chatAddressToUse = Common.Tools.Registry.UseLyncForChat ? communicationAddress.getEmailAddress() : communicationAddress.getChatAddress();
            }
            if (chatAddressToUse == null)
            {
                ReportSdkProblemForm.ShowErrorDialog(AddinResources.SpeedDialNoChatError);
                return;
            }
            String subject = null;
            // Off an explorer (inspector, contact card) the item is the inspector's own, if any.
            Microsoft.Office.Interop.Outlook.Inspector inspector = control.Context as Microsoft.Office.Interop.Outlook.Inspector;
            // An explorer selection takes precedence. Otherwise the inspector's current item
            // stands in as a single-element list. With neither, no subject is set.
            System.Collections.IEnumerable sel = explorer != null ? explorer.Selection : inspector != null ? new[] { inspector.CurrentItem } : null;
            if (sel != null)
            {
                foreach (var o in sel)
                {
                    Microsoft.Office.Interop.Outlook.MailItem mi = o as Microsoft.Office.Interop.Outlook.MailItem;
                    // Only the first mail item contributes its subject. Later items, and items
                    // that are not mail, are skipped.
                    if (mi != null && subject == null) subject = mi.Subject;
                }
            }
            log.debug("Try to start a chat to: " + chatAddressToUse);
            // Acts as a guard so only one chat request runs at a time.
            if (task == null)
            {
                try
                {
                    task = new ChatTask(chatAddressToUse, subject, this);
                    task.run();
                }
                catch (Exception e)
                {
                    log.error("Exception during start a chat {0}", e);
                    // Resetting the task after a failed start lets the next click try again.
                    // Otherwise the guard above would block every later click.
                    task = null;
                }
            }
            else
            {
                log.debug("Request has already be sent, so click is rejected");
            }
        }

        public override void finished()
        {
        }

        #region ConfigurationChangedListener Members
        public void onConfigurationChanged()
        {
            try
            {
                configuration = ConfigurationManager.readConfiguration();
                invalidateControl();
            }
            catch (Exception e)
            {
                log.error("Error reading configuration {0}", e);
            }
        }
        #endregion

        #region IUserPresenceProviderListener Members
        public void onPresenceStateForUserChanged(String userId, UserPresenceState userPresenceState)
        {
        }

        public void onMediaStateForUserChanged(String userId, MediaState[] mediaStates)
        {
            try
            {
                this.mediaStates = mediaStates;
                invalidateControl();
            }
            catch (Exception e)
            {
                log.error("unexpected exception during onMediaStateForUserChanged {0}", e);
            }
        }
        #endregion

        #region TaskExecutionListener implementation
        /// <summary>
        /// Clears the task so a new click is accepted, then shows the call error text resource
        /// together with the exception.
        /// </summary>
        public void onExecutionFailed(Exception e)
        {
            log.error("Execution has failed");
            task = null;
            ReportSdkProblemForm.ShowErrorDialog(AddinResources.ContextMenuButtonCall_ErrorText, e);
        }

        /// <summary>
        /// Clears the task without any dialog. The number of attempts is only logged.
        /// </summary>
        public void onExecutionStopped(int attempts)
        {
            log.warning("The task has been stopped after " + attempts + " attempts");
            task = null;
        }

        /// <summary>
        /// Clears the task so the next click starts a new chat. The result object is not used.
        /// </summary>
        public void onExecutionSucceeded(Object result)
        {
            log.info("chat request successfully completed");
            task = null;
        }
        #endregion
    }
}
