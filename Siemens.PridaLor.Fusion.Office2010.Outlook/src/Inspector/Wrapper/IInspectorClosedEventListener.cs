using Microsoft.Office.Interop.Outlook;
using System;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper
{
    /// <summary>
    /// Implementers receive the id of the inspector wrapper that closed.
    /// </summary>
    public interface IInspectorClosedEventListener
    {
        /// <summary>
        /// This method is called when a InspectorWrapper has been closed 
        /// </summary>
        void onInspectorClosed(Guid id);
    }
}
