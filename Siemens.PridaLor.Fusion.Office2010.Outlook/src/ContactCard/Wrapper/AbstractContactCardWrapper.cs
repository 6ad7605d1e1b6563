/*
 * Defines the common shape of a contact card wrapper. The constructor takes the singleton
 * lifecycle manager and then runs the subclass's initialize step. Subclasses supply ribbon-control
 * lookup, address resolution and the own-address flag. The contact card field is set by subclasses
 * and read back through getContactCard.
 */
using Microsoft.Office.Core;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.ContactCard.Wrapper
{
    public abstract class AbstractContactCardWrapper
    {
        #region fields
        protected PridaLorLifecycleManager lifecycleManager;
        protected static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Stays null until a subclass stores a card; getContactCard returns it as it stands.
        /// </summary>
        protected IMsoContactCard contactCard;
        #endregion

        public AbstractContactCardWrapper()
        {
            log.info("Creating Contact Card Wrapper");
            lifecycleManager = PridaLorLifecycleManager.getInstance();
            // A virtual call from the base constructor, so the override runs before the subclass
            // constructor body and can rely only on fields set by initializers or above.
            initialize();
        }

        protected abstract void close();

        protected abstract void initialize();

        public PridaLorLifecycleManager getLifecycleManager()
        {
            return lifecycleManager;
        }

        public IMsoContactCard getContactCard()
        {
            return contactCard;
        }

        public abstract IRibbonControlWrapper getRibbonControlWrapper(IRibbonControl control);

        public abstract ICommunicationAddress resolveCommunicationAddress();

        /// <summary>
        /// Returns true, if the current communication address is my own application.
        /// </summary>
        /// <returns>true if my own Outlook addin</returns>
        public abstract bool isMyOwnAddress();
    }
}
