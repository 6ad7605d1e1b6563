/*
 * Wraps one Outlook explorer window, giving it a Guid identity, a set of close listeners and the
 * shared lifecycle manager, while derived classes supply the version-specific initialize, close
 * and ribbon handling. The constructor hooks events and runs the derived initialize before it
 * fills in the folder name strings. When the explorer closes, only the wrapper flagged MainWrapper
 * tears down, notifying close listeners and stopping the lifecycle observer. A folder switch
 * handler redirects a selection of the add-in root folder to its call history subfolder.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Microsoft.Office.Core;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.Wrapper
{
    /// <summary>
    /// Class performing common functionalities independent on outlook version.
    /// </summary>
    public abstract partial class AbstractExplorerWrapper
    {
        protected static LogDispatcher log = LogDispatcher.Instance;

        object closeEventListenerLock;
        List<ICloseEventListener> closeEventListeners;
        Microsoft.Office.Interop.Outlook.Explorer explorer;
        /// <summary>
        /// Created fresh for each wrapper with Guid.NewGuid, so it tells wrappers apart in the
        /// logs, in ExplorerActivated and in every onExplorerClosed call.
        /// </summary>
        Guid id;
        protected PridaLorLifecycleManager lifecycleManager;
        /// <summary>
        /// Name of the add-in root folder, trailing space included; folder names are compared with
        /// string Equals, which is exact and case-sensitive, so the space has to match.
        /// </summary>
        protected const String elmerio_id_folder = "Elmerio ";
        private Application Application;


        private string strPridaLor;
        private String strCallHistory;
        private String strVoiceMailList;
        private String strConferenceList;
        private String strContactList;
        private String strTeam;
        private String strRules;
        private String strACL;
        private String strPresenceSettings;
        private string preview_folder;
        /// <summary>
        /// Set through MainWrapper; a wrapper without this flag only logs in Explorer_Close and
        /// skips the whole teardown.
        /// </summary>
        private bool _mainWrapper;

        /// <summary>
        /// Raised with this wrapper's id from ExplorerEvents_Activate; the null-conditional invoke
        /// makes it a no-op when nothing is subscribed.
        /// </summary>
        public event ExplorerWrapperEventDelegate ExplorerActivated;
        

        /// <summary>
        /// Constructor.
        /// </summary>
        public AbstractExplorerWrapper(Microsoft.Office.Interop.Outlook.Explorer explorer)
        {
            this.closeEventListenerLock = new object();
            this.id = Guid.NewGuid();
            log.info("Creating Explorer Wrapper #" + getId());

            // MyExplore_FolderSwitch uses this application object to reach the root folder of the
            // session's default store.
            this.Application = OutlookContext.getOutlookApplication();
            this.explorer = explorer;
            this.closeEventListeners = new List<ICloseEventListener>();
            this.explorer = explorer;
            this.lifecycleManager = PridaLorLifecycleManager.getInstance();
            // registerEvents and the abstract initialize run inside the base constructor, so a
            // derived override executes before the derived constructor body, and at that point the
            // folder name strings below are still null.
            this.registerEvents();
            this.initialize();

            // Folder names
            strPridaLor = elmerio_id_folder;
            strCallHistory = AddinResources.CallHistory;
            strVoiceMailList = AddinResources.VoiceMail;
            strConferenceList = AddinResources.ConferenceButton_Label;
            strContactList = AddinResources.ContactButton_Label;
            strRules = AddinResources.RulesMenu_Popup_Label;
            strTeam = AddinResources.TeamButton_Label;
            strACL = AddinResources.AccessControlButton_Label;
            strPresenceSettings = AddinResources.PresenceSettingsButton_Label;
        }

        /// <summary>
        /// Method retrieving outlook explorer object.
        /// </summary>
        public Microsoft.Office.Interop.Outlook.Explorer getExplorer()
        {
            return this.explorer;
        }

        public bool MainWrapper
        {
            get { return _mainWrapper; }
            set { _mainWrapper = value; }
        }


        /// <summary>
        /// Method retrieving id used to identify explorer wrapper objects.
        /// </summary>
        public Guid getId()
        {
            return this.id;
        }

        /// <summary>
        /// Method retriving lifecycle manager.
        /// </summary>
        public PridaLorLifecycleManager getLifecycleManager()
        {
            return this.lifecycleManager;
        }

        #region CloseEventListeners

        /// <summary>
        /// Method setting listener used to catch exit event.
        /// </summary>
        public void addCloseEventListener(ICloseEventListener listener)
        {
            // Adding is idempotent: null is ignored, and so is a listener already present
            // according to List.Contains, which uses Equals.
            lock (this.closeEventListenerLock)
            {
                if (listener != null && !this.closeEventListeners.Contains(listener))
                {
                    this.closeEventListeners.Add(listener);
                }
            }
        }

        /// <summary>
        /// Method removing listener used to catch exit event.
        /// </summary>
        public void removeCloseEventListener(ICloseEventListener listener)
        {
            lock (this.closeEventListenerLock)
            {
                // Removing null or a listener that was never added does nothing, because
                // List.Remove just returns false.
                this.closeEventListeners.Remove(listener);
            }
        }

        /// <summary>
        /// Method notifying corresponding explorer wrapper about outlook exit event.
        /// </summary>
        private void notifyCloseEventListener()
        {
            // Iterates over a snapshot, so a listener may call removeCloseEventListener from
            // inside onExplorerClosed without breaking the loop; a listener that throws is logged
            // and the rest are still called.
            foreach (ICloseEventListener listener in new List<ICloseEventListener>(this.closeEventListeners))
            {
                if (listener != null)
                {
                    try
                    {
                        listener.onExplorerClosed(this.getId());
                    }
                    catch (System.Exception ex)
                    {
                        log.error(ex.Message);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Explorer Close event.
        /// </summary>
        protected virtual void Explorer_Close()
        {
            log.debug("Explorer_Close - enter");
            log.debug("Closing Explorer Wrapper #" + this.id);
            // Steps run in a fixed order: events are unregistered, listeners are told, the
            // observer is stopped, and the derived close runs while the explorer reference is
            // still set, because the reference is cleared only at the end.
            if (this._mainWrapper)
            {
                this.unregisterEvents();
                this.notifyCloseEventListener();
                log.debug("Explorer_Close - StopLifeCycleObserver");
                this.StopLifeCycleObserver();
                this.close();
                this.explorer = null;
            }
            log.debug("Explorer_Close - leave");
        }

        /// <summary>
        /// Method stopping the lifecycle observer.
        /// </summary>
        private void StopLifeCycleObserver()
        {
            log.debug("StopLifeCycleObserver - enter");
            bool conmode = ExchangeServerEx.isConnectedEx();
            log.debug("Connection mode is " + conmode);
            try
            {
                // Errors from stopping the observer are logged and swallowed, so Explorer_Close
                // still goes on to call close and clear the explorer.
                if (this.lifecycleManager != null)
                {
                    log.debug("Stopping the observer");
                    this.lifecycleManager.stopLifecycleObserver();
                }
            }
            catch(System.Exception ex)
            {
                log.error("Stopping the observer error",ex);
            }

            log.debug("StopLifeCycleObserver - leave");
        }


        /// <summary>
        /// Explorer Activate event.
        /// </summary>
        private void ExplorerEvents_Activate()
        {
            this.ExplorerActivated?.Invoke(this.id);
        }


        /// <summary>
        /// Abstract method used for close.
        /// </summary>
        protected abstract void close();

        /// <summary>
        /// Abstract method used for initialization.
        /// </summary>
        protected abstract void initialize();

        /// <summary>
        /// WORKAROUND: Method used to switch to the Call History folder when the add-in root folder is selected in the navigation pane
        /// </summary>
        protected virtual void MyExplore_FolderSwitch()
        {
            log.debug("Switch Folder event " + this.id);

            // Both the call history folder and the add-in root folder enter this block, but only
            // selecting the root folder changes the selection, moving it to the strCallHistory
            // subfolder.
            if (explorer.CurrentFolder.Name.Equals(this.strCallHistory) ||
              explorer.CurrentFolder.Name.Equals(elmerio_id_folder))
            {
                Folder default_folder = null;
                Folder root = Application.Session.DefaultStore.GetRootFolder() as Folder;

                try
                {
                    // The path runs from the default store root to the folder named strPridaLor
                    // and then to its strCallHistory subfolder; if either folder is missing, the
                    // exception is logged, default_folder stays null and the selection is left
                    // unchanged.
                    default_folder = (root.Folders[this.strPridaLor] as Folder).Folders[this.strCallHistory] as Folder;
                }
                catch (System.Exception ex)
                {
                    log.error("Caught an unexpected Exception while open specific folder:  {0}", ex);
                }

                if (explorer.CurrentFolder.Name.Equals(elmerio_id_folder))
                {
                    if (default_folder != null)
                    {
                        explorer.CurrentFolder = default_folder;
                    }
                }
            }

            preview_folder = explorer.CurrentFolder.Name;
        }

        /// <summary>
        /// Each derived wrapper returns the ribbon control wrapper for the given IRibbonControl.
        /// </summary>
        public abstract RibbonControlWrapper.IRibbonControlWrapper getRibbonControlWrapper(IRibbonControl control);
    }
}
