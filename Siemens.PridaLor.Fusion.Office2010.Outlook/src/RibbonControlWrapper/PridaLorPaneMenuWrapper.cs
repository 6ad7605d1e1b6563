/*
 * Builds the ribbon menu that lists the pane options, creating its XML anew on every getContent
 * call. The entries are chosen from limited mode, feature access checks, registry settings and
 * flags read from the user delegate. Each entry becomes a PridaLorPaneButtonWrapper, stored in
 * ribbonControlWrappers under a generated ID, plus a Button bound to one shared set of named
 * callbacks. The icon comes from a skin file when one exists, otherwise from an embedded resource.
 */
using System;
using System.Collections;
using System.IO;
using Microsoft.Office.Core;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.RibbonControls;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;
using ribbon=Siemens.PridaLor.Fusion.Office2010.RibbonControls;
using System.Drawing;
using CommonTools = Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class PridaLorPaneMenuWrapper : AbstractLifecycleDependendRibbonControlContainerWrapper
    {
        private bool? surveyEnable = null;
        private bool? isUCV11 = null;

        public PridaLorPaneMenuWrapper(string controlId) : base(controlId)
        {
            log.debug("Creating Menu for PridaLor Pane Options");
            // Marks the menu as allowed in limited mode; createPridaLorPaneButtons then leaves out
            // the entries that limited mode does not permit.
            this.allowOnLimitedMode = true;
        }

        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.PRIDALOR_PANE_MENU_FEATURE;
        }

        public override string getLabel()
        {
            return "";
        }

        public override string getScreentip()
        {
            return AddinResources.PridaLorPaneTooltip;
        }

        public override string getSupertip()
        {
            return AddinResources.PridaLorPaneTooltip;
        }

        public override Bitmap getImage()
        {
            Bitmap image = null;
            // Load the logo from the common skin directory if present
            string logoPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Vendorco\\Fusion\\skin\\logo_for_outlook_ribbon_64x64.png");
            // A logo file in the common application data skin folder takes precedence over the
            // embedded logo.
            if (File.Exists(logoPath))
            {
                image = (Bitmap)Bitmap.FromFile(logoPath);
            }
            else
            // Use the local logo
            {
                image = (global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.ElmerioRibbonLogo);
            }
            return image;
        }

        public override string getContent()
        {
            Menu menu = null;
            try
            {
                // The wrapper collection is emptied first because every call re-adds the same
                // button IDs.
                ribbonControlWrappers.Clear();
                menu = new Menu(controlId + ".MenuPridaLorPane");
                createPridaLorPaneButtons(menu);
            }
            catch (System.Exception e)
            {
                log.error("{0}", e);
            }

            // Null is returned when building the menu threw, since menu is then still null or the
            // exception was logged before the return.
            return menu != null ? menu.ToString() : null;
        }
        public override void finished() {}

        private void createPridaLorPaneButtons(Menu menu)
        {
            // Names are gathered first and turned into controls afterwards; the "-separator-"
            // entry stands for a separator, not a button.
            ArrayList buttonNames = new ArrayList();

            if (!IsLimitedMode)
            {
                buttonNames.Add("ExtendedViewContacts_button");
                buttonNames.Add("ExtendedViewCallHistory_button");

                if (FeatureAccessor.isFeatureAccessible(FEATUREIDS.CONFERENCE_FEATURE))
                {
                    buttonNames.Add("ExtendedViewConference_button");
                }
                // Each check of SurveyEnable queries the user delegate again rather than reusing
                // the cached field.
                if (this.SurveyEnable)
                {
                    buttonNames.Add("ExtendedViewSurveys_button");
                }
                // The voicemail entry needs the feature to be accessible and IsUCV11 to be false.
                if (FeatureAccessor.isFeatureAccessible(FEATUREIDS.VOICE_MAIL_FEATURE) && !this.IsUCV11)
                {
                    buttonNames.Add("ExtendedViewVoicemail_button");
                }
            }
            //Favorites/Contact List is always available even if the PridaLor services are down
            if (!Registry.IsPridaLorUcConnector)
            {
                // Add a separator
                buttonNames.Add("-separator-");
                // The separator is only added together with the contact list, so it never appears
                // without it.
                buttonNames.Add("ContactList_button");

            }
            else
            {
                log.debug("Using PridaLor UC Connector, do not add Favorites menu entry");
            }

            // The chat history entry needs full mode, chat not routed to Lync, and presence
            // accessible.
            if (!IsLimitedMode && !Registry.UseLyncForChat && FeatureAccessor.isFeatureAccessible(FEATUREIDS.PRESENCE_FEATURE))
            {
                buttonNames.Add("ChatHistory_button");
            }
            else
            {
                log.debug("Using Lync for chat, do not add Chat Board menu entry");
            }

            // Create the buttons
            foreach (string buttonName in buttonNames)
            {

                // All separators share the ID controlId plus ".MenuSeparator".
                if (buttonName.Equals("-separator-"))
                {
                    MenuSeparator separator = new MenuSeparator(controlId + ".MenuSeparator");
                    menu.add(separator);
                }
                else
                {
                    // Button IDs are the container ID plus the name with spaces turned into
                    // underscores, so controlId "Pane" and "ContactList_button" give
                    // "PaneContactList_button".
                    string buttonId = controlId + buttonName.Replace(' ', '_');
                    PridaLorPaneButtonWrapper paneButtonWrapper = new PridaLorPaneButtonWrapper(buttonName, buttonId, this, true);
                    ribbonControlWrappers.Add(buttonId, paneButtonWrapper);

                    Button button = new Button(buttonId, null);

                    this.setButtonCallbacks(button);

                    menu.add(button);
                }
            }
        }

        public bool SurveyEnable
        {
            get
            {
                log.debug("Get SurveyEnable from ODC client");
                surveyEnable = UserDelegateFactory.getInstance().getSurveyEnable();
                // A null reply from the user delegate counts as false.
                return (surveyEnable.HasValue && (bool)surveyEnable);
            }
        }

        public bool IsUCV11
        {
            get
            {
                log.debug("Get IsUCV11 from ODC client");
                isUCV11 = UserDelegateFactory.getInstance().getIsUCV11();
                // A null reply counts as false, so the voicemail entry can still be shown.
                return (isUCV11.HasValue && (bool)isUCV11);
            }
        }

        /// <summary>
        /// Every pane button gets the same named callback methods; each handles all buttons, told
        /// apart by control ID.
        /// </summary>
        private void setButtonCallbacks(Button button)
        {
            button.setGetVisibleCallback("explorerControlGetVisible");
            button.setGetEnabledCallback("explorerControlGetEnabled");
            button.setGetLabelCallback("explorerControlGetLabel");
            button.setGetDescriptionCallback("explorerControlGetDescription");
            button.setGetScreentipCallback("explorerControlGetScreentip");
            button.setGetSupertipCallback("explorerControlGetSupertip");
            button.setGetImageCallback("explorerControlGetImage");
            button.setOnActionCallback("explorerControlClick");
        }
    }
}
