// Stand-in for Outlook (Microsoft.Office.Interop.Outlook): the in-memory application with its explorer and inspector windows.
using System;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Core.StandIn;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    /// <summary>
    /// An in-memory Outlook. A host creates it, fills Session's folders and address book, opens explorers
    /// (OpenExplorer), sets their selection (Explorer.Select) and opens items (item.Display()).
    /// </summary>
    public class OutlookApplication : Application
    {
        readonly OutlookExplorers explorers = new OutlookExplorers();
        readonly OutlookInspectors inspectors = new OutlookInspectors();
        OutlookExplorer activeExplorer;
        OutlookInspector activeInspector;

        public OutlookApplication(string userName = "Outlook User", string smtpAddress = "user@example.com", bool exchange = true)
        {
            Session = new OutlookSession(this, userName, smtpAddress, exchange);
        }

        public OutlookSession Session { get; }
        NameSpace _Application.Session => Session;
        public string Version { get; set; } = "16.0.0.0";
        public Explorers Explorers => explorers;
        public Inspectors Inspectors => inspectors;

        public NameSpace GetNamespace(string Type)
        {
            if (Type != "MAPI") throw new ArgumentException("Only the MAPI namespace exists: " + Type);
            return Session;
        }

        /// <summary>A new, unsaved item (Save puts it into the default folder of its kind).</summary>
        public object CreateItem(OlItemType ItemType)
        {
            switch (ItemType)
            {
                case OlItemType.olMailItem: return new OutlookMail(Session);
                case OlItemType.olAppointmentItem: return new OutlookAppointment(Session);
                case OlItemType.olContactItem: return new OutlookContact(Session);
                // Any value other than the first three gives a task, including casts such as
                // (OlItemType)5; the interop creates the kind asked for, for example a note for 5.
                default: return new OutlookTask(Session);
            }
        }

        public Explorer ActiveExplorer() => activeExplorer;
        public Inspector ActiveInspector() => activeInspector;

        /// <summary>Host side: opens a main window on a folder (raises NewExplorer).</summary>
        public OutlookExplorer OpenExplorer(MAPIFolder folder = null)
        {
            var explorer = new OutlookExplorer(this, folder ?? Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox));
            explorers.Add(explorer);
            explorers.RaiseNewExplorer(explorer);
            explorer.Activate();
            return explorer;
        }

        /// <summary>Host side: closes every window.</summary>
        public void Exit()
        {
            foreach (OutlookInspector inspector in inspectors) inspector.Close(OlInspectorClose.olDiscard);
            foreach (OutlookExplorer explorer in explorers) explorer.Close();
        }

        internal void Activated(OutlookExplorer explorer) => activeExplorer = explorer;
        internal void Activated(OutlookInspector inspector) => activeInspector = inspector;

        internal void Closed(OutlookExplorer explorer)
        {
            explorers.Remove(explorer);
            if (activeExplorer == explorer) activeExplorer = (OutlookExplorer)explorers.LastOrDefault();
        }

        internal void Closed(OutlookInspector inspector)
        {
            inspectors.Remove(inspector);
            if (activeInspector == inspector) activeInspector = (OutlookInspector)inspectors.LastOrDefault();
        }

        /// <summary>Opens an item in an inspector (item.Display()): raises the item's Open, then NewInspector.</summary>
        internal OutlookInspector Display(OutlookItem item)
        {
            var open = (OutlookInspector)inspectors.FirstOrDefault(i => i.CurrentItem == item);
            if (open != null) { open.Activate(); return open; }
            if (!item.RaiseOpen()) return null;
            var inspector = new OutlookInspector(this, item);
            inspectors.Add(inspector);
            inspectors.RaiseNewInspector(inspector);
            inspector.Activate();
            return inspector;
        }

        internal void CloseInspectorsOf(OutlookItem item)
        {
            foreach (OutlookInspector inspector in inspectors.Where(i => i.CurrentItem == item).ToList())
                inspector.CloseWindow();
        }
    }

    public class OutlookExplorers : ComList<Explorer>, Explorers
    {
        Explorer _Explorers.this[object Index] => Get(Index);
        public event ExplorersEvents_NewExplorerEventHandler NewExplorer;
        internal void RaiseNewExplorer(Explorer explorer) => NewExplorer?.Invoke(explorer);
    }

    public class OutlookInspectors : ComList<Inspector>, Inspectors
    {
        Inspector _Inspectors.this[object Index] => Get(Index);
        public event InspectorsEvents_NewInspectorEventHandler NewInspector;
        internal void RaiseNewInspector(Inspector inspector) => NewInspector?.Invoke(inspector);
    }

    public class OutlookSelection : ComList<object>, Selection
    {
        public OutlookSelection(object[] items) : base(null, items.ToList()) { }
        object Selection.this[object Index] => Get(Index);
    }

    public class OutlookExplorer : Explorer
    {
        readonly OutlookApplication application;
        MAPIFolder currentFolder;
        bool closed;

        internal OutlookExplorer(OutlookApplication application, MAPIFolder folder)
        {
            this.application = application;
            currentFolder = folder;
            Selection = new OutlookSelection(new object[0]);
        }

        public Application Application => application;
        public NameSpace Session => application.Session;
        public Selection Selection { get; private set; }

        public MAPIFolder CurrentFolder
        {
            get { return currentFolder; }
            set
            {
                if (value == null || value == currentFolder) return;
                currentFolder = value;
                Select();
                FolderSwitch?.Invoke();
            }
        }

        /// <summary>Host side: the user selects these items (raises SelectionChange).</summary>
        public void Select(params object[] items)
        {
            Selection = new OutlookSelection(items);
            SelectionChange?.Invoke();
        }

        /// <summary>Host side: the window gets the focus.</summary>
        public void Activate()
        {
            application.Activated(this);
            Activate_?.Invoke();
        }

        public void Close()
        {
            if (closed) return;
            closed = true;
            Close_?.Invoke();
            application.Closed(this);
        }

        event ExplorerEvents_10_ActivateEventHandler Activate_;
        event ExplorerEvents_10_CloseEventHandler Close_;
        event ExplorerEvents_10_ActivateEventHandler ExplorerEvents_10_Event.Activate { add { Activate_ += value; } remove { Activate_ -= value; } }
        event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event.Close { add { Close_ += value; } remove { Close_ -= value; } }
        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        public event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
    }

    public class OutlookInspector : Inspector
    {
        readonly OutlookApplication application;
        readonly OutlookItem item;
        bool closed;

        internal OutlookInspector(OutlookApplication application, OutlookItem item)
        {
            this.application = application;
            this.item = item;
        }

        public Application Application => application;
        public NameSpace Session => application.Session;
        public object CurrentItem => item;
        public CommandBars CommandBars { get; } = new OfficeCommandBars();

        /// <summary>Host side: the window gets the focus.</summary>
        public void Activate()
        {
            application.Activated(this);
            Activate_?.Invoke();
        }

        /// <summary>Closes the window: the item's Close event first (it may cancel), then the inspector's.</summary>
        public void Close(OlInspectorClose SaveMode) => item.Close(SaveMode);

        internal void CloseWindow()
        {
            if (closed) return;
            closed = true;
            Close_?.Invoke();
            application.Closed(this);
        }

        event InspectorEvents_10_ActivateEventHandler Activate_;
        event InspectorEvents_10_CloseEventHandler Close_;
        event InspectorEvents_10_ActivateEventHandler InspectorEvents_10_Event.Activate { add { Activate_ += value; } remove { Activate_ -= value; } }
        event InspectorEvents_10_CloseEventHandler InspectorEvents_10_Event.Close { add { Close_ += value; } remove { Close_ -= value; } }
    }
}
