/*
 * Backs the right-click chat button. init re-detects the address, passing true unlike the other
 * context menu buttons, and pushes it to the base chat button only when the email differs from the
 * cached one. Visibility also honours a configuration switch that removes chat from the
 * right-click menu.
 */
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using static Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.ContextMenu
{
    class ContextMenuChatButtonWrapper : ChatButtonWrapper
    {
        /// <summary>
        /// Cached email of the last address passed to the base; unlike the call menu, the name is
        /// not compared here.
        /// </summary>
        internal bool bInitialized = false;
        internal string communication_address = "";

        public ContextMenuChatButtonWrapper(string controlId) : base(controlId)
        {
        }

        protected override void init()
        {
            ThisAddIn.getContextMenuWrapper().detectCommunicationAddress(true);
            ICommunicationAddress communicationAddress = ThisAddIn.getContextMenuWrapper().resolveCommunicationAddress();

            if (communicationAddress == null)
            {
                log.debug("communicationAddress is null. probably external email");
            }

            // An empty cache or a null address always forces reinitialization, so with an external
            // sender the base is reset on every init call.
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
                log.debug("Chat menu - context menu");

                communication_address = (communicationAddress == null) ? string.Empty : communicationAddress.getEmailAddress();

                // A null address is passed through as is; only the cached string is normalised to
                // empty.
                base.setCommunicationAddress(communicationAddress);

                setIsMyOwn(ThisAddIn.getContextMenuWrapper().isMyOwnAddress());
            }
        }

        public override string getLabel()
        {
            return MailInspectorButtonChatLabel;
        }

        public override bool isVisible()
        {
            //#786: Wenn Cache deaktiviert -> Sichtbarkeiten werden nicht gecached -> also immer abfragen.
            if (Fusion4Office.Outlook.Common.Cache.Instance.CachedMode == false)
            {
                return true;
            }

            //#759: Call PridaLorPlugin visible only for valid Outlook Inspector instances 
            if (ThisAddIn.getContextMenuWrapper().IsValidOutlookInspector())
            {
                // For a valid inspector, this configuration switch takes precedence over the base
                // visibility rules.
                if (ConfigurationManager.getFeatureConfiguration().getInstantMessaging().isNoChatInRightClickEnabled())
                {
                    return false;
                }
                return (base.isVisible());
            }
            return false;
        }
    }
}
