// Stand-in for AddinExpress's Outlook regions (AddinExpress.OL): the form base class of a region.
using System;

namespace AddinExpress.OL
{
    /// <summary>A region shown in an Outlook explorer or inspector window; the host calls the Show/Hide/NewInspector methods.</summary>
    public class ADXOlForm : System.Windows.Forms.Form
    {
        public delegate void BeforeFormShow_EventHandler();
        public delegate void AfterFormShow_EventHandler();
        public delegate void ADXNewInspectorEventHandler(object sender, ADXNewInspectorEventArgs args);
        public delegate void ADXAfterFormHideEventHandler(object sender, ADXAfterFormHideEventArgs e);
        public class ADXAfterFormHideEventArgs : EventArgs { }
        public class ADXNewInspectorEventArgs : EventArgs
        {
            public ADXNewInspectorEventArgs(object inspectorObj) { InspectorObj = inspectorObj; }
            public object InspectorObj { get; }
        }

        public event BeforeFormShow_EventHandler ADXBeforeFormShow;
        public event AfterFormShow_EventHandler ADXAfterFormShow;
        public event ADXAfterFormHideEventHandler ADXAfterFormHide;
        public event ADXNewInspectorEventHandler ADXNewInspector;

        /// <summary>The Outlook Inspector the region is in, or null.</summary>
        public object InspectorObj { get; private set; }
        /// <summary>The Outlook Explorer the region is in, or null.</summary>
        public object ExplorerObj { get; private set; }

        /// <summary>Host side: show the region in an explorer or inspector window.</summary>
        public void ShowRegion(object explorerObj, object inspectorObj)
        {
            ExplorerObj = explorerObj;
            InspectorObj = inspectorObj;
            ADXBeforeFormShow?.Invoke();
            Visible = true;
            ADXAfterFormShow?.Invoke();
        }

        /// <summary>Host side: hide the region.</summary>
        public void HideRegion()
        {
            Visible = false;
            ADXAfterFormHide?.Invoke(this, new ADXAfterFormHideEventArgs());
        }

        /// <summary>Host side: the region was made for a newly opened inspector.</summary>
        public void RaiseNewInspector(object inspectorObj)
        {
            InspectorObj = inspectorObj;
            ADXNewInspector?.Invoke(this, new ADXNewInspectorEventArgs(inspectorObj));
        }
    }
}

namespace AddinExpress.Outlook
{
}
