/*
 * Builds the ribbon dropdown that shows the user's current presence and lists the states they can
 * switch to. The constructor registers a nested adapter with the shared PresenceProvider. Each
 * presence-info event stores the new info, recomputes enabled through OnPresenceChanged and
 * invalidates the control, so Office asks again for the label, image and content. getContent
 * rebuilds the menu XML from scratch on every call. It recreates one PresenceButtonWrapper per
 * allowed state in ribbonControlWrappers, under the same ID as the generated button. Label and
 * image follow the provider's current state, not the stored info.
 */
using System;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.RibbonControls;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class PresenceMenuWrapper : AbstractLifecycleDependendRibbonControlContainerWrapper
    {
        /// <summary>
        /// Forwards provider events to the enclosing menu through the parent reference given at
        /// construction.
        /// </summary>
        private class MyPresenceEventAdapter : PresenceEventAdapter
        {
            protected static LogDispatcher log = LogDispatcher.Instance;

            private PresenceMenuWrapper parent;

            public MyPresenceEventAdapter(PresenceMenuWrapper parent)
            {
                this.parent = parent;
            }

            public override void onPresenceInfoChanged(UserPresenceInfo userPresenceInfo)
            {
                // The order is needed: the info must be stored before OnPresenceChanged reads its
                // status ID. Invalidation comes last, so Office re-queries with the updated
                // enabled flag.
                parent.userPresenceInfo = userPresenceInfo;
                parent.OnPresenceChanged();
                parent.invalidateControl();
            }
        }

        private PresenceProvider presenceProvider;

        private MyPresenceEventAdapter myPresenceEventAdapter;

        /// <summary>
        /// Last info received from the provider. It stays null until the first presence-info event,
        /// and OnPresenceChanged and createPresenceButtons both read its status ID.
        /// </summary>
        private UserPresenceInfo userPresenceInfo;

        public PresenceMenuWrapper(string controlId)
            : base(controlId)
        {
            presenceProvider = PresenceProvider.getInstance();
            myPresenceEventAdapter = new MyPresenceEventAdapter(this);
            // Registering in the constructor means the menu receives presence events from the
            // moment it exists.
            presenceProvider.addPresenceEventListener(myPresenceEventAdapter);
        }

        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.PRESENSE_STATE_MENU;
        }

        public override string getLabel()
        {
            string result = null;
            UserPresenceState userPresenceState = presenceProvider.getUserPresenceState();
            if (userPresenceState != null)
            {
                // Uses the same "PresenceState_<ID>" key and name fallback as
                // PresenceButtonWrapper.getLabel.
                result = AddinResources.ResourceManager.GetString("PresenceState_" + userPresenceState.getID(), AddinResources.Culture) ?? userPresenceState.getName();
            }
            return result;
        }

        public override System.Drawing.Bitmap getImage()
        {
            System.Drawing.Bitmap result = null;
            UserPresenceState userPresenceState = presenceProvider.getUserPresenceState();
            if (userPresenceState != null)
            {
                result = PresenceButtonWrapper.convertToImage(userPresenceState);
            }
            // When there is no current state, or convertToImage finds no bitmap, the offline image
            // is returned, so the menu always has an icon.
            return result ?? global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.PresenceStateOffline;
        }

        public override string getScreentip()
        {
            return AddinResources.PresenceMenu_Popup_Screentip;
        }

        public override string getSupertip()
        {
            return AddinResources.PresenceMenu_Popup_Supertip;
        }

        /// <summary>
        /// Recomputes availability first, then also disables the menu while the status ID is 1008.
        /// The order matters: the second line only narrows what onPridaLorAvailable set.
        /// </summary>
        public void OnPresenceChanged()
        {
            onPridaLorAvailable();
            enabled = enabled && userPresenceInfo.getUserPresenceStatus().getID() != 1008;
        }

        public override string getContent()
        {
            Menu menu = null;
            try
            {
                // Dropping the wrappers from the previous build lets states that are no longer
                // supported disappear. It also stops the IDs re-added below from colliding with
                // old entries.
                ribbonControlWrappers.Clear();
                menu = new Menu(controlId + ".MenuPresence");
                createPresenceButtons(menu);
                MenuSeparator ribbonControl = new MenuSeparator(controlId + ".MenuSeparatorPresence");
                menu.add(ribbonControl);
            }
            catch (Exception e)
            {
                // After a failure the error is logged and the menu built so far is still returned.
                // Only when the Menu constructor itself failed is menu null, and then null is
                // returned.
                log.error("Exception while creating presence buttons {0}", e);
            }
            return menu?.ToString();
        }

        private void createPresenceButtons(Menu menu)
        {
            UserPresenceState[] supportedUserPresenceStates = presenceProvider.getSupportedUserPresenceStates();
            // No state buttons are created while the status ID is 1008, matching the disable rule
            // in OnPresenceChanged. getContent still adds the separator.
            if (userPresenceInfo.getUserPresenceStatus().getID() != 1008 && supportedUserPresenceStates != null)
            {
                for (int i = 0; i < supportedUserPresenceStates.Length; i++)
                {
                    // IDs 1000, 1008, 1009 and 2007 are skipped with a debug log, and every other
                    // supported state gets a button.
                    if (supportedUserPresenceStates[i].getID() == 1000)
                    {
                        log.debug("OCS presence unknown should not be added to the presence menu");
                    }
                    else if (supportedUserPresenceStates[i].getID() == 1008)
                    {
                        log.debug("OCS presence offline should not be added to the presence menu");
                    }
                    else if (supportedUserPresenceStates[i].getID() == 1009)
                    {
                        log.debug("OCS presence InACall should not be added to the presence menu");
                    }
                    else if (supportedUserPresenceStates[i].getID() == 2007)
                    {
                        log.debug("OSC presence InACall should not be added to the presence menu");
                    }
                    else
                    {
                        string stateId = supportedUserPresenceStates[i].getID().ToString();
                        // The state ID is appended to the menu's control ID. For example, control
                        // "PresenceMenu" and state 2003 give "PresenceMenu2003". The same string
                        // keys the wrapper and names the Button, which ties the two together.
                        string buttonId = controlId + stateId;
                        ribbonControlWrappers.Add(buttonId, new PresenceButtonWrapper(buttonId, supportedUserPresenceStates[i], enabled: true));
                        // The Button is created without a static label. Label, image, tips, state
                        // and click all come through the callbacks set next.
                        Button ribbonControl = new Button(buttonId, null);
                        setButtonCallbacks(ribbonControl);
                        menu.add(ribbonControl);
                    }
                }
            }
        }

        private void setButtonCallbacks(Button button)
        {
            // Every generated button uses the same generic explorerControl* callback names.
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
