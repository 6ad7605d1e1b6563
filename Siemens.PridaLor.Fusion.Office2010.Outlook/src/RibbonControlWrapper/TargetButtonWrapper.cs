/*
 * Represents one button in the call-device menu, and the button's behavior depends on the suffix
 * of its control ID. ".Settings" opens the settings view, and ".sameasincoming_out" means the
 * outgoing device follows the incoming one. Any other ID stands for a device or a device list. The
 * constructor asks the shared target provider whether the target is a list or a single device, and
 * records whether its number is worth showing. On click, the button reads the current preferred
 * target, replaces its incoming or outgoing half depending on which submenu holds the button, and
 * hands the new pair back to the provider.
 */
using Microsoft.Office.Core;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.RibbonControls;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using System;
using System.Drawing;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class TargetButtonWrapper : AbstractLifecycleDependendRibbonControlWrapper
    {

        /// <summary>
        /// True when the control ID ends in "__in", the suffix the menu builder gives every button
        /// in the incoming-calls submenu; onClick uses it to decide which half of the preferred
        /// target to replace.
        /// </summary>
        public bool IsButtonInIncomingMenu { get; private set; }

        private TargetProvider targetProvider;
        private string targetId;
        private string targetName;
        private string deviceId;
        private string deviceName;
        private string targetNumber;

        private DeviceType deviceType;
        private DeviceSubType deviceSubType;

        private bool isList;
        /// <summary>
        /// Set when the number should not be shown as a screentip: for every device list, and for
        /// single devices whose subtype is CALL_FORWARD_DESTINATION.
        /// </summary>
        private bool meaninglessNumber;

        public TargetButtonWrapper (string controlId , string targetId, string targetName, string deviceId, string deviceName, string targetNumber) : base (controlId)
        {
            this.IsButtonInIncomingMenu = controlId.EndsWith ("__in");
            this.targetId = targetId;
            this.targetName = targetName;
            this.deviceId = deviceId;
            this.deviceName = deviceName;
            this.targetProvider = TargetProvider.getInstance ();
            this.targetNumber = targetNumber;

            var deviceList = targetProvider.getDeviceList (this.targetId);
            // A non-null device list from the provider marks the target as a list, and only
            // otherwise is it looked up as a single device; if neither lookup finds it, type and
            // subtype keep their defaults and meaninglessNumber stays false.
            meaninglessNumber = isList = deviceList != null;
            if (!isList)
            {
                var device = targetProvider.getDevice (this.targetId);
                if (device != null)
                {
                    this.deviceType = device.getType ();
                    this.deviceSubType = device.getSubType ();
                    meaninglessNumber = (this.deviceSubType == DeviceSubType.CALL_FORWARD_DESTINATION);
                }
            }
        }

        /// <summary>
        /// Single-device form: the target doubles as the device, so deviceId and deviceName repeat
        /// targetId and targetName.
        /// </summary>
        public TargetButtonWrapper (string controlId, string targetId, string targetName, bool enabled, string targetNumber ): this( controlId, targetId, targetName, targetId , targetName, targetNumber)
        {
            this.enabled = enabled;
        }
        /// <summary>
        /// Device-list form, where deviceId and deviceName name a device inside the list; the menu
        /// builder passes the list's first device.
        /// </summary>
        public TargetButtonWrapper (string controlId, string targetId, string targetName, string deviceId, string deviceName, bool enabled, string targetNumber) : this( controlId, targetId, targetName , deviceId, deviceName, targetNumber)
        {
            this.enabled = enabled;
        }


        protected override FEATUREIDS getResponsibility ()
        {
            return FEATUREIDS.TARGETS;
        }

        public override string getLabel ()
        {
            if (controlId.EndsWith (".Settings" ))
            {
                return AddinResources.DeviceSettingsButtonLabel;
            }
            else if (controlId.EndsWith (".sameasincoming_out"))
            {
                return AddinResources.LabelSameDeviceAsIncoming;
            }
            else {
                // The provider's current name wins so the label follows renames; the name given at
                // construction is used only when that is null, empty or whitespace.
                string label = targetProvider.getTargetName (targetId);
                if (string.IsNullOrWhiteSpace (label))
                {
                    label = targetName;
                }
                return label;
            }
        }

        
        public override Bitmap getImage ()
        {
            return null;
        }

        

        public override void onClick (Microsoft.Office.Core.IRibbonControl control)
        {
            if (controlId.EndsWith (".Settings"))
            {
                var task = new ShowExtendedViewWindowTask ("settings&devices", null);
                task.run ();
            }
            else
            {
                log.info ("Set Preferred Target");
                bool sameAsIncomingSelection = controlId.EndsWith (".sameasincoming_out");
                bool isDeviceListInIncomingMenu = controlId.EndsWith (".list__in");
                PreferredTarget currentTarget = targetProvider.getPreferredTarget ();
                string incomingTargetID = currentTarget != null ? currentTarget.getIncomingTargetID () : null;
                string outgoingTargetID = currentTarget != null ? currentTarget.getOutgoingTargetID () : null;

                // With a device list as the incoming target there is no single device to copy, so
                // the click is logged and ignored and the preferred target stays as it was.
                if ((targetProvider.getDeviceList (incomingTargetID) != null) && sameAsIncomingSelection)
                {
                    log.warning ("doing nothing => cannot change outgoing device to 'same as incoming' when incoming device is currently a list");
                    return;
                }

                // True when the outgoing side currently follows the incoming one, unless the
                // clicked button is a list in the incoming menu. Example: incoming A, outgoing A,
                // picking B in the incoming menu moves outgoing to B too; picking list L instead
                // leaves outgoing at A.
                bool preferredWasDefault = (sameAsIncomingSelection || incomingTargetID == outgoingTargetID) && !isDeviceListInIncomingMenu;

                if (IsButtonInIncomingMenu)
                {
                    incomingTargetID = targetId;
                    if (preferredWasDefault)
                        outgoingTargetID = incomingTargetID;
                }
                else
                {
                    // Outgoing picks use deviceId, which equals targetId for single devices; "same
                    // as incoming" copies the current incoming ID.
                    outgoingTargetID = sameAsIncomingSelection ? incomingTargetID : deviceId;
                }

                // Both halves are written back on every click, including the one that did not
                // change.
                PreferredTarget preferredTarget = new PreferredTarget (incomingTargetID, true, outgoingTargetID, true);
                targetProvider.setPreferredTarget (preferredTarget);
            }
        }


        public override string getScreentip ()
        {
            if (controlId.EndsWith (".Settings"))
            {
                return AddinResources.DeviceSettingsButtonLabel;
            }
            else if (controlId.EndsWith (".sameasincoming_out"))
            {
                return AddinResources.LabelSameDeviceAsIncoming;
            }
            else
            {
                // Lists and forward destinations get no screentip at all rather than the generic
                // one.
                if (this.meaninglessNumber)
                    return null;

                string screentip = targetNumber;
                if (string.IsNullOrWhiteSpace(screentip))
                {
                    return AddinResources.TargetMenu_Popup_Screentip;
                }
                // Only the part before a ";phone-context" parameter is shown. Example:
                // "+123;phone-context=x" shows "+123", while a number that starts with the
                // parameter falls back to the generic screentip.
                var index = screentip.IndexOf (";phone-context");
                if (index == 0)
                    screentip = AddinResources.TargetMenu_Popup_Screentip;
                else if (index > 0)
                    screentip = screentip.Substring (0, index);
                if (string.IsNullOrWhiteSpace (screentip))
                {
                    screentip = AddinResources.TargetMenu_Popup_Screentip;
                }
                return screentip;
            }
        }

    }
}
