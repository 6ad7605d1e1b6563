/*
 * Puts one Outlook ribbon button behind each presence state the user can pick. The button shows
 * that state's localized name and icon, and a click asks the shared PresenceProvider to switch the
 * user to it. The label is looked up in the add-in resources under a key built from the state ID,
 * and falls back to the state's own name. The icon comes from the static convertToImage, which
 * PresenceMenuWrapper also calls for its own image. PresenceMenuWrapper creates these buttons each
 * time it rebuilds its content, and the state is fixed at construction.
 */
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Microsoft.Office.Core;
using System.Drawing;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class PresenceButtonWrapper : AbstractLifecycleDependendRibbonControlWrapper
    {
        /// <summary>
        /// The state this button stands for, set once in the constructor. A null state makes
        /// getLabel and getImage return null.
        /// </summary>
        private UserPresenceState userPresenceState;

        private PresenceProvider presenceProvider;

        public PresenceButtonWrapper(string controlId, UserPresenceState userPresenceState)
            : base(controlId)
        {
            this.userPresenceState = userPresenceState;
            presenceProvider = PresenceProvider.getInstance();
        }

        public PresenceButtonWrapper(string controlId, UserPresenceState userPresenceState, bool enabled)
            : this(controlId, userPresenceState)
        {
            // Overwrites the inherited enabled flag after the two-argument constructor has run.
            // The presence menu always passes true.
            this.enabled = enabled;
        }

        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.PRESENSE_STATE_MENU;
        }

        public override string getLabel()
        {
            string result = null;
            if (userPresenceState != null)
            {
                // Example: a state with ID 2001 looks up "PresenceState_2001". If the resource set
                // has no such string, GetString returns null and the state's getName() is used.
                result = AddinResources.ResourceManager.GetString("PresenceState_" + userPresenceState.getID(), AddinResources.Culture) ?? userPresenceState.getName();
            }
            return result;
        }

        public override Bitmap getImage()
        {
            Bitmap result = null;
            if (userPresenceState != null)
            {
                result = convertToImage(userPresenceState);
            }
            return result;
        }

        public override void onClick(IRibbonControl control)
        {
            log.info("Set User Presence State to " + userPresenceState);
            presenceProvider.setUserPresenceState(userPresenceState);
        }

        public static Bitmap convertToImage(UserPresenceState userPresenceState)
        {
            // IDs 2000 to 2007 map to bitmaps in Properties.Resources, and 2005 and 2007 share the
            // Busy image. Any other ID falls through to the default branch.
            int iD = userPresenceState.getID();
            switch (iD)
            {
                case 2000:
                    return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.PresenceStateOffline;
                case 2001:
                    return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.PresenceStateAvailable;
                case 2002:
                    return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.PresenceStateDoNotDisturb;
                case 2003:
                    return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.PresenceStateBeRightBack;
                case 2004:
                    return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.PresenceStateUnavailable;
                case 2005:
                    return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.PresenceStateBusy;
                case 2006:
                    return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.PresenceStateInMeeting;
                case 2007:
                    return global::Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.PresenceStateBusy;
                default:
                    // Loads "PresenceIconLarge2_<ID>" from the add-in resources, for example
                    // "PresenceIconLarge2_1003". GetObject returns null when no such entry exists,
                    // so callers must handle a null image.
                    return (Bitmap)AddinResources.ResourceManager.GetObject("PresenceIconLarge2_" + userPresenceState.getID(), AddinResources.Culture);
            }
        }
    }
}
