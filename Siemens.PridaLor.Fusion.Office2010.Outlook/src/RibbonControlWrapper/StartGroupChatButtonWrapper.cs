/*
 * Ribbon button that opens a group chat with the people behind the selected Outlook items and, for
 * mail items, with their recipients. Each click runs init to resolve the selection, joins the
 * resulting chat or email addresses with semicolons and starts a ChatTask. The wrapper is the
 * task's execution listener. The task field also guards against a second request: a click while it
 * is set is rejected, and the three completion callbacks clear it. Configuration change
 * notifications reload the configuration and invalidate the control, and per-user media-state
 * updates are stored and also invalidate it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Tasks;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class StartGroupChatButtonWrapper : AbstractCommunicationButtonWrapper, TaskExecutionListener, Configuration.ConfigurationChangedListener
    {
        /// <summary>
        /// Subject of the first mail item in the selection, passed to ChatTask. init resets it to
        /// null, so each click takes it from the current selection.
        /// </summary>
        private string subject;

        private Configuration.IConfiguration configuration;

        /// <summary>
        /// Set while a chat request is outstanding. The failure, stop and success callbacks clear
        /// it, and so does an exception from construction or run.
        /// </summary>
        private ChatTask task;

        /// <summary>
        /// Last IsUCV11 value read from the client. It is null until the first read, which reads as
        /// false.
        /// </summary>
        private bool? isUCV11;

        /// <summary>
        /// Starts as two unknown media states and is replaced as a whole by
        /// onMediaStateForUserChanged.
        /// </summary>
        private MediaState[] mediaStates = new MediaState[] { UnknownMediaState.UNKNOWN_MEDIA_STATE_UNKNOWN, UnknownMediaState.UNKNOWN_MEDIA_STATE_UNKNOWN };

        private List<ICommunicationAddress> communicationAddresses = new List<ICommunicationAddress>();

        public StartGroupChatButtonWrapper(string controlId)
            : base(controlId)
        {
            log.debug("StartGroupChatButtonWrapper created: " + controlId);
            configuration = Configuration.ConfigurationManager.readConfiguration();
            // Registers this instance so onConfigurationChanged is called when the configuration
            // changes.
            Configuration.ConfigurationManager.addListener(this);
        }

        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.GROUP_CHAT_BUTTON;
        }

        public override bool isVisible()
        {
            // The configuration switch hides the button before the base class's visibility rule is
            // consulted.
            if (ConfigurationManager.getFeatureConfiguration().getInstantMessaging().isNoChatInRightClickEnabled())
            {
                return false;
            }
            return base.isVisible();
        }

        private bool isAlwaysChatable()
        {
            return ConfigurationManager.getFeatureConfiguration().getInstantMessaging().isAlwaysChatableEnabled();
        }

        public override bool isEnabled()
        {
            // Always enabled so every click reaches onClick. When the base reports disabled, init
            // resolves nothing, and the click ends in the no-chat message box.
            return true;
        }

        /// <summary>
        /// The result of isAlwaysChatable is discarded. Addresses are only resolved while the base
        /// reports enabled; otherwise the list stays empty.
        /// </summary>
        protected override void init()
        {
            isAlwaysChatable();
            List<ICommunicationAddress> list = null;
            try
            {
                communicationAddresses.Clear();
                subject = null;
                if (base.isEnabled())
                {
                    // The list is cleared above before resolveCommunicationAddresses runs, which adds
                    // mail recipients straight into communicationAddresses. Those recipients stay
                    // in the list even when they have no phone numbers.
                    list = resolveCommunicationAddresses();
                    if (list == null)
                    {
                        log.warning("communicationAddresses is null so conference disabled");
                        return;
                    }
                    foreach (ICommunicationAddress item in list)
                    {
                        // Null results from the per-item resolvers are filtered out here.
                        if (item != null)
                        {
                            communicationAddresses.Add(item);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                log.error("Caught an unexpected exception:  {0}", ex);
            }
        }

        public override string getLabel()
        {
            return AddinResources.Chat;
        }

        public override System.Drawing.Bitmap getImage()
        {
            if (IsUCV11)
            {
                return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionChatButtonNew;
            }
            return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionChatButton;
        }

        public bool IsUCV11
        {
            get
            {
                if (PridaLorLifecycleManager.getInstance().isPridaLorAvailable())
                {
                    log.debug("StartGroupChatButtonWrapper - Get IsUCV11 from ODC client");
                    isUCV11 = Siemens.NorsaRio.Sdk.Osc.Delegates.User.UserDelegateFactory.getInstance().getIsUCV11();
                }
                return isUCV11 == true;
            }
        }

        public override void onClick(IRibbonControl control)
        {
            log.debug("Try to start group chat");
            init();
            // Example: addresses "a", a blank one and "b" build "a;b;", and the trailing separator
            // is then cut to give "a;b".
            string addresses = "";
            foreach (ICommunicationAddress communicationAddress in communicationAddresses)
            {
                if (communicationAddress != null)
                {
                    // With the UseLyncForChat registry setting on, the email address is used;
                    // otherwise the chat address is. Null or whitespace results are skipped.
                    string address = Common.Tools.Registry.UseLyncForChat ? communicationAddress.getEmailAddress() : communicationAddress.getChatAddress();
                    if (!string.IsNullOrWhiteSpace(address))
                    {
                        addresses = addresses + address + ";";
                    }
                }
            }
            if (addresses.Length > 0 && addresses.EndsWith(";"))
            {
                addresses = addresses.Substring(0, addresses.Length - 1);
            }
            if (string.IsNullOrEmpty(addresses))
            {
                // Without any usable address a warning box is shown and no task is created.
                MessageBox.Show(AddinResources.RegionErrorNoChat, AddinResources.RegionErrorCahnnotStartChat, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (task == null)
            {
                try
                {
                    // Passing this makes the wrapper the task's listener, so one of the
                    // onExecution callbacks clears task once the request ends. If construction or
                    // run throws, task is cleared here so the next click can retry.
                    task = new ChatTask(addresses, subject, this);
                    task.run();
                }
                catch (System.Exception e)
                {
                    log.error("Exception during start a chat {0}", e);
                    task = null;
                }
            }
            else
            {
                log.debug("Request has already be sent, so click is rejected");
            }
        }

        /// <summary>
        /// Recipients of a mail item are built from the address book entry, using only its phone
        /// numbers and name, and skip the user's own entry. subject is set from the first mail item
        /// seen in the current selection.
        /// </summary>
        private List<ICommunicationAddress> resolveCommunicationAddresses()
        {
            List<ICommunicationAddress> list = new List<ICommunicationAddress>();
            Selection selection = get_explorer().Selection;
            if (selection.Count > 0)
            {
                foreach (object item in selection)
                {
                    try
                    {
                        ICommunicationAddressResolver communicationAddressResolver = CommunicationAddressResolverFactory.getCommunicationAddressResolver(item);
                        if (communicationAddressResolver != null)
                        {
                            try
                            {
                                ICommunicationAddress communicationAddress = communicationAddressResolver.resolve(PhoneNumber.FindMode.UNKNOWN, false);
                                if (!communicationAddressResolver.isMyOwnAddress())
                                {
                                    list.Add(communicationAddress);
                                }
                            }
                            catch (System.Exception ex2)
                            {
                                log.warning("an exception occurs during resolve an communicationAddress {0}", ex2);
                            }
                        }
                        else
                        {
                            log.warning("no responsible resolver found for item");
                        }
                        // Recipients are collected for every selected mail item, even when the
                        // item itself could not be resolved. The try/catch above covers only the
                        // item's resolution.
                        MailItem mailItem = item as MailItem;
                        if (mailItem != null)
                        {
                            foreach (object recipient in mailItem.Recipients)
                            {
                                // Each recipient is read through its AddressEntry. An exception
                                // here skips that item's remaining recipients and its subject.
                                AddressEntryAccessor addressEntryAccessor = new AddressEntryAccessor(((Recipient)recipient).AddressEntry);
                                if (!addressEntryAccessor.isMyOwn())
                                {
                                    ICommunicationAddress recipientAddress = new Siemens.NorsaRio.Sdk.Osc.Communication.CommunicationAddress(addressEntryAccessor.getPhoneNumbers(PhoneNumber.FindMode.UNKNOWN), null, null, null, addressEntryAccessor.getName());
                                    communicationAddresses.Add(recipientAddress);
                                }
                            }
                            if (subject == null)
                            {
                                subject = mailItem.Subject;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        log.warning("an Exception occurs during resolve data from an item {0}", ex);
                    }
                }
            }
            else
            {
                log.error("empty selection of items");
            }
            return list;
        }

        /// <summary>
        /// After a read failure the error is logged, the previous configuration stays in place and
        /// the control is not invalidated.
        /// </summary>
        public void onConfigurationChanged()
        {
            try
            {
                configuration = Configuration.ConfigurationManager.readConfiguration();
                invalidateControl();
            }
            catch (System.Exception e)
            {
                log.error("Error reading configuration {0}", e);
            }
        }

        /// <summary>
        /// Presence changes for a user are accepted and ignored.
        /// </summary>
        public void onPresenceStateForUserChanged(string userId, UserPresenceState userPresenceState)
        {
        }

        public void onMediaStateForUserChanged(string userId, MediaState[] mediaStates)
        {
            try
            {
                // Stores the new array and invalidates so Office re-queries the button.
                this.mediaStates = mediaStates;
                invalidateControl();
            }
            catch (System.Exception e)
            {
                log.error("unexpected exception during onMediaStateForUserChanged {0}", e);
            }
        }

        public void onExecutionFailed(System.Exception e)
        {
            log.error("Execution has failed");
            // task is cleared before the dialog, so the button accepts a new click while the error
            // is shown.
            task = null;
            ReportSdkProblemForm.ShowErrorDialog(AddinResources.ContextMenuButtonCall_ErrorText, e);
        }

        public void onExecutionStopped(int attempts)
        {
            log.warning("The task has been stopped after " + attempts + " attempts");
            // A stopped task is logged with its attempt count and cleared, and no dialog is shown.
            task = null;
        }

        public void onExecutionSucceeded(object result)
        {
            log.info("group chat request successfully completed");
            task = null;
        }
    }
}
