/*
 * Drives a ribbon button that starts an ad hoc conference, either from the current Outlook
 * selection or from one address stored earlier. onClick walks the explorer selection and collects
 * addresses. For each mail item it takes the sender and, when only one item is selected, the
 * recipients too: outside cached mode by resolving SMTP addresses through resolvers on a
 * Redemption session, in cached mode by building addresses straight from the address entries.
 * Contact items are resolved through their own resolver. The list goes to AdhocConferenceManager,
 * while onClickEx conferences only the address stored through setCommunicationAddress.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Managers;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;
using Exception = System.Exception;
using PhoneNumberFindMode = Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber.FindMode;

using Fusion4Office.Outlook.Common;
using Redemption;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    /// <summary>
    /// isVisible and isEnabled both return true here, so this button shows and stays clickable
    /// whatever the license or lifecycle state.
    /// </summary>
    public class ConferenceButtonWrapper : AbstractCommunicationButtonWrapper, ConfigurationChangedListener
    {
        /// <summary>
        /// Read at construction and replaced each time onConfigurationChanged runs.
        /// </summary>
        Configuration.IConfiguration configuration = null;
        /// <summary>
        /// Last answer from the client about UC V11. It stays null until the lifecycle manager
        /// first reports the service available, and it keeps its last value while the service is
        /// unavailable.
        /// </summary>
        private bool? isUCV11;

        public ConferenceButtonWrapper(string controlId)
            : base(controlId)
        {
            configuration = ConfigurationManager.readConfiguration();
            // Once registered, this wrapper receives onConfigurationChanged, which rereads the
            // configuration and invalidates the control.
            ConfigurationManager.addListener(this);
        }


        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.OUTLOOK_SHOW_QUICK_CONFERENCE;
        }

        public override void setCommunicationAddress(ICommunicationAddress communicationAddress)
        {
            // Hands off to init, which stores the address in the inherited field that onClickEx
            // later conferences.
            init(communicationAddress);
        }

        protected void init(ICommunicationAddress communicationAddress)
        {
            this.communicationAddress = communicationAddress;
            if (this.communicationAddress != null)
            {
                string[] logArgs = { this.communicationAddress.getPridaLorAddress() };
            }
        }

        public override bool isVisible()
        {
            return true;
        }

        public override bool isEnabled()
        {
            return true;
        }

        public override string getLabel()
        {
            // The English text is the fallback when the resource lookup throws; if the lookup
            // finds no entry, GetString returns null and that null is returned.
            string label = "Conference";
            try
            {
                // The lookup runs after this line, so the label logged is always the fallback
                // text.
                log.debug("get label of conference: " + label + " for culture " + AddinResources.Culture, new object[] { });
                label = AddinResources.ResourceManager.GetString("Conference", AddinResources.Culture);
            }
            catch (Exception ex)
            {
                log.error("Could not load Conference resoruce {0}", new object[] { ex });
            }
            return label;
        }

        public override string getScreentip()
        {
            // The key is the control id followed by "Screentip", so an id of "Conf" looks up
            // "ConfScreentip". Unlike getLabel, a lookup failure here is not caught.
            return AddinResources.ResourceManager.GetString(this.controlId + "Screentip");
        }

        public override string getSupertip()
        {
            return AddinResources.ResourceManager.GetString(this.controlId + "Supertip");
        }

        public override System.Drawing.Bitmap getImage()
        {
            System.Drawing.Bitmap image = null;
            try
            {
                // for 1000 we need a resized control for UC V11
                if (IsUCV11)
                {
                    image = (System.Drawing.Bitmap)AddinResources.ResourceManager.GetObject("ConferenceMediaPresence_1000_V11");
                }
                else
                {
                    image = (System.Drawing.Bitmap)AddinResources.ResourceManager.GetObject("ConferenceMediaPresence_1000");
                }
            }
            catch (Exception e)
            {
                log.debug("Exception in callBack:  {0}", new object[] { e });
            }
            return image;
        }

        /// <summary>
        /// Each read refreshes the stored flag from the user delegate while the service is
        /// available. Otherwise the last known answer is used, and a flag never filled reads as
        /// false.
        /// </summary>
        public bool IsUCV11
        {
            get
            {
                // for 1000 we need a resized control for UC V11
                if (PridaLorLifecycleManager.getInstance()
                        .isPridaLorAvailable())
                {
                    log.debug("Get IsUCV11 from ODC client", new object[] { });
                    isUCV11 = UserDelegateFactory.getInstance().getIsUCV11();
                }

                return isUCV11 != null && isUCV11.Value;
            }
        }

        /// <summary>
        /// Adds one attendee unless the entry is the user's own or the list already holds an
        /// address with the same display name. Duplicates are detected by name only.
        /// </summary>
        void addAtendee(AddressEntryAccessor addressEntryAccessor, List<ICommunicationAddress> communicationAddresses)
        {
            if (addressEntryAccessor.isMyOwn())
            {
                return;
            }

            if (communicationAddresses.Find((e) =>
            {
                return e.getName() == addressEntryAccessor.getName();
            }) != null)
            {
                return;
            }

            // The address carries every phone number of the entry plus its name; the three middle
            // arguments stay null.
            ICommunicationAddress communicationAddress = new CommunicationAddress(addressEntryAccessor.getPhoneNumbers(PhoneNumberFindMode.ALL), null, null, null, addressEntryAccessor.getName());
            communicationAddresses.Add(communicationAddress);
        }

        public override void onClick(IRibbonControl control)
        {
            try
            {
                log.debug(control.Id + " clicked", new object[] { });
                // Makes the splash screen open once, on the first mail or contact item, and be
                // stopped at the end only if it was opened.
                bool firstMailItem = false;
                Selection selection = this.explorer.Selection;
                // True when more than one item is selected. In that case only senders are
                // collected, not recipients.
                bool selecteOneMail = selection.Count > 1;
                if (selecteOneMail == true)
                {
                    log.debug("conference context menu: only adding email senders (not all recipients) because more than one email was selected", new object[] { });
                }

                List<ICommunicationAddress> communicationAddresses = new List<ICommunicationAddress>();
                // Items that are neither mail nor contact items add nothing.
                foreach (Object o in selection)
                {
                    if (o is MailItem)
                    {
                        if (firstMailItem == false)
                        {
                            SplashForm.ShowSplashScreen(AddinResources.AddContactsConferenceSplashText, 1000);
                            firstMailItem = true;
                        }
                        MailItem mail = o as MailItem;

                        if (!Fusion4Office.Outlook.Common.Cache.Instance.CachedMode)
                        {
                            // Non-cached mode looks each SMTP address up through a resolver
                            // instead of reading the Outlook address entry.
                            log.info("Resolve user by UC - find contact by mail procedure");

                            // 1. Sender                            
                            var addressCache = Fusion4Office.Outlook.Common.Cache.Instance.GetSmtpOfSender(mail);

                            log.debug("Creating RDO Session: new_RDOSession() (7)", new object[] { });
                            // A new Redemption session is created for each mail item and bound to
                            // Outlook's current MAPI session, so the resolvers work against the
                            // same profile.
                            RDOSession rdoSession = RedemptionLoader.new_RDOSession();
                            rdoSession.MAPIOBJECT = OutlookContext.getOutlookApplication().Session.MAPIOBJECT;

                            // If the sender's SMTP address is not valid, the sender is skipped,
                            // but the recipients below are still processed.
                            if (Fusion4Office.Outlook.Common.EmailUtils.IsValid(addressCache))
                            {
                                {
                                    log.debug(string.Format("Searching address ({0}) in UC all contacts", addressCache));

                                    var rcar = CommunicationAddressResolverFactory.getCommunicationAddressResolver(addressCache, rdoSession) as AbstractCommunicationAddressResolver;
                                    if (rcar != null)
                                    {
                                        // add contact as target
                                        communicationAddress = rcar.resolve(PhoneNumberFindMode.ALL, true);

                                        if (communicationAddress != null)
                                        {
                                            log.debug("Contact found in UC");
                                            communicationAddresses.Add(communicationAddress);
                                        }
                                    }
                                }
                            }

                            // 2. Recipients , only if not selected more than one email
                            if (!selecteOneMail)
                            {
                                // Each recipient with a valid SMTP address is resolved the same
                                // way as the sender, one resolver per recipient.
                                foreach (Recipient recipient in mail.Recipients)
                                {
                                    var recipientCache = Fusion4Office.Outlook.Common.Cache.Instance.GetSmtpOfRecipient(recipient);

                                    if (Fusion4Office.Outlook.Common.EmailUtils.IsValid(recipientCache))
                                    {
                                        {
                                            log.debug(string.Format("Searching address ({0}) in UC all contacts", recipientCache));

                                            var rcar = CommunicationAddressResolverFactory.getCommunicationAddressResolver(recipientCache, rdoSession) as AbstractCommunicationAddressResolver;
                                            if (rcar != null)
                                            {
                                                // add contact as target
                                                communicationAddress = rcar.resolve(PhoneNumberFindMode.ALL, true);

                                                if (communicationAddress != null)
                                                {
                                                    log.debug("Contact found in UC");
                                                    communicationAddresses.Add(communicationAddress);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // In cached mode, addresses come from the Outlook address entries
                            // through addAtendee, which drops the user's own entry and repeated
                            // names.
                            AddressEntryAccessor addressEntryAccessor = new AddressEntryAccessor(mail.Sender);
                            addAtendee(addressEntryAccessor, communicationAddresses);

                            if (!selecteOneMail)
                            {
                                foreach (object recipient in mail.Recipients)
                                {
                                    addressEntryAccessor = new AddressEntryAccessor(((Recipient)recipient).AddressEntry);
                                    if (!addressEntryAccessor.isMyOwn())
                                    {
                                        ICommunicationAddress communicationAddress = new CommunicationAddress(addressEntryAccessor.getPhoneNumbers(PhoneNumberFindMode.ALL), null, null, null, addressEntryAccessor.getName());
                                        // addAtendee checks the own entry again and also drops
                                        // names already collected from the sender or from earlier
                                        // recipients.
                                        addAtendee(addressEntryAccessor, communicationAddresses);
                                    }
                                }
                            }
                        }
                    }
                    // A contact is resolved with the mobile-or-home-or-work find mode and added
                    // without a duplicate check.
                    if (o is ContactItem)
                    {
                        if (firstMailItem == false)
                        {
                            SplashForm.ShowSplashScreen(AddinResources.AddContactsConferenceSplashText, 1000);
                            firstMailItem = true;
                        }
                        ContactItem contactItem = o as ContactItem;
                        ICommunicationAddress createCommunicationAddress = CommunicationAddressResolverFactory.getCommunicationAddressResolver(contactItem).resolve(PhoneNumberFindMode.MOBILE_OR_HOME_OR_WORK, false);
                        communicationAddresses.Add(createCommunicationAddress);
                    }
                }

                if (firstMailItem == true)
                {
                    SplashForm.Stop();
                }

                // The manager is called even when the list is empty, for example when nothing in
                // the selection could be resolved.
                AdhocConferenceManager adhocConferenceManager = new AdhocConferenceManager(communicationAddresses);
                adhocConferenceManager.createConference();
            }
            catch (Exception e)
            {
                // Stop is called even if no splash screen was shown. The user then sees the
                // exception message in the problem dialog.
                SplashForm.Stop();
                log.error("unexpected exception during handle onClick for conference button {0}", new object[] { e });
                ReportSdkProblemForm.ShowErrorDialog(e.Message);
            }
        }

        public override void onClickEx(IRibbonControl control)
        {
            try
            {
                log.debug(control.Id + " clicked without mail items", new object[] { });
                List<ICommunicationAddress> communicationAddresses = new List<ICommunicationAddress>();
                // The list holds only the stored address, which is null if setCommunicationAddress
                // was never called with a value.
                communicationAddresses.Add(communicationAddress);
                AdhocConferenceManager adhocConferenceManager = new AdhocConferenceManager(communicationAddresses);
                adhocConferenceManager.createConference();
            }
            catch (Exception e)
            {
                log.error("unexpected exception during handle onClickEx for conference button {0}", new object[] { e });
                ReportSdkProblemForm.ShowErrorDialog(e.Message);
            }
        }

        public override void finished()
        {
        }

        #region Implementation: ConfigurationChangedListener

        public void onConfigurationChanged()
        {
            try
            {
                // After a successful reread, the ribbon is asked to query this control's callbacks
                // again. If reading fails, the previous configuration stays in place.
                configuration = ConfigurationManager.readConfiguration();
                invalidateControl();
            }
            catch (Exception e)
            {
                log.error("Error reading configuration {0}", new object[] { e });
            }
        }

        #endregion
    }
}
