using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.ContactCard.Wrapper
{
    /// <summary>
    /// Chat button on the contact card; like the call menu, it refreshes its address from the
    /// shared contact card wrapper on each callback.
    /// </summary>
    public class ContactCardChatButtonWrapper : ChatButtonWrapper
    {
        #region constructors

        public ContactCardChatButtonWrapper(string controlId)
            : base(controlId)
        {
        }

        #endregion

        /// <summary>
        /// Order matters: resolving sets the flag read by isMyOwnAddress.
        /// </summary>
        protected override void init()
        {
            ICommunicationAddress commAddress = ThisAddIn.getContactCardWrapper().resolveCommunicationAddress();
            base.setCommunicationAddress(commAddress);
            setIsMyOwn(ThisAddIn.getContactCardWrapper().isMyOwnAddress());
        }

        public override string getLabel()
        {
            // call init() to avoid moving the init call into interfaces and all other clients
            // of the interfaces.
            init();

            return base.getLabel();
        }

        public override bool isVisible()
        {
            // call init() to avoid moving the init call into interfaces and all other clients
            // of the interfaces.
            init();

            return base.isVisible();
        }
    }
}
