/*
 * Backs the right-click call menu. Each getContent request re-detects the communication address
 * through the add-in's context menu wrapper. The base call menu is rebuilt only when the email or
 * name differ from the cached pair. bInitialized and the two cached strings form that cache, and
 * clearing bInitialized forces a rebuild on the next request. When PridaLor is unavailable, the
 * menu is left as it is and the wrapper's address is cleaned up instead.
 */
using Fusion4Office.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using static Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.NorsaRio.Sdk.Osc.Common;
using System;
using static Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources;
using System.Drawing;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.ContextMenu
{
    class ContextMenuCallMenuWrapper : CallMenuWrapper
    {
        /// <summary>
        /// Cache of the last address used to build the menu; the strings count only while this flag
        /// is true.
        /// </summary>
        internal bool bInitialized = false;
        internal string communication_emailAddress = string.Empty;
        internal string communication_nameAddress = string.Empty;

        public ContextMenuCallMenuWrapper(string controlId) : base(controlId)
        {
            setImageCallback("explorerControlGetImage");
            setOnClickCallback("explorerControlClick");
        }

        private void init()
        {
            log.debug("Init right click Pridalor call menu");

            if (PridaLorLifecycleManager.getInstance().isPridaLorAvailable())
            {
                ThisAddIn.getContextMenuWrapper().detectCommunicationAddress(false);
                ICommunicationAddress communicationAddress = ThisAddIn.getContextMenuWrapper().resolveCommunicationAddress();

                if (communicationAddress == null)
                {
                    log.debug("communicationAddress is NULL, probably it is an external email");
                }

                // A cached empty email, a null address, or a changed email or name all trigger a
                // rebuild. A null address caches empty strings, so with an external sender every
                // later request rebuilds the menu until a resolvable address appears.
                if (bInitialized == true)
                {
                    if (string.IsNullOrEmpty(communication_emailAddress) ||
                        (communicationAddress == null) ||
                        !communication_emailAddress.Equals(communicationAddress.getEmailAddress()) ||
                        !communication_nameAddress.Equals(communicationAddress.getName()))
                    {
                        bInitialized = false;
                        log.debug("ContextMenuCallMenuWrapper - ReInit");
                    }
                }

                if (!bInitialized)
                {
                    bInitialized = true;
                    log.debug("Load current Communication address");

                    // Null maps to empty strings, so the Equals calls above never run on a null
                    // cached value.
                    communication_emailAddress = (communicationAddress == null) ? string.Empty : communicationAddress.getEmailAddress();
                    communication_nameAddress = (communicationAddress == null) ? string.Empty : communicationAddress.getName();

                    init(communicationAddress);

                    // Queried after detectCommunicationAddress above, so it refers to the same
                    // detected address.
                    setIsMyOwn(ThisAddIn.getContextMenuWrapper().isMyOwnAddress());
                    log.debug("Load current Communication address - loaded");
                }
            }
            else
            {
                log.debug("PridaLor is not avaiable. Can not evaluae phone numbers");
                ThisAddIn.getContextMenuWrapper().CleanUpCommunicationAddress();
            }
            log.debug("Init right click Pridalor call menu done");
        }

        public override string getLabel()
        {
            return PridaLorCall;
        }

        public override Bitmap getImage()
        {
            return RegionCallButton;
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

        public override string getContent()
        {
            // The refresh happens here, before base.getContent builds the content, so the content
            // reflects the address detected at that moment.
            init();
            return base.getContent();
        }
    }
}
