using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.ContactCard.Wrapper
{
    /// <summary>
    /// Call menu on the contact card; it refreshes its address from the shared contact card wrapper
    /// before answering each ribbon callback.
    /// </summary>
    public class ContactCardCallMenuWrapper : CallMenuWrapper
    {
        #region constructors

        public ContactCardCallMenuWrapper(string controlId)
            : base(controlId, "contactCardControlGetImage", "contactCardControlClick")
        {
        }

        #endregion

        /// <summary>
        /// The address must be resolved before isMyOwnAddress is read, since resolving sets that
        /// flag.
        /// </summary>
        private void init()
        {
            ICommunicationAddress commAddress = ThisAddIn.getContactCardWrapper().resolveCommunicationAddress();
            setCommunicationAddress(commAddress);
            setIsMyOwn(ThisAddIn.getContactCardWrapper().isMyOwnAddress());
        }

        /// <summary>
        /// init runs here and in the other callbacks because Outlook may ask for any of them first.
        /// </summary>
        public override string getLabel()
        {
            // call init() to avoid moving the init call into interfaces and all other clients
            // of the interfaces.
            init();

            return AddinResources.Call;
        }

        public override bool isVisible()
        {
            // call init() to avoid moving the init call into interfaces and all other clients
            // of the interfaces.
            init();

            return base.isVisible();
        }

        public override System.Drawing.Bitmap getImage()
        {
            // call init() to avoid moving the init call into interfaces and all other clients
            // of the interfaces.
            init();

            return base.getImage();
        }
    }
}
