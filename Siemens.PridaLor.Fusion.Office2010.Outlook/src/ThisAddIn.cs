/*
 * Starts and stops the add-in's managers together with Outlook and keeps static maps from each
 * Outlook explorer and inspector to its wrapper. Start-up hooks NewExplorer and NewInspector,
 * wraps the explorers already open, then shows the main explorer's regions. Each wrapper reports
 * its close back here by id, and that removes its map entry. Shutdown unhooks the events, disposes
 * the regions and stops the managers in reverse order of starting. The static getters let code
 * without a reference to the add-in reach the wrappers, the ribbon UI and the menu wrappers.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Managers;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles;
using Siemens.PridaLor.Fusion.Office2010.Outlook.ContactCard.Wrapper;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.ContextMenu;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.Wrapper;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization;
using OL = Microsoft.Office.Interop.Outlook;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook
{
    /// <summary>
    /// The add-in Outlook loads. Start-up starts the parts nothing else starts and keeps one wrapper
    /// for each explorer and inspector Outlook opens; the ribbon callbacks find their wrappers here.
    /// </summary>
    public partial class ThisAddIn : Microsoft.Office.Tools.AddIn, ICloseEventListener, IInspectorClosedEventListener, IPridaLorLifecycleEventListener
    {
        private static readonly global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;
        private static IRibbonUI ribbonUI;
        private static IContextMenuWrapper contextMenuWrapper;
        private static AbstractContactCardWrapper contactCardWrapper;
        /// <summary>
        /// Keyed by the Outlook object itself. addExplorer adds entries and onExplorerClosed
        /// removes them, and every access locks the dictionary; the inspector map below follows the
        /// same pattern.
        /// </summary>
        private static readonly Dictionary<OL.Explorer, AbstractExplorerWrapper> explorerWrappers = new Dictionary<OL.Explorer, AbstractExplorerWrapper>();
        private static readonly Dictionary<OL.Inspector, AbstractInspectorWrapper> inspectorWrappers = new Dictionary<OL.Inspector, AbstractInspectorWrapper>();
        private OL.Explorers explorers;
        private OL.Inspectors inspectors;
        /// <summary>
        /// Every region passed to showRegion, so that stopRegions can hide and dispose them at
        /// shutdown.
        /// </summary>
        private readonly List<AddinExpress.OL.ADXOlForm> regions = new List<AddinExpress.OL.ADXOlForm>();
        /// <summary>
        /// Set on the first availability, so groupwareStarted is reported only once per run.
        /// </summary>
        private bool groupwareStarted;

        public ThisAddIn()
        {
            // Set in the constructor, so Globals.ThisAddIn is available before Startup runs.
            Globals.ThisAddIn = this;
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            // The Outlook application is stored before any manager starts; SpeedDialForm, for
            // example, reads it back from OutlookContext.
            OutlookContext.setOutlookApplication(Application);
            SoftwareInstallManager.getInstance().start();
            PridaLorLifecycleManager.getInstance().start();
            // Registered right after the lifecycle manager starts, so onPridaLorAvailable can
            // report the groupware start.
            PridaLorLifecycleManager.getInstance().addLifecycleEventListener(this);
            ProviderManager.getInstance().start();
            SoftwareUpdateManager.getInstance().start();
            TellMeWhen.Manager.Instance.initializeObservationsAsync();

            contextMenuWrapper = ContextMenuWrapperFactory.getWrapper();
            contactCardWrapper = ContactCardWrapperFactory.getWrapper();

            explorers = Application.Explorers;
            // The collections are kept in fields, so shutdown unhooks the handlers from the same
            // objects they were attached to.
            explorers.NewExplorer += addExplorer;
            inspectors = Application.Inspectors;
            inspectors.NewInspector += addInspector;
            // Explorers that were open before the handler was hooked raise no NewExplorer, so each
            // one is wrapped here; the first one wrapped becomes the main wrapper.
            foreach (OL.Explorer explorer in explorers)
            {
                addExplorer(explorer);
            }
            startRegions();
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            explorers.NewExplorer -= addExplorer;
            inspectors.NewInspector -= addInspector;
            // Regions are removed first, before any manager stops.
            stopRegions();
            // The groupware stop is reported only while the desktop client is available, and
            // before the lifecycle manager is stopped below.
            if (PridaLorLifecycleManager.getInstance().isPridaLorAvailable()) PresenceAutomationManager.groupwareStopping();
            SoftwareUpdateManager.getInstance().stop();
            ProviderManager.getInstance().stop();
            PridaLorLifecycleManager.getInstance().stop(true);
            SoftwareInstallManager.getInstance().stop();
            // The maps are emptied last, after the New events are unhooked, so no new wrapper can
            // be added.
            lock (explorerWrappers) explorerWrappers.Clear();
            lock (inspectorWrappers) inspectorWrappers.Clear();
        }

        protected override IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Ribbon();
        }

        /// <summary>
        /// The first explorer's wrapper is the main one: its closing stops the lifecycle observer.
        /// </summary>
        private void addExplorer(OL.Explorer explorer)
        {
            AbstractExplorerWrapper wrapper = ExplorerWrapperFactory.getWrapper(explorer);
            lock (explorerWrappers)
            {
                // Example: with no explorer wrapped yet, Count is 0 and this wrapper is main; a
                // second explorer sees Count 1 and is not. If closing has emptied the map, the
                // next explorer becomes main again.
                wrapper.MainWrapper = explorerWrappers.Count == 0;
                // Indexer assignment replaces any wrapper already held for the same explorer.
                explorerWrappers[explorer] = wrapper;
            }
            wrapper.addCloseEventListener(this);
        }

        /// <summary>
        /// Only mail, contact and meeting inspectors get a wrapper.
        /// </summary>
        private void addInspector(OL.Inspector inspector)
        {
            // A null wrapper means this inspector's item kind is not handled, so nothing is stored
            // or shown.
            AbstractInspectorWrapper wrapper = AbstractInspectorWrapper.GetWrapperFor(inspector);
            if (wrapper == null)
            {
                return;
            }
            lock (inspectorWrappers) inspectorWrappers[inspector] = wrapper;
            wrapper.addCloseEventListener(this);
            // Only mail items get their own region, which is tracked in regions alongside the
            // explorer regions.
            if (inspector.CurrentItem is OL.MailItem)
            {
                Regions.FusionRegion region = new Regions.FusionRegion();
                region.RaiseNewInspector(inspector);
                showRegion(region, null, inspector);
            }
        }

        /// <summary>
        /// The regions of the main explorer: the Fusion bar above the reading pane and the web client.
        /// </summary>
        private void startRegions()
        {
            // Only the explorer that is active at start-up gets these regions; if there is none,
            // no explorer region is shown.
            OL.Explorer explorer = Application.ActiveExplorer();
            if (explorer != null)
            {
                showRegion(new Regions.FusionRegion(), explorer, null);
                showRegion(new Regions.webclientregion(), explorer, null);
            }
        }

        private void showRegion(AddinExpress.OL.ADXOlForm region, OL.Explorer explorer, OL.Inspector inspector)
        {
            // Added before it is shown, so shutdown still reaches a region whose ShowRegion call
            // threw.
            lock (regions) regions.Add(region);
            region.ShowRegion(explorer, inspector);
        }

        private void stopRegions()
        {
            lock (regions)
            {
                foreach (AddinExpress.OL.ADXOlForm region in regions)
                {
                    region.HideRegion();
                    // Each region is hidden before it is disposed; the list is then cleared, so a
                    // second call does nothing.
                    region.Dispose();
                }
                regions.Clear();
            }
        }

        public void onExplorerClosed(Guid id)
        {
            lock (explorerWrappers)
            {
                // Iterates over a copy, because entries are removed during the loop and removing
                // from the dictionary being enumerated would throw.
                foreach (KeyValuePair<OL.Explorer, AbstractExplorerWrapper> pair in new List<KeyValuePair<OL.Explorer, AbstractExplorerWrapper>>(explorerWrappers))
                {
                    // Matched by the wrapper's id, because the close reports only the id.
                    if (pair.Value.getId() == id) explorerWrappers.Remove(pair.Key);
                }
            }
        }

        public void onInspectorClosed(Guid id)
        {
            lock (inspectorWrappers)
            {
                foreach (KeyValuePair<OL.Inspector, AbstractInspectorWrapper> pair in new List<KeyValuePair<OL.Inspector, AbstractInspectorWrapper>>(inspectorWrappers))
                {
                    if (pair.Value.getId() == id)
                    {
                        inspectorWrappers.Remove(pair.Key);
                        // The inspector's region entry is dropped together with its wrapper.
                        Regions.FusionRegionManager.Instance.remove(pair.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Presence automation: Outlook (the groupware) counts as started once the desktop client is
        /// first available.
        /// </summary>
        public void onPridaLorAvailable()
        {
            if (!groupwareStarted)
            {
                groupwareStarted = true;
                PresenceAutomationManager.groupwareStarted();
            }
        }

        public void onPridaLorUnavailable()
        {
        }

        public void onLimitedModeChangedStatus()
        {
        }

        public static void setRibbonUI(IRibbonUI ui)
        {
            ribbonUI = ui;
        }

        public static IRibbonUI getRibbonUI()
        {
            return ribbonUI;
        }

        public static IContextMenuWrapper getContextMenuWrapper()
        {
            return contextMenuWrapper;
        }

        public static AbstractContactCardWrapper getContactCardWrapper()
        {
            return contactCardWrapper;
        }

        public static AbstractExplorerWrapper getExplorerWrapper(OL.Explorer explorer)
        {
            AbstractExplorerWrapper wrapper = null;
            // Returns null for a null explorer or for one that has no wrapper.
            if (explorer != null) lock (explorerWrappers) explorerWrappers.TryGetValue(explorer, out wrapper);
            return wrapper;
        }

        public static AbstractInspectorWrapper getInspectorWrapper(OL.Inspector inspector)
        {
            AbstractInspectorWrapper wrapper = null;
            if (inspector != null) lock (inspectorWrappers) inspectorWrappers.TryGetValue(inspector, out wrapper);
            return wrapper;
        }

        public bool IsOutlook2010()
        {
            // Outlook 2010 reports a version string that starts with "14.".
            return Application.Version.StartsWith("14.");
        }

        public bool IsOutlook2013()
        {
            return Ribbon.IsOutlook2013();
        }

        public bool IsOutlook2016()
        {
            return Ribbon.IsOutlook2016();
        }
    }

    /// <summary>
    /// The add-in's entry for code that has no reference to it.
    /// </summary>
    internal static class Globals
    {
        /// <summary>
        /// Set by the ThisAddIn constructor.
        /// </summary>
        internal static ThisAddIn ThisAddIn { get; set; }
    }
}
