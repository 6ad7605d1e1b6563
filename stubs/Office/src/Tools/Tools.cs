// Stand-in for the VSTO runtime (Microsoft.Office.Tools): the add-in base class and custom task panes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    /// <summary>Base of an add-in's ThisAddIn. The host (Outlook, or whoever does its part) calls Connect and Disconnect.</summary>
    public class AddIn
    {
        public Microsoft.Office.Interop.Outlook.Application Application { get; protected set; }
        public CustomTaskPaneCollection CustomTaskPanes { get; } = new CustomTaskPaneCollection();
        public event EventHandler Startup;
        public event EventHandler Shutdown;

        /// <summary>The ribbon object Office asks the add-in for (GetCustomUI and the callbacks).</summary>
        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject() { return null; }

        /// <summary>Host side: load the add-in into the application; returns its ribbon object.</summary>
        public IRibbonExtensibility Connect(Microsoft.Office.Interop.Outlook.Application application)
        {
            Application = application;
            IRibbonExtensibility ribbon = CreateRibbonExtensibilityObject();
            Startup?.Invoke(this, EventArgs.Empty);
            return ribbon;
        }

        /// <summary>Host side: unload the add-in.</summary>
        public void Disconnect()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
            CustomTaskPanes.Clear();
        }
    }

    public class CustomTaskPane
    {
        internal CustomTaskPane(UserControl control, string title, object window)
        {
            Control = control;
            Title = title;
            Window = window;
        }
        public UserControl Control { get; }
        public string Title { get; }
        /// <summary>The Explorer or Inspector the pane belongs to (null: the active window).</summary>
        public object Window { get; }
        public int Width { get; set; } = 200;
        public MsoCTPDockPosition DockPosition { get; set; } = MsoCTPDockPosition.msoCTPDockPositionRight;
        public MsoCTPDockPositionRestrict DockPositionRestrict { get; set; }
        public bool Visible { get; set; }
    }

    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>
    {
        readonly List<CustomTaskPane> panes = new List<CustomTaskPane>();
        public int Count => panes.Count;
        public CustomTaskPane Add(UserControl control, string title, object window)
        {
            var pane = new CustomTaskPane(control, title, window);
            panes.Add(pane);
            return pane;
        }
        public void Clear() => panes.Clear();
        public IEnumerator<CustomTaskPane> GetEnumerator() => panes.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => panes.GetEnumerator();
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
}
