/*
 * Serves Outlook's ribbon extensibility: Outlook calls GetCustomUI with a ribbon ID, and the
 * matching XML declaration is read from this assembly's embedded resources. Outlook then calls the
 * public callbacks named in that XML. Each callback resolves a per-control wrapper and forwards
 * the request to it. There are three lookups: the add-in's contact card wrapper, the wrapper of
 * the currently active explorer, or the inspector wrapper found through the control's Context
 * window. Most callbacks log exceptions and return a fixed default. Resource names are built
 * lazily on the first GetCustomUI call, and the ad hoc conference selection limit is read in
 * Ribbon_Load.
 */
using Office = Microsoft.Office.Core;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.ContactCard.Wrapper;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.Wrapper;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using outlook = Microsoft.Office.Interop.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Properties;
using System.IO;
using System.Windows.Forms;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook
{
    /// <summary>
    /// Marked COM-visible because Office reaches the callbacks named in the returned ribbon XML
    /// through COM late binding. Each public callback here must therefore keep its exact name and
    /// parameter list to stay reachable.
    /// </summary>
    [ComVisible(true)]
    public class Ribbon : Office.IRibbonExtensibility
    {
        /// <summary>
        /// Static so that the static version checks at the end of the class log through the same
        /// dispatcher the instance callbacks use.
        /// </summary>
        protected static LogDispatcher log = LogDispatcher.Instance;
        PridaLorLifecycleManager lifecycleManager = PridaLorLifecycleManager.getInstance();
        /// <summary>
        /// Upper bound on selected items for which the ad hoc conference control may be enabled. It
        /// starts at 10 and is replaced in Ribbon_Load only when a configuration is returned. With
        /// the default, selecting 11 items disables the control, while 10 items still lets the
        /// wrapper decide.
        /// </summary>
        private int iMaxItemsForAdHocConfContextMenu = 10;

        #region Constructor

        /// <summary>
        /// Does nothing beyond the field initializers. The resource names are built lazily in
        /// GetCustomUI, and the configured item limit is read in Ribbon_Load.
        /// </summary>
        public Ribbon()
        {
        }

        #endregion

        /// <summary>
        /// Full manifest resource names for each ribbon XML, all filled together by
        /// prepareCustomUIResourceNames. They stay null when the deployment prefix is empty or
        /// preparation throws. getResourceText then finds no match for null, and GetCustomUI
        /// returns null for that ribbon.
        /// </summary>
        private string explorerRibbonSource;
        private string mailReadRibbonSource;
        private string meetingRibbonSource;
        private string contactRibbonSource;
        private string appointmentRibbonSource;
        private string contactCardRibbonSource;
        /// <summary>
        /// Set from the result of preparation; once true, GetCustomUI no longer rebuilds the names
        /// on entry. Preparation also reports true for an empty prefix. In that case the names
        /// remain null, and only the explorer branch tries again.
        /// </summary>
        private bool resourcesPrepared = false;

        /// <summary>
        /// This function returns the custom UI for the given id.
        /// </summary>
        /// <param name="ribbonID">The id of the ribbon that should be customized</param>
        /// <returns>The customization as a string.</returns>
        #region IRibbonExtensibility Members

        public string GetCustomUI(string ribbonID)
        {
            // Outlook receives the empty string for unlisted ribbon IDs and after a caught
            // exception. A listed ID whose resource cannot be matched yields null from
            // getResourceText instead.
            string customizationUI = string.Empty;
            try
            {
                // Each ribbon kind Outlook opens triggers its own call, so this log shows every
                // ribbon ID requested.
                log.info("Ribbon ID: '" + ribbonID + "'");

                // Names are built on the first call rather than in the constructor. A false
                // result, meaning preparation threw, leaves the flag unset so the next GetCustomUI
                // call retries.
                if (!resourcesPrepared)
                {
                    resourcesPrepared = prepareCustomUIResourceNames();
                }
                
                // Each Outlook ribbon ID selects one embedded XML declaration. The three meeting
                // request and response IDs share the meeting declaration, and
                // Microsoft.Mso.IMLayerUI selects the contact card declaration.
                switch (ribbonID)
                {
                    case "Microsoft.Outlook.Explorer":
                        // The explorer gets a second chance: if its name is still empty after the
                        // flag check, preparation runs again here and the name is read afterwards.
                        // The result of this call does not update resourcesPrepared.
                        if (string.IsNullOrEmpty(explorerRibbonSource))
                        {
                            prepareCustomUIResourceNames();
                        }
                        // Reads the whole explorer XML text. For an unmatched name this is null,
                        // which is then what Outlook receives.
                        customizationUI = getResourceText(explorerRibbonSource);

                        break;
                    case "Microsoft.Outlook.Mail.Read":
                        // Mail read windows get their own declaration, separate from the
                        // appointment and contact inspectors.
                        customizationUI = getResourceText(mailReadRibbonSource);
                        break;
                    case "Microsoft.Outlook.MeetingRequest.Read":
                    case "Microsoft.Outlook.Response.Read":
                    case "Microsoft.Outlook.Response.CounterPropose":
                        customizationUI = getResourceText(meetingRibbonSource);
                        break;
                    case "Microsoft.Outlook.Contact":
                        customizationUI = getResourceText(contactRibbonSource);
                        break;
                    case "Microsoft.Outlook.Appointment":
                        customizationUI = getResourceText(appointmentRibbonSource);
                        break;
                    case "Microsoft.Mso.IMLayerUI":
                        customizationUI = getResourceText(contactCardRibbonSource);
                        break;
                    default:
                        // Unlisted ribbons keep the empty-string result, so Outlook adds no custom
                        // controls to that ribbon.
                        log.debug("No customisation for ribbonID = " + ribbonID);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure in preparation or reading is logged and not rethrown. Outlook then
                // gets whatever customizationUI held before the exception, which is the empty
                // string unless an assignment had already completed.
                log.error("Exception during callback execution {0}", ex);

            }
            // The single exit point for every branch, including the catch.
            return customizationUI;
        }

        /// <summary>
        /// Outlook ribbon load
        /// </summary>
        /// <param name="ribbonUI"></param>
        public void Ribbon_Load(Office.IRibbonUI ribbonUI)
        {
            // Receives the IRibbonUI object for the loaded ribbon. It is handed to ThisAddIn
            // before the configuration is read, so it is stored even if reading the configuration
            // fails.
            log.info("RibbonUI: " + ribbonUI);
            ThisAddIn.setRibbonUI(ribbonUI);

            // Configuration is read again on every load. A null result keeps the current limit, so
            // the default of 10 survives a missing configuration.
            IConfiguration configuration = ConfigurationManager.readConfiguration();
            if (configuration != null)
            {
                // This limit is consulted only by startAdhocConferenceGetEnabled, against the
                // active explorer's selection count.
                iMaxItemsForAdHocConfContextMenu = configuration.getMaxItemsForAdHocConfContextMenu();
            }
        }

        #endregion

        /// <summary>
        /// Looks up an embedded resource by comparing the given name, ordinal and case-insensitive,
        /// with each manifest name of this assembly in turn. It returns the whole text of the first
        /// match. A stored name that differs from the embedded one only in letter case still
        /// matches; a null or unmatched name returns null.
        /// </summary>
        private static string getResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                // A null resourceName compares as unequal to every manifest name, so the loop ends
                // without a match.
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The using block disposes the reader, and the manifest stream it wraps is
                    // closed with it before the text is returned.
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {

                        if (resourceReader != null)
                        {
                            // The first matching manifest name wins; later names are not examined.
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            // Reached when no manifest name matches, which includes every case where the stored
            // name is still null.
            return null;
        }

        // ContactCard Ribbon callback functions block
        #region ContactCard

        public bool contactCardControlGetVisible(Office.IRibbonControl control)
        {
            // Defaults to hidden: the entry is not shown when there is no contact card wrapper, no
            // wrapper for this control, or an exception.
            bool isVisible = false;
            try
            {
                // The lookup runs before the null check on control below. For a null control it
                // simply returns null, so the warning branch is taken.
                IRibbonControlWrapper ribbonControlWrapper = getContactCardRibbonControlWrapper(control);

                if (control != null)
                {
                    // Logs the control id on each visibility query, which shows which contact card
                    // entries Outlook asks about.
                    log.debug(String.Format("Get visibility of button: {0}", control.Id));
                }
                if (ribbonControlWrapper != null)
                {
                    isVisible = ribbonControlWrapper.isVisible();
                }
                else
                {
                    // Reached when the contact card wrapper is missing or has no wrapper for this
                    // control.
                    log.warning("Could not get visibility of Contact Card menu entry");
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);

            }

            return isVisible;
        }

        /// <summary>
        /// Uses the same contact card lookup as the visibility callback. Without a wrapper, or on
        /// an exception, the entry is disabled.
        /// </summary>
        public bool contactCardControlGetEnabled(Office.IRibbonControl control)
        {
            bool isEnabled = false;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getContactCardRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    isEnabled = ribbonControlWrapper.isEnabled();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return isEnabled;
        }


        /// <summary>
        /// Returns null rather than an empty string when no wrapper is found. The ad hoc conference
        /// and inspector label callbacks default to empty strings instead.
        /// </summary>
        public string contactCardControlGetLabel(Office.IRibbonControl control)
        {
            string label = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getContactCardRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    label = ribbonControlWrapper.getLabel();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return label;
        }

        /// <summary>
        /// The description comes from the same contact card wrapper; it is null when none is found
        /// or an exception is logged.
        /// </summary>
        public string contactCardControlGetDescription(Office.IRibbonControl control)
        {
            string description = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getContactCardRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    description = ribbonControlWrapper.getDescription();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return description;
        }

        /// <summary>
        /// Screentip text from the control's wrapper, with null as the fallback.
        /// </summary>
        public string contactCardControlGetScreentip(Office.IRibbonControl control)
        {
            string screentip = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getContactCardRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    screentip = ribbonControlWrapper.getScreentip();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return screentip;
        }

        /// <summary>
        /// Supertip text from the wrapper. The local variable is named screentip but holds the
        /// supertip result.
        /// </summary>
        public string contactCardControlGetSupertip(Office.IRibbonControl control)
        {
            string screentip = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getContactCardRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    screentip = ribbonControlWrapper.getSupertip();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return screentip;
        }

        /// <summary>
        /// Bitmap from the wrapper, or null when no wrapper answers or an exception is logged.
        /// </summary>
        public Bitmap contactCardControlGetImage(Office.IRibbonControl control)
        {
            Bitmap image = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getContactCardRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    image = ribbonControlWrapper.getImage();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return image;
        }

        /// <summary>
        /// Forwards the click together with the control, so the wrapper can read its id or context.
        /// Nothing happens when no wrapper is found.
        /// </summary>
        public void contactCardControlClick(Office.IRibbonControl control)
        {
            IRibbonControlWrapper ribbonControlWrapper = getContactCardRibbonControlWrapper(control);
            try
            {
                if (ribbonControlWrapper != null)
                {
                    ribbonControlWrapper.onClick(control);
                }
            }
            catch (Exception ex)
            {
                log.error("Exception during callback execution {0}", ex);

            }
        }

        /// <summary>
        /// Get the content for a menu
        /// </summary>
        /// <param name="control">Ribbon control</param>
        /// <returns>Content of a menu as a string</returns>
        public string contactCardControlContainerGetContent(Office.IRibbonControl control)
        {
            // Null is returned when no wrapper exists and also when the wrapper is not a container
            // wrapper, because the as-cast below yields null for any other wrapper type.
            string content = null;
            try
            {
                IRibbonControlContainerWrapper ribbonControlContainerWrapper = getContactCardRibbonControlWrapper(control) as IRibbonControlContainerWrapper;
                if (ribbonControlContainerWrapper != null)
                {
                    content = ribbonControlContainerWrapper.getContent();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return content;
        }


        /*
         * Returns a collaboration ribbon control w.r.t. given IRibbonControl specific control id as string
         */
        private IRibbonControlWrapper getContactCardRibbonControlWrapper(Office.IRibbonControl control)
        {
            // Every contact card control is resolved through the single wrapper ThisAddIn returns,
            // not through the control's Context. A null control or a missing contact card wrapper
            // gives null, and each caller in the contact card region treats null as a reason to
            // keep its default.
            IRibbonControlWrapper ribbonControlWrapper = null;

            if (control != null)
            {
                AbstractContactCardWrapper contactCardWrapper = ThisAddIn.getContactCardWrapper();
                if (contactCardWrapper != null)
                {
                    // The contact card wrapper picks the control-specific wrapper from the whole
                    // IRibbonControl it is given.
                    ribbonControlWrapper = contactCardWrapper.getRibbonControlWrapper(control);
                }
            }
            return ribbonControlWrapper;
        }

        #endregion

        #region AdHocConference

        /// <summary>
        /// Ad hoc conference controls are resolved through the active explorer's wrapper, like the
        /// explorer callbacks below, rather than through the control's own window.
        /// </summary>
        public bool startAdhocConferenceGetVisible(Office.IRibbonControl control)
        {
            bool isVisible = false;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    isVisible = ribbonControlWrapper.isVisible();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the visibility {0}", ex);
            }
            return isVisible;
        }

        public string startAdhocConferenceGetLabel(Office.IRibbonControl control)
        {
            // Starts as an empty string, so a missing wrapper gives an empty label rather than
            // null.
            string label = "";
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    label = ribbonControlWrapper.getLabel();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the label {0}", ex);
            }
            return label;
        }

        /// <summary>
        /// The description defaults to null here, while the label and tips in this region default
        /// to empty strings.
        /// </summary>
        public string startAdhocConferenceGetDescription(Office.IRibbonControl control)
        {
            string description = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    description = ribbonControlWrapper.getDescription();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the description {0}", ex);
            }
            return description;
        }

        public string startAdhocConferenceGetScreentip(Office.IRibbonControl control)
        {
            string screenTip = "";
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    screenTip = ribbonControlWrapper.getSupertip();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the supertip {0}", ex);
            }
            return screenTip;
        }

        /// <summary>
        /// Supertip from the wrapper, or an empty string when none is found.
        /// </summary>
        public string startAdhocConferenceGetSupertip(Office.IRibbonControl control)
        {
            string screenTip = "";
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    screenTip = ribbonControlWrapper.getSupertip();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the supertip {0}", ex);
            }
            return screenTip;
        }

        /// <summary>
        /// Applies the selection-size limit before asking the wrapper. With the limit at 10,
        /// selecting 12 items returns false at once and the wrapper is never consulted. Selecting
        /// 10 items falls through, and the wrapper's isEnabled decides. With no active explorer or
        /// no selection, the limit check is skipped.
        /// </summary>
        public bool startAdhocConferenceGetEnabled(Office.IRibbonControl control)
        {
            bool isEnabled = false;

            // The active explorer is wrapped in a SafeCOMObject inside a using block, so that
            // object is disposed on every exit, including the early return below.
            using (SafeCOMObject selectionCOMObject = new SafeCOMObject(((outlook._Application)Globals.ThisAddIn.Application).ActiveExplorer()))
            {
                outlook.Explorer explorer = selectionCOMObject.Explorer;
                if (explorer != null)
                {
                    // The explorer's Selection gets its own disposable wrapper. It is nested, so
                    // it is disposed before the explorer's wrapper.
                    using (SafeCOMObject conversationSelectionCOMObject = new SafeCOMObject(explorer.Selection))
                    {
                        outlook.Selection selection = conversationSelectionCOMObject.Selection;
                        if (selection != null)
                        {
                            // adhoc conference button disabled when user selects more than configured items.
                            if (selection.Count > iMaxItemsForAdHocConfContextMenu)
                            {
                                log.debug("User selected more items than configured in 'maxItemsForAdHocConfContextMenu', AdHocConf button will not be showed on context menu.");
                                // Returning inside both using blocks still disposes both wrappers,
                                // and isEnabled is still false at this point.
                                return isEnabled;
                            }
                        }
                    }
                }
            }

            // Only reached when the selection is within the limit or could not be read.
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    isEnabled = ribbonControlWrapper.isEnabled();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the enabling {0}", ex);
            }
            return isEnabled;
        }

        /// <summary>
        /// Image for the conference control, or null when no wrapper is found.
        /// </summary>
        public Bitmap startAdhocConferenceGetImage(Office.IRibbonControl control)
        {
            Bitmap image = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    image = ribbonControlWrapper.getImage();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the image {0}", ex);
            }
            return image;
        }

        /// <summary>
        /// Forwards the click to the active explorer's wrapper for this control. Exceptions are
        /// logged and not rethrown.
        /// </summary>
        public void startAdhocConferenceButtonClick(Office.IRibbonControl control)
        {
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    ribbonControlWrapper.onClick(control);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when clicking the button {0}", ex);
            }
        }

        #endregion

        #region GroupChat

        /// <summary>
        /// Group chat controls use the same active-explorer lookup and fallbacks as the ad hoc
        /// conference ones: hidden, empty label and null description.
        /// </summary>
        public bool startGroupChatGetVisible(Office.IRibbonControl control)
        {
            bool isVisible = false;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    isVisible = ribbonControlWrapper.isVisible();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the visibility {0}", ex);


            }
            return isVisible;
        }

        /// <summary>
        /// An empty label comes back when the active explorer has no wrapper for this control.
        /// </summary>
        public string startGroupChatGetLabel(Office.IRibbonControl control)
        {
            string label = "";
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    label = ribbonControlWrapper.getLabel();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the label {0}", ex);


            }
            return label;
        }

        /// <summary>
        /// The description falls back to null, matching the ad hoc conference region.
        /// </summary>
        public string startGroupChatGetDescription(Office.IRibbonControl control)
        {
            string description = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    description = ribbonControlWrapper.getDescription();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the description {0}", ex);


            }
            return description;
        }

        public string startGroupChatGetScreentip(Office.IRibbonControl control)
        {
            string screenTip = "";
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    screenTip = ribbonControlWrapper.getSupertip();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the supertip {0}", ex);
            }
            return screenTip;
        }

        /// <summary>
        /// Supertip from the wrapper, or an empty string when none is found.
        /// </summary>
        public string startGroupChatGetSupertip(Office.IRibbonControl control)
        {
            string screenTip = "";
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    screenTip = ribbonControlWrapper.getSupertip();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the supertip {0}", ex);
            }
            return screenTip;
        }

        /// <summary>
        /// Unlike its ad hoc conference counterpart, this callback applies no selection-size limit;
        /// enabling depends only on the wrapper.
        /// </summary>
        public bool startGroupChatGetEnabled(Office.IRibbonControl control)
        {
            bool isEnabled = false;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    isEnabled = ribbonControlWrapper.isEnabled();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the enabling {0}", ex);
            }
            return isEnabled;
        }

        /// <summary>
        /// Bitmap from the active explorer's wrapper, or null.
        /// </summary>
        public Bitmap startGroupChatGetImage(Office.IRibbonControl control)
        {
            Bitmap image = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    image = ribbonControlWrapper.getImage();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the image {0}", ex);
            }
            return image;
        }

        /// <summary>
        /// Forwards the click to the wrapper; exceptions are logged and not rethrown.
        /// </summary>
        public void startGroupChatButtonClick(Office.IRibbonControl control)
        {
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    ribbonControlWrapper.onClick(control);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when clicking the button {0}", ex);
            }
        }
        #endregion

        #region Click to call

        #region methods used in Explorer.xml ribbon

        /// <summary>
        /// Determines if a WRBC ribbon control is visible
        /// </summary>
        /// <param name="control">Ribbon control</param>
        /// <returns>Detemines if a WRBC ribbon control is visible</returns>
        public bool explorerControlGetVisible(Office.IRibbonControl control)
        {
            // The control is hidden when the active explorer has no wrapper for it or when an
            // exception is logged.
            bool isVisible = false;
            try
            {
                // getRibbonControlWrapper returns the wrapper proper to the control id
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    isVisible = ribbonControlWrapper.isVisible();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return isVisible;
        }

        /// <summary>
        /// Determines if a WRBC ribbon control is enabled
        /// </summary>
        /// <param name="control">Ribbon control</param>
        /// <returns>Detemines if a WRBC ribbon control is enabled</returns>
        public bool explorerControlGetEnabled(Office.IRibbonControl control)
        {
            // Disabled by default in the same cases.
            bool isEnabled = false;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    isEnabled = ribbonControlWrapper.isEnabled();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return isEnabled;
        }

        /// <summary>
        /// Get the content for a menu
        /// </summary>
        /// <param name="control">Ribbon control</param>
        /// <returns>Content of a menu as a string</returns>
        public string explorerControlGetContent(Office.IRibbonControl control)
        {
            // The as-cast leaves null for wrappers that do not implement
            // IRibbonControlContainerWrapper, so only container controls produce menu content.
            string content = null;

            IRibbonControlContainerWrapper ribbonControlContainerWrapper = getRibbonControlWrapper(control) as IRibbonControlContainerWrapper;
            if (ribbonControlContainerWrapper != null)
            {
                content = ribbonControlContainerWrapper.getContent();
            }

            return content;
        }

        public string explorerControlGetLabel(Office.IRibbonControl control)
        {
            // Fixed caption for the add-in's explorer tab, used whenever the control id equals the
            // tab id tested below.
            const string PRIDALOR_FUSION_STR = "PridaLor";
            string label = null;

            try
            {
                // The caption assigned here lasts only until the wrapper lookup below. For other
                // ids, label stays null unless a wrapper answers.
                if (control.Id.Equals("ExplorerTabPridaLorFusion"))
                {
                    log.info("Setting PridaLor in the main explorer");
                    label = PRIDALOR_FUSION_STR;
                }

                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    label = ribbonControlWrapper.getLabel();
                }
                else
                {
                    // A missing wrapper is logged as an error here rather than at debug level, and
                    // label keeps its earlier value.
                    log.error("Invalid IRibbon found when setting the tab name: " + control.Id);
                }
            }
            catch (Exception ex)
            {
                // Logs the failing control id before the exception itself.
                log.error("explorerControlGetLabel error - control: "+control.Id.ToString());
                log.error("Exception during callback execution {0}", ex);

                // For the tab, an exception still yields the fixed caption, returned directly from
                // the catch.
                if (control.Id.Equals("ExplorerTabPridaLorFusion"))
                {
                    return PRIDALOR_FUSION_STR;
                }
            }

            // For the tab id, this runs after the try block and replaces any label set above with
            // the PridaLor text, so the tab gets that caption whether or not an exception was
            // caught.
            if (control.Id.Equals("ExplorerTabPridaLorFusion"))
            {
                label = PRIDALOR_FUSION_STR;
            }

            return label;
        }

        /// <summary>
        /// Description from the active explorer's wrapper, with null as the fallback.
        /// </summary>
        public string explorerControlGetDescription(Office.IRibbonControl control)
        {
            string description = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    description = ribbonControlWrapper.getDescription();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return description;
        }

        /// <summary>
        /// Screentip from the wrapper, with null as the fallback.
        /// </summary>
        public string explorerControlGetScreentip(Office.IRibbonControl control)
        {
            string screentip = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    screentip = ribbonControlWrapper.getScreentip();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return screentip;
        }

        /// <summary>
        /// Supertip from the wrapper; the local variable keeps the screentip name.
        /// </summary>
        public string explorerControlGetSupertip(Office.IRibbonControl control)
        {
            string screentip = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    screentip = ribbonControlWrapper.getSupertip();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return screentip;
        }

        /// <summary>
        /// Image from the wrapper, or null when none answers.
        /// </summary>
        public Bitmap explorerControlGetImage(Office.IRibbonControl control)
        {
            Bitmap image = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    image = ribbonControlWrapper.getImage();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return image;
        }

        public bool explorerControlGetShowImage(Office.IRibbonControl control)
        {
            // Defaults to true, so the image stays shown when no wrapper answers or an exception
            // is logged.
            bool showImage = true;

            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    showImage = ribbonControlWrapper.getShowImage();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return showImage;
        }

        public bool explorerControlGetShowLabel(Office.IRibbonControl control)
        {
            // Like the image flag, this defaults to showing the label.
            bool showLabel = true;

            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    showLabel = ribbonControlWrapper.getShowLabel();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return showLabel;
        }

        /// <summary>
        /// Forwards a plain button click to the active explorer's wrapper for this control.
        /// </summary>
        public void explorerControlClick(Office.IRibbonControl control)
        {
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    ribbonControlWrapper.onClick(control);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }
        }

        /// <summary>
        /// Checkbox action: forwards Outlook's new pressed state, together with the control, to the
        /// wrapper's two-argument onClick.
        /// </summary>
        public void explorerCheckBoxOnAction(Office.IRibbonControl control, bool isPressed)
        {
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    ribbonControlWrapper.onClick(control, isPressed);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }
        }

        /// <summary>
        /// Edit box change: forwards the entered text, together with the control, to the wrapper's
        /// onChange.
        /// </summary>
        public void explorerEditBoxOnChange(Office.IRibbonControl control, string text)
        {
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    ribbonControlWrapper.onChange(control, text);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }
        }

        /// <summary>
        /// Uses the wrapper's get_text and falls back to an empty string. explorerEditBoxGetText
        /// below calls getText instead and falls back to null.
        /// </summary>
        public string explorerControlGetText(Office.IRibbonControl control)
        {
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    return ribbonControlWrapper.get_text(control);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return "";
        }

        /// <summary>
        /// Item count for a list-style control. It is 0 when no wrapper answers, so the list shows
        /// no items.
        /// </summary>
        public int explorerControlGetItemCount(Office.IRibbonControl control)
        {
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    return ribbonControlWrapper.getItemCount();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return 0;
        }

        /// <summary>
        /// Passes both the id and the zero-based index of the chosen item, so the wrapper can use
        /// either one.
        /// </summary>
        public void explorerDropDownOnAction(Office.IRibbonControl control, string selectedId, int selectedIndex)
        {
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    ribbonControlWrapper.dropDownSelect(control, selectedId, selectedIndex);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }
        }

        /// <summary>
        /// The fallback of 0 selects the first item in the list.
        /// </summary>
        public int explorerControlGetSelectedItemIndex(Office.IRibbonControl control)
        {
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    return ribbonControlWrapper.getSelectedItemIndex(control);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return 0;
        }

        /// <summary>
        /// Item id for the zero-based index, asked for each index below the count from
        /// explorerControlGetItemCount. An empty string comes back when no wrapper answers.
        /// </summary>
        public string explorerControlGetItemID(Office.IRibbonControl control, int iIndex)
        {
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    return ribbonControlWrapper.getItemID(iIndex);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return "";
        }

        /// <summary>
        /// Label for the item at iIndex, with the same empty-string fallback as the id.
        /// </summary>
        public string explorerControlGetItemLabel(Office.IRibbonControl control, int iIndex)
        {
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    return ribbonControlWrapper.getItemLabel(iIndex);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return "";
        }

        /// <summary>
        /// Determines in CheckBox control is pressed
        /// </summary>
        /// <param name="control">Ribbon control</param>
        /// <returns>"True" if check box control was pressed, otherwise "false"</returns>
        public bool explorerCheckBoxIsPressed(Office.IRibbonControl control)
        {
            // Unchecked when no wrapper answers. The wrapper receives the control, so it can
            // report the state for each control separately.
            bool isPressed = false;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    isPressed = ribbonControlWrapper.isPressed(control);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return isPressed;
        }

        /// <summary>
        /// Gets the text value for EditBox control
        /// </summary>
        /// <param name="control">Ribbon control</param>
        /// <returns>Text of an edit box control</returns>
        public string explorerEditBoxGetText(Office.IRibbonControl control)
        {
            // The text is null when no wrapper answers; explorerControlGetText is the get_text
            // variant with an empty-string fallback.
            string text = null;

            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    text = ribbonControlWrapper.getText(control);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return text;
        }

        /// <summary>
        /// Get the content for a menu
        /// </summary>
        /// <param name="control">Ribbon control</param>
        /// <returns>Content of a menu as a string</returns>
        public string explorerControlContainerGetContent(Office.IRibbonControl control)

        {
            string content = null;

            try
            {
                // Uses the same container cast as explorerControlGetContent, here inside a try
                // whose exceptions are logged.
                IRibbonControlContainerWrapper ribbonControlContainerWrapper = getRibbonControlWrapper(control) as IRibbonControlContainerWrapper;
                if (ribbonControlContainerWrapper != null)
                {
                    content = ribbonControlContainerWrapper.getContent();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception during callback execution {0}", ex);
            }

            return content;

        }

        #endregion


        #endregion


        #region particularized wrapp method

        /*
         * Returns a collaboration ribbon control w.r.t. given IRibbonControl specific control id as string
         */
        private IRibbonControlWrapper getRibbonControlWrapper(Office.IRibbonControl control)
        {
            // Resolves through Outlook's currently active explorer rather than control.Context, so
            // explorer-ribbon callbacks are answered by the wrapper of whichever explorer is
            // active. The result is null when control is null, when there is no active explorer,
            // or when ThisAddIn has no wrapper for that explorer.
            IRibbonControlWrapper ribbonControlWrapper = null;

            if (control != null)
            {
                // The active explorer is held in a SafeCOMObject within a using block, so that
                // object is disposed even on the early return below.
                using (SafeCOMObject ribbonSeletionCOMObject = new SafeCOMObject(((outlook._Application)Globals.ThisAddIn.Application).ActiveExplorer()))
                {
                    outlook.Explorer explorer = ribbonSeletionCOMObject.Explorer;
                    if (explorer != null)
                    {
                        AbstractExplorerWrapper explorerWrapper = ThisAddIn.getExplorerWrapper(explorer);
                        if (explorerWrapper != null)
                        {
                            // The explorer wrapper picks the control-specific wrapper from the
                            // whole IRibbonControl.
                            ribbonControlWrapper = explorerWrapper.getRibbonControlWrapper(control);
                            return ribbonControlWrapper;
                        }
                        else
                        {
                            // No wrapper is registered for the active explorer; null is returned
                            // after the using block ends.
                            log.debug("Could not get the explorer wrapper");
                        }
                    }
                }
            }

            return ribbonControlWrapper;
        }

        #endregion

        #region methods used in Inspector.xml ribbon

        /// <summary>
        /// Inspector callbacks find their wrapper through the window in control.Context rather than
        /// through the active explorer, so each open item window answers for its own controls.
        /// </summary>
        public Bitmap inspectorButtonGetImage(Office.IRibbonControl control)
        {
            Bitmap image = null;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getInspectorRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    image = ribbonControlWrapper.getImage();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the image {0}", ex);
            }
            return image;
        }

        public string inspectorButtonGetScreentip(Office.IRibbonControl control)
        {
            // Every text callback in this region starts from an empty string, used when no
            // inspector wrapper answers or an exception is logged.
            string screentip = "";
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getInspectorRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    screentip = ribbonControlWrapper.getScreentip();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the screentip {0}", ex);
            }
            return screentip;
        }

        public string inspectorButtonGetSupertip(Office.IRibbonControl control)
        {
            string screentip = "";
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getInspectorRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    screentip = ribbonControlWrapper.getSupertip();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the supertip {0}", ex);
            }
            return screentip;
        }

        public string inspectorButtonGetDescription(Office.IRibbonControl control)
        {
            string description = "";
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getInspectorRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    description = ribbonControlWrapper.getDescription();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the description {0}", ex);
            }
            return description;
        }

        public string inspectorButtonGetLabel(Office.IRibbonControl control)
        {
            string label = "";
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getInspectorRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    label = ribbonControlWrapper.getLabel();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the label {0}", ex);
            }
            return label;
        }

        public bool inspectorButtonGetEnabled(Office.IRibbonControl control)
        {
            // Disabled when the inspector has no wrapper for this control id.
            bool isEnabled = false;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getInspectorRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    isEnabled = ribbonControlWrapper.isEnabled();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the enabling {0}", ex);
            }
            return isEnabled;
        }

        public bool inspectorButtonGetVisible(Office.IRibbonControl control)
        {
            // Hidden when the inspector has no wrapper for this control id.
            bool isVisible = false;
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getInspectorRibbonControlWrapper(control);
                if (ribbonControlWrapper != null)
                {
                    isVisible = ribbonControlWrapper.isVisible();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the visibility {0}", ex);
            }
            return isVisible;
        }

        /// <summary>
        /// Forwards the click, with the control, to the wrapper registered for this id in the
        /// control's inspector.
        /// </summary>
        public void inspectorButtonClick(Office.IRibbonControl control)
        {
            try
            {
                IRibbonControlWrapper ribbonControlWrapper = getInspectorRibbonControlWrapper(control);

                if (ribbonControlWrapper != null)
                {
                    ribbonControlWrapper.onClick(control);
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when clicking the button {0}", ex);
            }
        }

        public string inspectorButtonGetContent(Office.IRibbonControl control)
        {
            // The content is an empty string when the wrapper is missing or is not a container
            // wrapper.
            string content = "";
            try
            {
                IRibbonControlContainerWrapper ribbonControlContainerWrapper = getInspectorRibbonControlWrapper(control) as IRibbonControlContainerWrapper;
                if (ribbonControlContainerWrapper != null)
                {
                    content = ribbonControlContainerWrapper.getContent();
                }
            }
            catch (Exception ex)
            {
                // general exception handler
                log.error("Exception, when getting the content {0}", ex);
            }
            return content;
        }
        #endregion

        #region particularized wrapp method

        private AbstractInspectorWrapper getWrappedInspector(Office.IRibbonControl control)
        {
            if (control != null)
            {
                // For an inspector ribbon, Context holds the Inspector window. The as-cast yields
                // null for any other context object, and that value is passed on to
                // ThisAddIn.getInspectorWrapper unchanged.
                outlook.Inspector wrappedInspector = control.Context as outlook.Inspector;
                return ThisAddIn.getInspectorWrapper(wrappedInspector);
            }
            return null;
        }

        private IRibbonControlWrapper getInspectorRibbonControlWrapper(Office.IRibbonControl control)
        {
            IRibbonControlWrapper ribbonControlWrapper = null;

            AbstractInspectorWrapper inspectorWrapper = getWrappedInspector(control);
            if (inspectorWrapper != null)
            {
                // Inspector wrappers are keyed by the control id string, while the explorer and
                // contact card wrappers receive the whole control.
                ribbonControlWrapper = inspectorWrapper.getRibbonControlWrapper(control.Id);
            }

            return ribbonControlWrapper;
        }


        #endregion

        #region IRibbonExtensibility Members

        /// <summary>
        /// Prepares full resource names to custom UI declarations
        /// </summary>
        private bool prepareCustomUIResourceNames()
        {
            // Starts true and becomes false only on an exception. An empty prefix also returns
            // true but leaves every name unset. For example, with a prefix Abc on a version 16
            // Outlook, the explorer name ends in Explorer.Ribbons.AbcExplorer2013.xml and the mail
            // read name ends in Inspector.Ribbons.AbcMailRead.xml.
            bool success = true;
            try
            {
                // The deployment configuration is looked up from the OutlookDeployment resource
                // string. It supplies the prefix placed in front of every XML file name below.
                string deploymentName = DeploymentFactory.getDeploymentConfiguration(Properties.Resources.OutlookDeployment).getRibbonXMLDeclarationPrefix();
                if (!String.IsNullOrEmpty(deploymentName))
                {
                    // Version prefixes 15 and 16 both select the Explorer2013 declaration, and any
                    // other version uses Explorer.xml. Each check reads Application.Version again.
                    if (Ribbon.IsOutlook2013() || Ribbon.IsOutlook2016())
                    {
                        explorerRibbonSource = "Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.Ribbons." + deploymentName + "Explorer2013.xml";
                    }
                    else //2007, 2010
                    {
                        explorerRibbonSource = "Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.Ribbons." + deploymentName + "Explorer.xml";
                    }
                     
                    log.info("Read Ribbon declaration from resource " + explorerRibbonSource + ".");

                    // Inspector and contact card declarations carry no version suffix, so one file
                    // per item type serves every Outlook version.
                    appointmentRibbonSource = "Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Ribbons." + deploymentName + "Appointment.xml";
                    log.info("Read Ribbon declaration from resource " + appointmentRibbonSource + ".");

                    contactRibbonSource = "Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Ribbons." + deploymentName + "Contact.xml";
                    log.info("Read Ribbon declaration from resource " + contactRibbonSource + ".");

                    mailReadRibbonSource = "Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Ribbons." + deploymentName + "MailRead.xml";
                    log.info("Read Ribbon declaration from resource " + mailReadRibbonSource + ".");

                    meetingRibbonSource = "Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Ribbons." + deploymentName + "Meeting.xml";
                    log.info("Read Ribbon declaration from resource " + meetingRibbonSource + ".");

                    // The contact card declaration lives under the ContactCard namespace rather
                    // than the Inspector one.
                    contactCardRibbonSource = "Siemens.PridaLor.Fusion.Office2010.Outlook.ContactCard.Ribbons." + deploymentName + "ContactCard.xml";
                    log.info("Read Ribbon declaration from resource " + contactCardRibbonSource + ".");
                }
            }
            catch (Exception ex)
            {
                // Any exception here, including one from a version check, leaves the names
                // assigned so far and makes the method report failure.
                log.error("Caught an unexpected exception while preparing resource location for ribbon declarations. {0}", ex);
                success = false;
            }
            return success;
        }

        #endregion

        //is 2013 check for special frames
        public static bool IsOutlook2013()
        {
            // Compares the first two characters of Application.Version with 15, so 15.0 gives true
            // and 16.0 gives false. A version string shorter than two characters makes Substring
            // throw ArgumentOutOfRangeException. When called from prepareCustomUIResourceNames,
            // that exception is caught and makes preparation return false.
            bool isOutlook2013 = false;
            string versionNumber = Globals.ThisAddIn.Application.Version;
            log.debug("The current OLK version: " + versionNumber);
            versionNumber = versionNumber.Substring(0, 2);
            if (versionNumber.Equals("15")){
                log.debug("OLK 2013 detected");
                isOutlook2013 = true;
            }
            return isOutlook2013;
        }

        //is 2016 check for special frames
        public static bool IsOutlook2016()
        {
            // Applies the same test against 16, so 16.0 gives true. Like the check above, it logs
            // the full version at debug level on every call.
            bool isOutlook2016 = false;
            string versionNumber = Globals.ThisAddIn.Application.Version;
            log.debug("The current OLK version: " + versionNumber);
            versionNumber = versionNumber.Substring(0, 2);
            if (versionNumber.Equals("16"))
            {
                log.debug("OLK 2016 detected");
                isOutlook2016 = true;
            }
            return isOutlook2016;
        }
    }
}
