/*
 * Drives a button, described in the code as a context-menu entry, that turns a "tell me when"
 * notification on or off for one user. The user ID comes from a communication address passed to
 * setCommunicationAddress, or init_faster works it out from the item selected in the active
 * explorer. getLabel and getImage ask the shared static manager whether a notification is already
 * set for that ID and pick the activate or deactivate text and image to match. A click hands the
 * stored communicationAddress to the same manager. Configuration is read in the constructor and
 * read again on each change notification, and the control is then invalidated.
 */
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.Outlook.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using System;
using System.ComponentModel;
using System.Drawing;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// Keeps its state in the inherited communicationAddress and controlId fields plus the ID
    /// below, and registers itself for configuration changes when constructed.
    /// </summary>
    public class TellMeWhenButtonWrapper : AbstractCommunicationButtonWrapper, ConfigurationChangedListener
    {
        #region vars
        private IConfiguration configuration;
        /// <summary>
        /// Captured once when the type is initialised, so every button instance queries and toggles
        /// through the same Manager.
        /// </summary>
        private static Manager tmwManager = Manager.Instance;
        #endregion

        #region var decl
        /// <summary>
        /// The key for every state check: null or empty means no user is known, and the label and
        /// image then fall back to their defaults.
        /// </summary>
        protected string pridaLorUserId;
        protected PridaLorLifecycleManager lifecycleManager;
        #endregion

        #region c'tor

        /// <summary>
        /// Reads the configuration first, then registers for changes, and caches the lifecycle
        /// manager that isVisible needs for its limited-mode check.
        /// </summary>
        public TellMeWhenButtonWrapper(string controlId) : base(controlId)
        {
            // read Configuration
            configuration = ConfigurationManager.readConfiguration();
            ConfigurationManager.addListener(this);
            lifecycleManager = PridaLorLifecycleManager.getInstance();
        }

        #endregion

        #region methods

        /// <summary>
        /// Delegates to init, so a null address clears pridaLorUserId rather than keeping the ID of
        /// an earlier user.
        /// </summary>
        public override void setCommunicationAddress(ICommunicationAddress communicationAddress)
        {
            init(communicationAddress);
        }

        /// <summary>
        /// Works out pridaLorUserId from the single selected item in the active explorer, trying
        /// the item itself, then its raw sender address, then a resolved SMTP address. It does
        /// nothing when an ID is already set, and any exception is logged and swallowed, which
        /// leaves the ID as far as it got.
        /// </summary>
        protected void init_faster()
        {
            if (!string.IsNullOrEmpty(this.pridaLorUserId))
                return;

            // possibleSmtp holds whatever raw address the item offers, of any type; xAddress is
            // set only when that address is known to be SMTP or once it has been resolved further
            // down.
            string possibleSmtp = null;
            string xAddress = null;

            try
            {
                // find the pridaLorId
                using (var activeExplorer = new SafeCOMObject(Globals.ThisAddIn.Application.ActiveExplorer()))
                {
                    var explorer = activeExplorer.Explorer;
                    if (null != explorer)
                    {
                        using (var selectionObj = new SafeCOMObject(explorer.Selection))
                        {
                            var selection = selectionObj.Selection;
                            // Only a single selected item is handled; an empty or multiple
                            // selection leaves pridaLorUserId as it was.
                            if (null != selection && selection.Count == 1)
                            {
                                // Outlook collections are 1-based, so index 1 is the only selected
                                // item.
                                var firstItem = selection[1];
                                // The COM class name drives all three switches below; the as-casts
                                // just above give typed access, and at most one of them is
                                // non-null for a given item.
                                var className = TypeDescriptor.GetClassName(firstItem);

                                var mailitem = firstItem as Outlook.MailItem;
                                var appItem = firstItem as Outlook.AppointmentItem;
                                var meetingItem = firstItem as Outlook.MeetingItem;
                                var contactItem = firstItem as Outlook.ContactItem;
                                var exchangeUserItem = firstItem as Outlook.ExchangeUser;


                                // Resolved before any switch so both the address step and the
                                // later resolve step can use the appointment organizer.
                                Outlook.AddressEntry aeOrg = appItem == null ? null : appItem.GetOrganizer();

                                // First pass: ask the names cache about the item itself. A hit
                                // breaks out of the switch; a miss jumps to default, which also
                                // just leaves it, so both paths reach the check that follows.
                                switch (className)
                                {
                                    case @"MailItem":
                                        {
                                            pridaLorUserId = PridaLorNamesCache.Instance.getPridaLorID(mailitem);
                                            if (!string.IsNullOrEmpty(pridaLorUserId))
                                                break;
                                        }
                                        goto default;

                                    case @"AppointmentItem":
                                        {
                                            pridaLorUserId = PridaLorNamesCache.Instance.getPridaLorID(appItem);
                                            if (!string.IsNullOrEmpty(pridaLorUserId))
                                                break;
                                        }
                                        goto default;

                                    case @"MeetingItem":
                                        {
                                            pridaLorUserId = PridaLorNamesCache.Instance.getPridaLorID(meetingItem);
                                            if (!string.IsNullOrEmpty(pridaLorUserId))
                                                break;
                                        }
                                        goto default;

                                    case @"ContactItem":
                                        {
                                            pridaLorUserId = PridaLorNamesCache.Instance.getPridaLorID(contactItem);
                                            if (!string.IsNullOrEmpty(pridaLorUserId))
                                                break;
                                        }
                                        goto default;

                                    case @"ExchangeUser":
                                        {
                                            pridaLorUserId = PridaLorNamesCache.Instance.getPridaLorID(exchangeUserItem);
                                            if (!string.IsNullOrEmpty(pridaLorUserId))
                                                break;
                                        }
                                        goto default;

                                    default:
                                        break;
                                }

                                if (!string.IsNullOrEmpty(this.pridaLorUserId))
                                    return;
                                
                                // Second pass: take the raw sender or organizer address, marking
                                // it as SMTP only when the item reports that type.
                                switch(className)
                                {
                                    case @"MailItem":
                                        possibleSmtp = mailitem.SenderEmailAddress;

                                        // Example: an Exchange sender reports "EX" here, so
                                        // possibleSmtp gets the Exchange-style address while
                                        // xAddress stays null, and the resolve step further down
                                        // then runs.
                                        if (mailitem.SenderEmailType == @"SMTP")
                                        {
                                            xAddress = possibleSmtp;
                                        }
                                        break;

                                    case @"AppointmentItem":
                                        possibleSmtp = aeOrg.Address;

                                        // An organizer counts as SMTP when either its Type string
                                        // or its user-type enum says so.
                                        if (aeOrg.Type == @"SMTP" || aeOrg.AddressEntryUserType == Outlook.OlAddressEntryUserType.olSmtpAddressEntry)
                                        {
                                            xAddress = possibleSmtp;
                                        }
                                        break;

                                    case @"MeetingItem":
                                        possibleSmtp = meetingItem.SenderEmailAddress;

                                        if (meetingItem.SenderEmailType == @"SMTP")
                                        {
                                            xAddress = possibleSmtp;
                                        }
                                        break;

                                    case @"ContactItem":
                                        // For contacts the key passed to the cache in this step is
                                        // the item's EntryID, not an e-mail address.
                                        possibleSmtp = contactItem.EntryID;
                                        break;

                                    case @"ExchangeUser":
                                        possibleSmtp = exchangeUserItem.Address;
                                        break;

                                    default:
                                        break;
                                }
                                
                                // For a class that none of the cases match, possibleSmtp is still
                                // null when it is passed here.
                                pridaLorUserId = PridaLorNamesCache.Instance.getPridaLorID(possibleSmtp);

                                if (!string.IsNullOrEmpty(pridaLorUserId))
                                    return;

                                // we assume that in most cases exchange is used
                                // try it through address entry calls:
                                if (string.IsNullOrEmpty(xAddress))
                                {
                                    // Third pass: get an SMTP address for items whose raw address
                                    // was not already SMTP.
                                    switch (className)
                                    {
                                        case @"MailItem":
                                            xAddress = Fusion4Office.Outlook.Common.Cache.Instance.GetSmtpOfSender(mailitem);
                                            break;

                                        case @"AppointmentItem":
                                            xAddress = Fusion4Office.Outlook.Common.Cache.Instance.GetSmtpOfSender(appItem);
                                            break;

                                        case @"MeetingItem":
                                            xAddress = Fusion4Office.Outlook.Common.Cache.Instance.GetSmtpOfSender(meetingItem);
                                            break;

                                        case @"ContactItem":
                                            {
                                                // The ?? operator only skips null values, so an
                                                // empty Email1Address is taken as the result and
                                                // then rejected by the empty check below.
                                                xAddress = contactItem.Email1Address ?? contactItem.Email2Address ?? contactItem.Email3Address;
                                            }
                                            break;

                                        case @"ExchangeUser":
                                            xAddress = exchangeUserItem.PrimarySmtpAddress;
                                            break;

                                        default:
                                            break;
                                    }
                                }

                                // An empty or null address never reaches the cache, so
                                // pridaLorUserId keeps the value from the earlier lookups.
                                if (!String.IsNullOrEmpty(xAddress))
                                {
                                    pridaLorUserId = PridaLorNamesCache.Instance.getPridaLorID(xAddress);
                                }
                                
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // Any COM or cache failure ends here; whatever ID the earlier passes managed to
                // set is kept.
                AbstractLifecycleDependendRibbonControlWrapper.log.error("{0}", x);
            }
        }

        /// <summary>
        /// Stores the address, even null, in the inherited field that onClick later passes to the
        /// manager, and keeps the ID in step with it.
        /// </summary>
        protected void init(ICommunicationAddress communicationAddress)
        {
            this.communicationAddress = communicationAddress;
            if (communicationAddress != null)
            {
                this.pridaLorUserId = this.communicationAddress.getPridaLorAddress();
            }
            else
            {
                this.pridaLorUserId = null;
            }
        }

        /// <summary>
        /// The feature ID this wrapper answers for.
        /// </summary>
        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.FEATURE_CLICK_TO_TELLMEWHEN;
        }

        public override bool isVisible()
        {
            // Any exception during the check is logged and turns into "hidden".
            try
            {
                // ctx menu not visible in limitMode
                if (!lifecycleManager.LimiteMode && base.isVisible())
                {
                    return true;
                }
            }
            catch (Exception x)
            {
                AbstractLifecycleDependendRibbonControlWrapper.log.error("Caught an unexpected exception during evaluation of the visibility check. {0}", x);
            }
            // Reached in limited mode, when the base check says hidden, or after an exception.
            return false;
        }

        /// <summary>
        /// Always enabled; whether the button shows at all depends only on isVisible.
        /// </summary>
        public override bool isEnabled()
        {
            return true;
        }
        #endregion

        #region resources

        /// <summary>
        /// Falls back to the generic TellMeWhen text when no ID is known; only with an ID does it
        /// choose between the activate and deactivate labels.
        /// </summary>
        public override string getLabel()
        {
            string tmwContextActivateLabel = AddinResources.TellMeWhen;
            if (!string.IsNullOrEmpty(pridaLorUserId))
            {
                try
                {
                    // Check state of TMW for a PridaLor ID
                    if (tmwManager.isTMWSetForUser(pridaLorUserId))
                    {
                        // TMW is already set
                        tmwContextActivateLabel = AddinResources.TMWContextDeactivateLabel;
                    }
                    else
                    {
                        // TMW is not set yet
                        tmwContextActivateLabel = AddinResources.TMWContextActivateLabel;
                    }
                }
                catch (Exception)
                {
                    // The assignment comes after the failing call, so the label stays the generic
                    // TellMeWhen text.
                    AbstractLifecycleDependendRibbonControlWrapper.log.warning("Could not check TMW for the current entry");
                }
            }
            return tmwContextActivateLabel;
        }

        public override string getScreentip()
        {
            // The single space is returned only when GetString throws; for a missing resource name
            // it returns null, and so does this method.
            var scrTip = " ";
            try
            {
                // The resource name is formed from the control ID, so each control ID needs its
                // own entry ending in "Screentip".
                scrTip = AddinResources.ResourceManager.GetString(controlId + "Screentip");
            }
            catch (Exception x)
            {
                AbstractLifecycleDependendRibbonControlWrapper.log.error("Exception in callBack:  {0}", x);
            }
            return scrTip;
        }

        public override string getSupertip()
        {
            var supTip = " ";
            try
            {
                // Same lookup as the screentip, with the name ending in "Supertip".
                supTip = AddinResources.ResourceManager.GetString(controlId + "Supertip");
            }
            catch (Exception x)
            {
                AbstractLifecycleDependendRibbonControlWrapper.log.error("Exception in callBack:  {0}", x);
            }
            return supTip;
        }

        /// <summary>
        /// Uses IsNullOrWhiteSpace, unlike getLabel, so an ID made only of whitespace also gives
        /// the default image here.
        /// </summary>
        public override Bitmap getImage()
        {
            // Default image when no ID is known; it is the same image as the "not set" branch
            // below.
            var tmwImage = global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionTMWButton;
            if (!string.IsNullOrWhiteSpace(this.pridaLorUserId))
            {
                if (tmwManager.isTMWSetForUser(this.pridaLorUserId))
                {
                    return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionTMWButtonSet;
                }
                else
                {
                    return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionTMWButton;
                }
            }
            return tmwImage;
        }

        #endregion

        #region Click Handler

        /// <summary>
        /// Calls the parameterless init first, then passes the current communicationAddress, which
        /// may be null, to the shared manager.
        /// </summary>
        public override void onClick(Microsoft.Office.Core.IRibbonControl control)
        {
            init();
            tmwManager.handleTMWForUser(this.communicationAddress);
        }

        #endregion

        #region Misc
        /// <summary>
        /// Nothing to release when the control is finished.
        /// </summary>
        public override void finished() { }

        #endregion

        #region Implementation of ConfigurationChangedListener
        /// <summary>
        /// Reading the configuration and invalidating happen in one try block, so if the read
        /// throws, the control is not invalidated and the old configuration is kept.
        /// </summary>
        public void onConfigurationChanged()
        {
            try
            {
                this.configuration = ConfigurationManager.readConfiguration();
                // Called only after the new configuration has been stored, so callbacks that
                // follow see the updated values.
                invalidateControl();
            }
            catch (Exception x)
            {
                AbstractLifecycleDependendRibbonControlWrapper.log.error("Error reading configuration {0}", x);
            }
        }
        #endregion
    }
}
