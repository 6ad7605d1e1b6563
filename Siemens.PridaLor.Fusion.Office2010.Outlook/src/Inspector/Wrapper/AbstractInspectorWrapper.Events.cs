using System;
using Microsoft.Office.Interop.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper
{
    public abstract partial class AbstractInspectorWrapper
    {
        /// <summary>
        /// Wraps an inspector Outlook has just created for an opened item. Item_Open runs when the
        /// inspector is first activated; its closing closes the wrapper and tells the listeners.
        /// </summary>
        protected AbstractInspectorWrapper(Microsoft.Office.Interop.Outlook.Inspector inspector)
        {
            setId(Guid.NewGuid());
            setInspector(inspector);
            lifecycleManager = PridaLorLifecycleManager.getInstance();
            ((InspectorEvents_10_Event)inspector).Activate += Inspector_FirstActivate;
            ((InspectorEvents_10_Event)inspector).Close += Inspector_Close;
            Initialize();
        }

        private void Inspector_FirstActivate()
        {
            ((InspectorEvents_10_Event)Inspector).Activate -= Inspector_FirstActivate;
            bool cancel = false;
            Item_Open(ref cancel);
        }

        private void Inspector_Close()
        {
            ((InspectorEvents_10_Event)Inspector).Close -= Inspector_Close;
            Close();
            notifyCloseEventListener();
        }
    }
}
