/*
 * Backs the right-click conference button, using the same email-keyed cache as the chat and
 * tell-me-when buttons. It calls base.setCommunicationAddress only when the detected email
 * changes. Unlike the others, it refreshes the address in onClick, right before the base click
 * handling. It stays hidden unless conferencing voice/video is accessible and at least one item is
 * selected.
 */
using Fusion4Office.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using static Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources;
using System;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.ContextMenu
{
	public class ContextMenuConferenceButtonWrapper : ConferenceButtonWrapper
    {
        internal bool bInitialized = false;
        internal string communication_address = "";

        public ContextMenuConferenceButtonWrapper(string controlId) : base(controlId)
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
                // A cached empty email or a null address counts as changed. An external sender,
                // for example, causes setCommunicationAddress(null) on every init.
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
                log.debug("Conference menu - context menu");

                communication_address = (communicationAddress == null) ? string.Empty : communicationAddress.getEmailAddress();

                base.setCommunicationAddress(communicationAddress);

                setIsMyOwn(ThisAddIn.getContextMenuWrapper().isMyOwnAddress());
            }
        }

        public override string getLabel()
        {
            return MailInspectorButtonConferenceLabel;
        }

        public override bool isVisible()
        {
            //#786: Wenn Cache deaktiviert -> Sichtbarkeiten werden nicht gecached -> also immer abfragen.
            if (Cache.Instance.CachedMode == false)
            {
                return true;
            }

            //#759: Call PridaLorPlugin visible only for valid Outlook Inspector instances 
            if (ThisAddIn.getContextMenuWrapper().IsValidOutlookInspector())
            {
                // Either the right-click conference switch or a missing ConferencingVoiceVideo
                // feature hides the button before the base rules are consulted.
                if (ConfigurationManager.getFeatureConfiguration().getConference().isNoConferenceInRightClickEnabled() ||
                    FeatureAccessor.isFeatureAccessible(FEATUREIDS.ConferencingVoiceVideo) == false)
                {
                    return false;
                }

                // With an empty Explorer selection (Count 0), the button is hidden even if the
                // base would show it.
                return ((get_explorer().Selection.Count >= 1) && (base.isVisible()));
            }
            return false;
        }

        public override void onClick(Microsoft.Office.Core.IRibbonControl control)
        {
            // init runs outside the try, so an exception there propagates to the caller; only
            // failures in base.onClick are logged and swallowed.
            init();
            try
            {
                base.onClick(control);
            }
            catch (Exception ee)
            {
                log.error("Exception during conference dialog handling via context menu {0}", ee);
            }
        }
    }
}
