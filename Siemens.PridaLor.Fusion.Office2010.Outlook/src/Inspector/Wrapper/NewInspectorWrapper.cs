using Microsoft.Office.Interop.Outlook;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper
{
    /// <summary>
    /// This class is registered to listen for the event of opening a new inspector window.
    /// </summary>
    internal class NewInspectorWrapper
    {
        /// <summary>
        /// The Outlook inspector.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Inspector inspector;

        /// <summary>
        /// The inspector events.
        /// </summary>
        private InspectorEvents_10_Event events;

        /// <summary>
        /// Occurs when the inspector is closed.
        /// </summary>
        public event System.EventHandler Close;
    }
}
