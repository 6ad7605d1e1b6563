/*
 * Base class for the Explorer context menu wrapper. The constructor logs, fetches the lifecycle
 * manager singleton, then calls the subclass's initialize. That override therefore runs before the
 * derived constructor body, and lifecycleManager is already set when it does. Subclasses supply
 * the address handling, which the context menu buttons call as detectCommunicationAddress followed
 * by resolveCommunicationAddress.
 */
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.ContextMenu
{
    public abstract class AbstractContextMenuWrapper : IContextMenuWrapper
    {

        protected static LogDispatcher log = LogDispatcher.Instance;

        protected PridaLorLifecycleManager lifecycleManager;
        #region des
        protected abstract void close();
        #endregion des

        #region ini
        public AbstractContextMenuWrapper()
        {
            log.info("Creating AbstractContextMenuWrapper");
            lifecycleManager = PridaLorLifecycleManager.getInstance();
            initialize();
        }

        protected abstract void initialize();
        #endregion ini

        #region Getter & Setter
        public PridaLorLifecycleManager getLifecycleManager()
        {
            return this.lifecycleManager;
        }
        public abstract ICommunicationAddress resolveCommunicationAddress();

        public abstract bool isMyOwnAddress();

        /// <summary>
        /// Among the context menu buttons here, only the chat button passes true; the call,
        /// conference and tell-me-when buttons pass false.
        /// </summary>
        public abstract void detectCommunicationAddress(bool chatButton);

        public abstract bool IsValidOutlookInspector();

        public abstract void CleanUpCommunicationAddress();
        #endregion Getter & Setter
    }
}
