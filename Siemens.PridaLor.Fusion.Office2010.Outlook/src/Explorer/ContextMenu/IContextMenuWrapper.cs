/*
 * Declares what a context-menu wrapper must expose: its lifecycle manager, plus finding,
 * resolving, checking as one's own and clearing a communication address.
 */
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.ContextMenu
{
    public interface IContextMenuWrapper
    {
        PridaLorLifecycleManager getLifecycleManager();

        ICommunicationAddress resolveCommunicationAddress();

        bool isMyOwnAddress();

        void detectCommunicationAddress(bool chatButton);

        bool IsValidOutlookInspector();

        void CleanUpCommunicationAddress();
    }
}
