/*
 * Subscribes and unsubscribes the wrapper's explorer handlers as a pair.
 */
using Microsoft.Office.Interop.Outlook;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.Wrapper
{
    public abstract partial class AbstractExplorerWrapper
    {
        /// <summary>
        /// Hooks the explorer's close, activate and folder-switch events to this wrapper.
        /// </summary>
        private void registerEvents()
        {
            // The explorer's events are reached through the ExplorerEvents_10_Event interface,
            // hence the cast.
            ExplorerEvents_10_Event events = (ExplorerEvents_10_Event)this.explorer;
            events.Close += Explorer_Close;
            events.Activate += ExplorerEvents_Activate;
            events.FolderSwitch += MyExplore_FolderSwitch;
        }

        private void unregisterEvents()
        {
            // Removes the three handlers registerEvents adds, so the explorer stops calling this
            // wrapper.
            ExplorerEvents_10_Event events = (ExplorerEvents_10_Event)this.explorer;
            events.Close -= Explorer_Close;
            events.Activate -= ExplorerEvents_Activate;
            events.FolderSwitch -= MyExplore_FolderSwitch;
        }
    }
}
