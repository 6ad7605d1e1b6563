/*
 * Ribbon button that starts an ad hoc conference with the contacts behind the items selected in
 * the Outlook explorer. On click it checks the base class's availability, shows a splash screen
 * while init resolves the selection, and hands the addresses that have phone numbers to
 * AdhocConferenceManager. Resolution first uses the per-item resolver from
 * CommunicationAddressResolverFactory. Outside cached mode, each resolved email address is then
 * resolved again through a Redemption RDO session, and those results replace the first pass if any
 * came back. A feature configuration switch controls visibility, and the IsUCV11 answer chooses
 * the image.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Managers;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication;

using Redemption;
using Fusion4Office.Outlook.Common;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class StartAdhocConferenceButtonWrapper : AbstractLifecycleDependendRibbonControlWrapper
    {
        /// <summary>
        /// Addresses for the next conference, refilled by init on every click. It keeps only
        /// entries with at least one phone number.
        /// </summary>
        private List<ICommunicationAddress> communicationAddresses = new List<ICommunicationAddress>();

        /// <summary>
        /// Last IsUCV11 value read from the client. It is null until the first read, which the
        /// property reports as false.
        /// </summary>
        private bool? isUCV11;

        public StartAdhocConferenceButtonWrapper(string controlId)
            : base(controlId)
        {
            log.debug("StartAdhocConferenceButtonWrapper created: " + controlId);
        }

        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.ADHOC_CONFERENCE_BUTTON;
        }

        public override bool isVisible()
        {
            // The configuration switch hides the button outright, before the base class's
            // visibility rule is consulted.
            if (ConfigurationManager.getFeatureConfiguration().getConference().isNoConferenceInRightClickEnabled())
            {
                return false;
            }
            return base.isVisible();
        }

        protected override void init()
        {
            List<ICommunicationAddress> list = null;
            List<PhoneNumber> phoneNumbers = null;
            try
            {
                communicationAddresses.Clear();
                list = resolveCommunicationAddresses();
                if (list == null)
                {
                    log.warning("communicationAddresses is null so conference disabled");
                    return;
                }
                foreach (ICommunicationAddress item in list)
                {
                    phoneNumbers = item.getPhoneNumbers();
                    // Entries with a null or empty phone-number list are dropped. A selection with
                    // no numbers leaves the list empty, and onClick still passes it to
                    // AdhocConferenceManager.
                    if (phoneNumbers != null && phoneNumbers.Count != 0)
                    {
                        communicationAddresses.Add(item);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception part-way through leaves communicationAddresses with whatever was
                // added before it.
                log.error("Caught an unexpected exception:  {0}", ex);
            }
        }

        public override bool isEnabled()
        {
            // Reporting enabled at all times lets every click reach onClick. There the real check,
            // base.isEnabled, shows an error dialog instead of starting a conference.
            return true;
        }

        public override string getLabel()
        {
            return AddinResources.Conference;
        }

        public override System.Drawing.Bitmap getImage()
        {
            if (IsUCV11)
            {
                return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionConferenceButtonNew;
            }
            return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionConferenceButton;
        }

        public bool IsUCV11
        {
            get
            {
                // The flag is re-read only while isPridaLorAvailable is true. Otherwise the last
                // value read is reused.
                if (PridaLorLifecycleManager.getInstance().isPridaLorAvailable())
                {
                    log.debug("ChatButtonWrapper - Get IsUCV11 from ODC client");
                    isUCV11 = Siemens.NorsaRio.Sdk.Osc.Delegates.User.UserDelegateFactory.getInstance().getIsUCV11();
                }
                return isUCV11 == true;
            }
        }

        public override void onClick(IRibbonControl control)
        {
            try
            {
                log.info("Start adhoc conference");
                if (!base.isEnabled())
                {
                    ReportSdkProblemForm.ShowErrorDialog(AddinResources.PridaLorButton_Screentip_Unavailable);
                    return;
                }
                SplashForm.ShowSplashScreen(AddinResources.AddContactsConferenceSplashText, 1000);
                // init catches its own exceptions, so Stop is reached after it and the splash
                // screen closes before the conference starts.
                init();
                SplashForm.Stop();
                new AdhocConferenceManager(communicationAddresses).createConference();
            }
            catch (System.Exception e)
            {
                // Failures in the availability check, the splash screen or conference creation end
                // here, and the exception message is shown to the user.
                log.error("unexpected exception during handle onClick for start adhoc conference button {0}", e);
                ReportSdkProblemForm.ShowErrorDialog(e.Message);
            }
        }

        private List<ICommunicationAddress> resolveCommunicationAddresses()
        {
            List<ICommunicationAddress> list = new List<ICommunicationAddress>();
            List<ICommunicationAddress> detailedAddresses = new List<ICommunicationAddress>();
            Microsoft.Office.Interop.Outlook.Explorer explorer = get_explorer();
            Selection selection = explorer.Selection;
            // An empty selection returns an empty list and logs an error.
            if (selection.Count > 0)
            {
                foreach (object item in selection)
                {
                    try
                    {
                        // Each item is resolved inside its own try, so a failing item only loses
                        // that item. Items with no resolver are logged and skipped.
                        ICommunicationAddressResolver communicationAddressResolver = CommunicationAddressResolverFactory.getCommunicationAddressResolver(item);
                        if (communicationAddressResolver != null)
                        {
                            try
                            {
                                ICommunicationAddress communicationAddress = communicationAddressResolver.resolve(PhoneNumber.FindMode.UNKNOWN, false);
                                // The address is resolved first and then dropped if the resolver
                                // reports it as the user's own.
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
                    }
                    catch (System.Exception ex)
                    {
                        log.warning("an Exception occurs during resolve data from an item {0}", ex);
                    }
                }
                // The second pass runs only when the Cache reports not cached mode. It resolves
                // each valid email address again, passing true as the second resolve argument.
                if (!Fusion4Office.Outlook.Common.Cache.Instance.CachedMode)
                {
                    #region Redemption.ASync

                    log.debug("Creating RDO Session: new_RDOSession() (8)");
                    var oRedemptionSession = RedemptionLoader.new_RDOSession();
                    // Handing over Outlook's MAPIOBJECT makes the RDO session use the session
                    // Outlook is already logged on with.
                    oRedemptionSession.MAPIOBJECT = explorer.Application.Session.MAPIOBJECT;
                    foreach (ICommunicationAddress ca in list)
                    {
                        if (EmailUtils.IsValid(ca.getEmailAddress()))
                        {
                            // The as-cast yields null for resolvers not derived from
                            // AbstractCommunicationAddressResolver, and such addresses get no
                            // detailed version.
                            var resolver = CommunicationAddressResolverFactory.getCommunicationAddressResolver(ca.getEmailAddress(), oRedemptionSession) as Common.Communication.AbstractCommunicationAddressResolver;
                            if (resolver != null)
                            {
                                resolver.setRightClick(false);
                                ICommunicationAddress ica = resolver.resolve(PhoneNumber.FindMode.UNKNOWN, true);
                                if (ica != null)
                                {
                                    detailedAddresses.Add(ica);
                                }
                            }
                        }
                    }
                    // Replacement is all or nothing. Example: three first-pass addresses, of which
                    // only one resolves in detail, return a list of one. If none resolve, the
                    // first-pass list is returned unchanged.
                    if (detailedAddresses.Count > 0)
                    {
                        list.Clear();
                        list = detailedAddresses;
                    }
                    #endregion
                }
            }
            else
            {
                log.error("empty selection of items");
            }
            return list;
        }
    }
}
