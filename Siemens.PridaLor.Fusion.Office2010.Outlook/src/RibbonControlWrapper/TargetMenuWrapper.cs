/*
 * Builds the dynamic ribbon menu for choosing which device handles incoming and outgoing calls.
 * getContent rebuilds the menu XML from scratch on each call. It clears the child wrappers, then
 * adds an incoming submenu, an outgoing submenu unless calls are made from the softphone, and a
 * settings button. Every button gets a TargetButtonWrapper registered under its control ID, so the
 * shared named ribbon callbacks can reach the wrapper that serves it. Labels come from the
 * provider's current preferred target. A nested adapter, registered with the provider in the
 * constructor, invalidates the control on any device, device-list or preferred-target event, and
 * the ribbon then asks for fresh content.
 */
using Microsoft.Office.Core;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.RibbonControls;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class TargetMenuWrapper : AbstractLifecycleDependendRibbonControlContainerWrapper
    {
        private TargetProvider targetProvider;

        public TargetMenuWrapper (string controlId) : base (controlId)
        {
            targetProvider = TargetProvider.getInstance ();
            myTargetEventAdapter = new MyTargetEventAdapter(this);
            // From here on, every target event from the provider reaches this menu through the
            // adapter.
            targetProvider.addTargetEventListener (myTargetEventAdapter);
        }


        protected override FEATUREIDS getResponsibility ()
        {
            return FEATUREIDS.TARGETS;
        }

        public override string getLabel ()
        {
            string label = AddinResources.TargetMenu_Popup_Label;
            PreferredTarget preferredTarget = targetProvider.getPreferredTarget ();
            if (preferredTarget != null)
            {
                string incomingTargetID = preferredTarget.getIncomingTargetID ();
                string outgoingTargetID = preferredTarget.getOutgoingTargetID ();
                // Equal IDs show one name. Different IDs show "incoming / outgoing", except when
                // calls are made from the softphone, where the outgoing submenu is not built
                // either and only the incoming name is shown.
                if (incomingTargetID == outgoingTargetID)
                {
                    label = targetProvider.getTargetName(incomingTargetID);
                }
                else
                {
                    if (!this.MakeCallFromSoftphone)
                       label = targetProvider.getTargetName (incomingTargetID)  + " / " +  targetProvider.getTargetName ( outgoingTargetID);
                    else
                       label = targetProvider.getTargetName (incomingTargetID) ;
                }
            }
            // Labels over 20 characters keep their first 19 and get "... " appended. Example: a
            // 25-character name becomes 19 characters plus "... ", 23 in all.
            if (label.Length > 20)
                label = label.Substring (0, 19) + "... ";
            return label;
        }

        /// <summary>
        /// Label for the incoming submenu; without a preferred target it is the generic popup
        /// label.
        /// </summary>
        public string getLabelIncoming ()
        {
            string label = AddinResources.TargetMenu_Popup_Label;
            PreferredTarget preferredTarget = targetProvider.getPreferredTarget ();
            if (preferredTarget != null)
            {
                string incomingTargetID = preferredTarget.getIncomingTargetID ();
                label = targetProvider.getTargetName(incomingTargetID);

            }
            return label;
        }

        public string getLabelOutgoing ()
        {
            string label = AddinResources.TargetMenu_Popup_Label;
            PreferredTarget preferredTarget = targetProvider.getPreferredTarget ();
            if (preferredTarget != null)
            {
                string outgoingTargetID = preferredTarget.getOutgoingTargetID ();
                // Equal IDs show the "same as incoming" text, matching the button that
                // createTargetButtons marks as selected in that case.
                if (outgoingTargetID == preferredTarget.getIncomingTargetID ())
                {
                    label = AddinResources.LabelSameDeviceAsIncoming;
                }
                else
                {
                    label = targetProvider.getTargetName (outgoingTargetID);
                }


            }
            return label;
        }

        /// <summary>
        /// The property below asks the user delegate on every read and stores the answer here; a
        /// null answer reads as false.
        /// </summary>
        private bool? isUCV11 = null;
        public bool IsUCV11
        {
            get
            {
                log.debug ("Get IsUCV11 from ODC client");
                isUCV11 = UserDelegateFactory.getInstance ().getIsUCV11 ();

                return (isUCV11 ?? false);
            }
        }
        public override string getScreentip ()
        {
            return AddinResources.TargetMenu_Popup_Screentip;
        }

        public override string getSupertip ()
        {
            return AddinResources.TargetMenu_Popup_Supertip;
        }

        public override Bitmap getImage ()
        {
            return Outlook.Properties.Resources.Device;
        }

        public override System.String getContent ()
        {
            Menu targetMenu = null;
            Menu incomingMenu = null;
            Menu outgoingMenu = null;

            try
            {
                log.debug ("Create Target Menu");
                // The wrappers from the previous build are dropped first, because every button is
                // registered again below under its control ID.
                ribbonControlWrappers.Clear ();
                targetMenu = new Menu (this.controlId + ".MenuTarget");
                incomingMenu = new Menu (this.controlId + ".Incoming");
                outgoingMenu = new Menu (this.controlId + ".Outgoing");
                incomingMenu.AddId = true;
                outgoingMenu.AddId = true;
                MenuSeparator incomingSeparator = new MenuSeparator (this.controlId + ".IncomingSeparator");
                incomingSeparator.setTitle (AddinResources.LabelIncomingCalls);
                targetMenu.add (incomingSeparator);

                incomingMenu.setLabel( getLabelIncoming () );
                // The suffixes "__in" and "_out" end every child control ID; TargetButtonWrapper
                // reads them to know which submenu a button lives in.
                createTargetButtons (incomingMenu, "__in");
                targetMenu.add (incomingMenu);

                if (!this.MakeCallFromSoftphone)
                {
                    MenuSeparator outgoingSeparator = new MenuSeparator (this.controlId + ".OutgoingSeparator");
                    outgoingSeparator.setTitle (AddinResources.LabelOutgoingCalls);
                    targetMenu.add (outgoingSeparator);

                    outgoingMenu.setLabel( getLabelOutgoing () );
                    createTargetButtons (outgoingMenu, "_out");
                    targetMenu.add (outgoingMenu);
                }

                // The settings entry is added whether or not the outgoing submenu is built.
                MenuSeparator settingsSeparator = new MenuSeparator (this.controlId + ".SettingsSeparator");
                targetMenu.add (settingsSeparator);

                // Only the ".Settings" control ID matters here: with that suffix the wrapper
                // returns resource text for label and screentip and opens the settings view on
                // click, and never reads the remaining arguments for these.
                TargetButtonWrapper settingsWrapper = new TargetButtonWrapper (this.controlId + ".Settings", this.controlId + ".Settings", "label", "id", "label2", true, "number");
                ribbonControlWrappers.Add (this.controlId + ".Settings", settingsWrapper);
                var settingsButton = new Siemens.PridaLor.Fusion.Office2010.RibbonControls.Button (this.controlId + ".Settings", null);
                setButtonCallbacks (settingsButton,  true);
                targetMenu.add (settingsButton);

            }
            catch (Exception e)
            {
                log.error ("Exception while creating target buttons {0}", e);
            }

            // After an exception, whatever was built so far is still turned into XML once
            // targetMenu exists; only a failure before the top-level Menu was created returns
            // null.
            string xmlContent = null;
            if (targetMenu != null)
            {
                xmlContent = targetMenu.ToString ();
            }

            return xmlContent;
        }

        /// <summary>
        /// Read afresh from the user delegate on every access and cached in makeCallFromSoftphone;
        /// a null answer counts as false.
        /// </summary>
        public bool MakeCallFromSoftphone
        {
            get
            {
                log.debug ("Get MakeCallFromSoftphone from ODC client");
                makeCallFromSoftphone = UserDelegateFactory.getInstance ().getMakeCallFromSoftphone ();

                return (makeCallFromSoftphone ?? false);
            }
        }

        private void addDeviceToMenu(Menu menu, Device device, string sufix, bool sameasincomingselected)
        {
            // Menu ID, device ID and suffix together keep the same device distinct in both
            // submenus. Example: menu "T" and device "d1" give "Td1__in" and "Td1_out".
            string deviceControlID = this.controlId + device.getID () + sufix;
            var wrapper = new TargetButtonWrapper (deviceControlID, device.getID (), device.getName (), true, device.getNumber());
            ribbonControlWrappers.Add (deviceControlID, wrapper);
            string getStartupId = null;
            // The second Button argument marks the current choice. In the incoming menu that is
            // the device matching the preferred incoming ID. In the outgoing menu it is the device
            // matching the outgoing ID, but only when "same as incoming" is not the marked entry,
            // so that entry and a device are not both marked.
            if (sufix == "__in")
            {
                if (targetProvider.getPreferredTarget() != null && device.getID() == targetProvider.getPreferredTarget().getIncomingTargetID())
                {
                    getStartupId = "MarkTaskComplete"; //Good hack !; Its ok since this not used for the images;  
                }
            }
            else
            {
                if (!sameasincomingselected && targetProvider.getPreferredTarget () != null && device.getID () == targetProvider.getPreferredTarget ().getOutgoingTargetID ())
                {
                    getStartupId = "MarkTaskComplete"; //Good hack !; Its ok since this not used for the images;  
                }
            }
            var control = new Siemens.PridaLor.Fusion.Office2010.RibbonControls.Button (deviceControlID, getStartupId);
            // Device buttons pass true, so they get no image callback.
            setButtonCallbacks (control, true);
            
            menu.add (control);

        }
        private void createTargetButtons (Menu menu, string sufix)
        {
            SortedList<string, Device> devices = targetProvider.getDevices ();
            // Without a device collection the submenu stays empty, and for the outgoing menu that
            // includes the "same as incoming" entry, since the return comes first.
            if (devices == null)
            {
                log.warning("null list of devices!");
                return;
            }
            bool sameasincomingselected = false;
            if (sufix=="_out") {
               {//First Add  'same device as incomming'
                  string deviceControlID = this.controlId + ".sameasincoming" + sufix;
                  // This button uses its own control ID as target ID and number;
                  // TargetButtonWrapper recognises it by the ".sameasincoming_out" ending, not by
                  // these values.
                  var wrapper = new TargetButtonWrapper (deviceControlID, deviceControlID, AddinResources.LabelSameDeviceAsIncoming + "....", true, deviceControlID);
                  ribbonControlWrappers.Add (deviceControlID, wrapper);
                  string getStartupId = null;
                  // Computed once per build and passed to each addDeviceToMenu call, so the device
                  // marking in the outgoing menu depends on it.
                  sameasincomingselected = targetProvider.getPreferredTarget () != null && targetProvider.getPreferredTarget ().getOutgoingTargetID () == targetProvider.getPreferredTarget ().getIncomingTargetID ();
                  if (sameasincomingselected)
                  {
                       getStartupId = "MarkTaskComplete"; //Good hack !; Its ok since this not used for the images;  
                  }
                  var control = new Siemens.PridaLor.Fusion.Office2010.RibbonControls.Button (deviceControlID, getStartupId);
                  setButtonCallbacks (control, true);
                  menu.add (control);
               }
            }

            // Devices are added in fixed groups: forward destinations, endpoints, phones, phone
            // numbers, then the rest, each sorted by name. BUILT_IN type is excluded only from the
            // last group, so a built-in device with one of the first four subtypes still appears.
            var forwardDestinations = from device in devices.Values.Cast<Device> ()
                            where device.getSubType () == DeviceSubType.CALL_FORWARD_DESTINATION
                            orderby device.getName ()
                            select device;

            var endpoints = from device in devices.Values.Cast<Device> ()
                             where device.getSubType () == DeviceSubType.ENDPOINT
                             orderby device.getName ()
                             select device;

            var phones = from device in devices.Values.Cast<Device> ()
                         where device.getSubType () == DeviceSubType.PHONE
                         orderby device.getName ()
                         select device;

            var phonenumbers = from device in devices.Values.Cast<Device> ()
                               where device.getSubType () == DeviceSubType.PHONE_NUMBER
                               orderby device.getName ()
                               select device;

            var other = from device in devices.Values.Cast<Device> ()
                        where (device.getSubType () != DeviceSubType.CALL_FORWARD_DESTINATION
                           && device.getSubType () != DeviceSubType.ENDPOINT
                           && device.getSubType () != DeviceSubType.PHONE
                           && device.getSubType () != DeviceSubType.PHONE_NUMBER
                           && device.getType () != DeviceType.BUILT_IN)
                        orderby device.getName ()
                        select device;

            foreach (var device in forwardDestinations)
            {
                this.addDeviceToMenu(menu, device, sufix, sameasincomingselected);
            }
            foreach (var device in endpoints)
            {
                this.addDeviceToMenu (menu, device, sufix, sameasincomingselected);
            }
            foreach (var device in phones )
            {
                this.addDeviceToMenu (menu, device, sufix, sameasincomingselected);
            }
            foreach (var device in phonenumbers)
            {
                this.addDeviceToMenu (menu, device, sufix, sameasincomingselected);
            }
            foreach (var device in other)
            {
                this.addDeviceToMenu (menu, device, sufix, sameasincomingselected);
            }
            // Device lists appear only in the incoming menu; ".list" before the suffix yields the
            // ".list__in" ending that TargetButtonWrapper.onClick tests for.
            if (sufix == "__in")
            {               
                string subMenuText = ".list" + sufix;
                foreach (DeviceList deviceList in targetProvider.getDeviceLists ().Values)
                {
                    string deviceControlID = this.controlId + deviceList.getID () + subMenuText;
                        
                     // A non-empty list passes its first device's ID, name and number. An empty
                     // list passes only its own ID and name, with the name also given as the
                     // number.
                     if (deviceList.getDevices ().Length != 0)
                     {
                        var wrapper = new TargetButtonWrapper (deviceControlID, deviceList.getID (), deviceList.getName (), deviceList.getDevices () [ 0 ].getID (), deviceList.getDevices () [ 0 ].getName (), true, deviceList.getDevices () [ 0 ].getNumber ());
                        ribbonControlWrappers.Add (deviceControlID, wrapper);
                     }
                     else
                     {
                        log.debug ("creating button for an empty device List");
                        var  wrapper = new TargetButtonWrapper (deviceControlID, deviceList.getID (), deviceList.getName (), true, deviceList.getName ());
                        ribbonControlWrappers.Add (deviceControlID, wrapper);
                     }
                     var control = new Siemens.PridaLor.Fusion.Office2010.RibbonControls.Button (deviceControlID, null);
                     // List buttons pass false, so they also get the image callback, which
                     // TargetButtonWrapper.getImage answers with null.
                     setButtonCallbacks (control, false);
                     menu.add (control);

                }            
            }
        }

        private MyTargetEventAdapter myTargetEventAdapter;
        private bool? makeCallFromSoftphone = null;

        /// <summary>
        /// Binds each button's callbacks by name to the shared explorer handlers; the image
        /// callback is added only when noimage is false.
        /// </summary>
        private void setButtonCallbacks(Siemens.PridaLor.Fusion.Office2010.RibbonControls.Button button, bool noimage)
        {
            button.setGetVisibleCallback ("explorerControlGetVisible");
            button.setGetEnabledCallback ("explorerControlGetEnabled");
            button.setGetLabelCallback ("explorerControlGetLabel");
            button.setGetDescriptionCallback ("explorerControlGetDescription");
            button.setGetScreentipCallback ("explorerControlGetScreentip");
            button.setGetSupertipCallback ("explorerControlGetSupertip");
            if (!noimage)
                button.setGetImageCallback ("explorerControlGetImage");
            button.setOnActionCallback ("explorerControlClick");
        }




        //
        // MyTargetEventAdapter
        //
        private class MyTargetEventAdapter : TargetEventAdapter
        {
            /// <summary>
            /// The adapter keeps its menu so that each event needs only to call invalidateControl.
            /// </summary>
            private TargetMenuWrapper parent;

            protected global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

            public MyTargetEventAdapter (TargetMenuWrapper parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// Each handler ignores its arguments and invalidates the whole menu; the next
            /// getContent call rebuilds everything from the provider's state.
            /// </summary>
            public override void onDeviceAdded (Device[] devices)
            {
                parent.invalidateControl ();
            }

            public override void onDeviceChanged (Device[] changedDevices)
            {
                parent.invalidateControl ();
            }

            public override void onDeviceDeleted (Device[] deletedDevices)
            {
                parent.invalidateControl ();
            }

            public override void onDeviceListAdded (DeviceList[] deviceLists)
            {
                parent.invalidateControl ();
            }

            public override void onDeviceListChanged (DeviceList[] changedDeviceLists)
            {
                parent.invalidateControl ();
            }

            public override void onDeviceListDeleted (DeviceList[] deletedDeviceLists)
            {
                parent.invalidateControl ();
            }

            public override void onPreferredTargetChanged (PreferredTarget preferredTarget)
            {
                parent.invalidateControl ();
            }
        }

    }
}
