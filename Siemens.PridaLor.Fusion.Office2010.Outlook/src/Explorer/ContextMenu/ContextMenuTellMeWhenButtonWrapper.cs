/*
 * Backs the right-click tell-me-when button with an email-keyed cache. It calls base.init with the
 * detected address only when that email changes or the cache is empty or the address null. The
 * label comes from the base after init_faster runs. With caching on, visibility follows the base
 * rules for a valid inspector.
 */
using Fusion4Office.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.ContextMenu
{
    class ContextMenuTellMeWhenButtonWrapper : TellMeWhenButtonWrapper
    {
        /// <summary>
        /// Cached email of the last address passed to base.init; a null address is cached as empty,
        /// so the next call reinitializes.
        /// </summary>
        internal bool bInitialized = false;
        internal string communication_address = "";

        public ContextMenuTellMeWhenButtonWrapper(string controlId) : base(controlId)
        {
        }

        protected override void init()
        {
            ThisAddIn.getContextMenuWrapper().detectCommunicationAddress(false);
            ICommunicationAddress communicationAddress = ThisAddIn.getContextMenuWrapper().resolveCommunicationAddress();

            if (communicationAddress == null)
            {
                log.debug("communicationAddress is null. probably external email");
            }

            if (bInitialized == true)
            {
                if (string.IsNullOrEmpty(communication_address) ||
                    (communicationAddress == null) ||
                    !communication_address.Equals(communicationAddress.getEmailAddress()))
                {
                    bInitialized = false;
                }
            }

            if (!bInitialized)
            {
                bInitialized = true;
                log.debug("Tell-me-when menu - context menu");

                communication_address = (communicationAddress == null) ? string.Empty : communicationAddress.getEmailAddress();

                // base.init receives the address object itself, which may be null.
                base.init(communicationAddress);

                setIsMyOwn(ThisAddIn.getContextMenuWrapper().isMyOwnAddress());
            }
        }

        public override string getLabel()
        {
            // init_faster is called on every label request, ahead of base.getLabel.
            init_faster();
            return base.getLabel();
        }

        public override bool isVisible()
        {
            //#786: Wenn Cache deaktiviert -> Sichtbarkeiten werden nicht gecached -> also immer abfragen.
            if (Cache.Instance.CachedMode == false)
            {
                return true;
            }

            //#759: Call PridaLorPlugin visible only for valid Outlook Inspector instances 
            return ThisAddIn.getContextMenuWrapper().IsValidOutlookInspector() && (base.isVisible());
        }
    }
}
