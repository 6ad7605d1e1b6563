/*
 * Builds a call menu for one contact address. getContent turns each phone number of the current
 * ICommunicationAddress into a Button, and may add one more entry built from a mail address. For
 * each entry it registers a CallButtonWrapper child under the same control id, then returns the
 * Menu's string form. The label, tip, image and visibility getters answer the ribbon's queries
 * from the shared configuration and mediaStates fields. The configuration and media-state
 * callbacks replace those fields and call invalidateControl so the ribbon asks again. Both
 * getContent and finished start by finishing and dropping the children of the previous build.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Fusion4Office.Outlook.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.RibbonControls;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Menu = Siemens.PridaLor.Fusion.Office2010.RibbonControls.Menu;
using Button = Siemens.PridaLor.Fusion.Office2010.RibbonControls.Button;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    /// <summary>
    /// Acts as a container whose children are rebuilt on each getContent call. It also listens for
    /// configuration and presence changes so it can redraw itself.
    /// </summary>
    public class CallMenuWrapper : AbstractLifecycleDependendRibbonControlContainerWrapper, ICommunicationAddressDependentWrapper, IUserPresenceProviderListener, ConfigurationChangedListener
    {

        private String getImageCallback;
        private String onClickCallback;
        private ICommunicationAddress communicationAddress;
        private bool isMyOwn = false;
        private IConfiguration configuration;
        /// <summary>
        /// Starts as two unknown states, so getImage shows the VoiceMediaPresence_1000 default
        /// until the first media-state update arrives.
        /// </summary>
        private MediaState[] mediaStates = new MediaState[] {
            UnknownMediaState.UNKNOWN_MEDIA_STATE_UNKNOWN,
            UnknownMediaState.UNKNOWN_MEDIA_STATE_UNKNOWN
        };

        /// <summary>
        /// Stores the callback names that every generated Button carries. It reads the
        /// configuration once and registers for later changes, and onConfigurationChanged keeps
        /// that copy current.
        /// </summary>
        public CallMenuWrapper(String controlId, String getImageCallback, String onClickCallback) : base(controlId)
        {
            this.getImageCallback = getImageCallback;
            this.onClickCallback = onClickCallback;
            configuration = ConfigurationManager.readConfiguration();
            ConfigurationManager.addListener(this);
        }

        /// <summary>
        /// Same as the other constructor, but it wires the generated buttons to the
        /// inspectorButtonGetImage and inspectorButtonClick callbacks.
        /// </summary>
        public CallMenuWrapper(String controlId) : base(controlId)
        {
            this.getImageCallback = "inspectorButtonGetImage";
            this.onClickCallback = "inspectorButtonClick";
            configuration = ConfigurationManager.readConfiguration();
            ConfigurationManager.addListener(this);
        }


        public void setImageCallback(String imageCallback)
        {
            getImageCallback = imageCallback;
        }

        public void setOnClickCallback(String _onClickCallback)
        {
            onClickCallback = _onClickCallback;
        }


        /// <summary>
        /// The address is only stored here. getContent reads it on the next build and may null it
        /// out when PridaLor is unavailable.
        /// </summary>
        public void setCommunicationAddress(ICommunicationAddress communicationAddress)
        {
            init(communicationAddress);
        }

        public void setIsMyOwn(bool isMyOwn)
        {
            this.isMyOwn = isMyOwn;
        }

        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.CALL;
        }

        protected void init(ICommunicationAddress communicationAddress)
        {
            this.communicationAddress = communicationAddress;
            if (this.communicationAddress != null)
            {
                string[] phoneStrings = { this.communicationAddress.getPridaLorAddress() };
            }
        }

        public ICommunicationAddress getCommunicationAddress()
        {
            return communicationAddress;
        }

        /// <summary>
        /// Outside cached mode the menu is always visible. In cached mode it shows only when the
        /// base check passes and the control id contains "ContextMenu". Any exception counts as
        /// hidden.
        /// </summary>
        public override bool isVisible()
        {
            if (!Cache.Instance.CachedMode)
                return true;

            bool retVal = false;
            try
            {
                if (base.isVisible())
                {
                    if (controlId.Contains("ContextMenu"))
                    {
                        retVal = true;
                    }
                }
                else
                {
                    log.warning("Base component is hidden");
                }
            }
            catch (Exception e)
            {
                log.error("Caught an unexpected exception during evaluation of the visibility check {0}", e);
            }
            return retVal;
        }

        public override bool isEnabled()
        {
            return true;
        }

        /// <summary>
        /// Context-menu controls always get a label. Other controls get one only when
        /// shouldDisplayButtonText is set, and otherwise return an empty string. If the
        /// configuration check throws, the label is used anyway. The resource key is controlId plus
        /// "Label".
        /// </summary>
        public override String getLabel()
        {
            String _label = "";
            try
            {
                if (!controlId.Contains("ContextMenu"))
                {
                    if (configuration.shouldDisplayButtonText())
                    {
                        _label = AddinResources.ResourceManager.GetString(controlId + "Label", AddinResources.Culture);
                    }
                }
                else
                {
                    _label = AddinResources.ResourceManager.GetString(controlId + "Label", AddinResources.Culture);
                }
            }
            catch (Exception)
            {
                _label = AddinResources.ResourceManager.GetString(controlId + "Label", AddinResources.Culture);
            }

            log.debug("get label of call: " + _label + " for culture " + AddinResources.Culture.ToString());
            return _label;
        }

        public override String getSupertip()
        {
            // If GetString throws, the result stays a single space rather than null. A missing
            // key, however, can still yield null from GetString.
            String supertip = " ";
            try
            {
                supertip = AddinResources.ResourceManager.GetString(controlId + "Supertip");
            }
            catch (Exception ex)
            {
                log.debug("Exception in callBack:  {0}", ex);
            }
            return supertip;
        }

        public override String getScreentip()
        {
            String screentip = " ";
            try
            {
                screentip = AddinResources.ResourceManager.GetString(controlId + "Screentip");
            }
            catch (Exception ex)
            {
                log.debug("Exception in callBack:  {0}", ex);
            }
            return screentip;
        }

        /// <summary>
        /// Picks the first VoiceMediaState in mediaStates and maps its id to the resource
        /// "VoiceMediaPresence_" + id. For example, an id of 1000 gives VoiceMediaPresence_1000.
        /// Without a voice state, or when the lookup throws, the image falls back to the default.
        /// </summary>
        public override Bitmap getImage()
        {
            Bitmap bitmap = AddinResources.VoiceMediaPresence_1000;

            try
            {
                VoiceMediaState voiceMediaState = null;
                if (mediaStates != null)
                {
                    foreach (MediaState mediaState in mediaStates)
                    {
                        voiceMediaState = mediaState as VoiceMediaState;
                        if (voiceMediaState != null)
                            break;
                    }
                }
                if (voiceMediaState != null)
                {
                    int id = voiceMediaState.getID();
                    // GetObject returns null when no resource of that name exists, so an unmatched
                    // id gives back null rather than the default.
                    bitmap = (Bitmap)AddinResources.ResourceManager.GetObject("VoiceMediaPresence_" + id);

                }
            }
            catch (Exception ex)
            {
                log.debug("Exception in callBack:  {0}", ex);
            }

            return bitmap;
        }

        /// <summary>
        /// Produces the menu markup. Ids are built from controlId; for controlId "X" the menu is
        /// "X.Menu" and the entries are "X.Menu.CallButton1", "X.Menu.CallButton2" and so on. If an
        /// exception occurs, the buttons added so far are still returned. The method returns null
        /// only if the Menu was never created.
        /// </summary>
        public override String getContent()
        {
            Menu result = null;
            Button button = null;

            int cnt = 0;

            string baseId = controlId + ".Menu";
            string callButton = baseId + ".CallButton";
            string separator = controlId + ".Separator";
            string vSFTmailAddress = null;

            CallButtonWrapper wrapper;

            try
            {
                log.info("getContent for CallMenuWrapper is called.");
                // Finishes and removes the children of the last build first, so that reusing the
                // same button ids below does not clash with old entries.
                clearContent();

                // When PridaLor is unavailable the address is dropped, so the menu shows only the
                // placeholder entry.
                if (!PridaLorLifecycleManager.getInstance().isPridaLorAvailable())
                {
                    communicationAddress = null;
                }
                result = new Menu(baseId);
                List<PhoneNumber> phoneNumbers = null;
                if (communicationAddress != null)
                    phoneNumbers = communicationAddress.getPhoneNumbers();

                // With no address, or no numbers on it, an empty list stands in, so the loop adds
                // nothing and the mail and placeholder steps decide the content.
                if (phoneNumbers == null)
                    phoneNumbers = new List<PhoneNumber>();

                foreach (PhoneNumber _phoneNumber in phoneNumbers)
                {
                    log.info("Phone number added to CallMenu, number = " + _phoneNumber);
                    cnt++;
                    // cnt is shared by the phone and mail entries, so every id in one build is
                    // unique and numbered from 1.
                    var buttonControlId = callButton + cnt;
                    var separatorControlId = separator + cnt;

                    string phoneNumberAnonymized = null;
                    if (communicationAddress != null)
                        phoneNumberAnonymized = communicationAddress.getPridaLorAddress();
                    // The child wrapper is built first, so its screentip and supertip can be
                    // reused on the Button. A null tip becomes a single space.
                    wrapper = new CallButtonWrapper(buttonControlId, _phoneNumber, phoneNumberAnonymized, this);
                    ribbonControlWrappers.Add(buttonControlId, wrapper);
                    String screentip = wrapper.getScreentip();
                    if (screentip == null)
                    {
                        screentip = " ";
                    }
                    String supertip = wrapper.getSupertip();
                    if (supertip == null)
                    {
                        supertip = " ";
                    }
                    // The label reads "TypeName: FormattedNumber", and DialableNumber is what the
                    // button carries as the number to dial.
                    button = new Button(buttonControlId, _phoneNumber.TypeName + ": " + _phoneNumber.FormattedNumber,
                        _phoneNumber.DialableNumber, true, true, screentip, supertip, getImageCallback, onClickCallback);
                    result.add(button);
                    // Chooses the fallback address for the mail entry. Every BUSINESS number
                    // overwrites it; any other type sets it only while it is still unset. For
                    // example, MOBILE a, BUSINESS b, BUSINESS c gives a, then b, then c, so the
                    // result is c.
                    if (_phoneNumber.Type.Equals(PhoneNumber.Types.BUSINESS))
                        vSFTmailAddress = _phoneNumber.DialableNumber;
                    else if (vSFTmailAddress == null)
                        vSFTmailAddress = _phoneNumber.DialableNumber;
                }

                String mail = null;
                if (communicationAddress != null)
                    mail = communicationAddress.getEmailAddress();

                // When CanUseLyncForCall is off and a number was chosen above, that dialable
                // number replaces the email address as the target of the extra entry.
                if(!Common.Tools.Registry.CanUseLyncForCall && !string.IsNullOrEmpty(vSFTmailAddress))
                {
                    mail = vSFTmailAddress;
                }

                if (mail != null)
                {
                    // The extra entry is modelled as a LYNC-type PhoneNumber whose number fields
                    // both hold the mail value.
                    PhoneNumber _phoneNumber = new PhoneNumber(PhoneNumber.Types.LYNC, mail, mail);

                    cnt++;
                    var buttonControlId = callButton + cnt;
                    var separatorControlId = separator + cnt;

                    string phoneNumberAnonymized = null;
                    if (communicationAddress != null)
                        phoneNumberAnonymized = communicationAddress.getPridaLorAddress();
                    wrapper = new CallButtonWrapper(buttonControlId, _phoneNumber, phoneNumberAnonymized, this);
                    ribbonControlWrappers.Add(buttonControlId, wrapper);
                    String screentip = wrapper.getScreentip();
                    if (screentip == null)
                    {
                        screentip = " ";
                    }
                    String supertip = wrapper.getSupertip();
                    if (supertip == null)
                    {
                        supertip = " ";
                    }
                    string mail_compare = mail;
                    string name = communicationAddress.getName();
                    // When the contact's name is just its address (compared case-insensitively), a
                    // better display name is looked up. This happens only if the explorer
                    // selection holds exactly one mail item.
                    if (string.Compare(name, mail_compare, true) == 0)
                    {
                        Microsoft.Office.Interop.Outlook.Selection sel = explorer.Selection;
                        if(sel != null && sel.Count == 1 && sel[1] is Microsoft.Office.Interop.Outlook.MailItem)
                        {
                            Microsoft.Office.Interop.Outlook.MailItem mi = (Microsoft.Office.Interop.Outlook.MailItem)sel[1];
                            if (mi != null)
                            {
                                name = Cache.Instance.GetBetterName(name, mail_compare, mi);
                            }
                        }
                    }
                    // A null, empty or whitespace-only name falls back to the mail value, so the
                    // entry never shows a blank label.
                    if(string.IsNullOrEmpty(name) || string.IsNullOrWhiteSpace(name))
                    {
                        name = mail;
                    }
                    button = new Button(buttonControlId, name,
                        mail, true, true, screentip, supertip, getImageCallback, onClickCallback);
                    result.add(button);
                }


                // If nothing was added, cnt is still 0, so the placeholder gets the id
                // "X.Menu.CallButton0". Its second flag is passed as false, unlike the real
                // entries.
                if (result.ItemCount == 0)
                {
                    var buttonControlId = callButton + cnt;
                    button = new Button(buttonControlId, AddinResources.SpeedDialNoPhoneCall, " ", false, true, " ", " ",
                        getImageCallback, onClickCallback);
                    result.add(button);
                }




            }
            catch (Exception e)
            {
                log.error("Exception while creating call buttons in CallMenu {0}", e);
            }

            if (result != null)
                return result.ToString();
            return null;
        }

        /// <summary>
        /// The ribbon's end-of-use hook. It only releases the children, and any error is logged.
        /// </summary>
        public override void finished()
        {
            try
            {
                clearContent();
            }
            catch (Exception e)
            {
                log.error("Unexpected exception during cleanup {0}", e);
            }
        }

        /// <summary>
        /// Calls finished on each child before clearing the collection. If one child throws, the
        /// rest are skipped, the collection stays as it is, and the error is logged.
        /// </summary>
        private void clearContent()
        {
            try
            {
                foreach (KeyValuePair<string, IRibbonControlWrapper> wrapper in ribbonControlWrappers)
                {
                    wrapper.Value.finished();
                }
                ribbonControlWrappers.Clear();
            }
            catch (Exception e)
            {
                log.error("Unexpected exception during clearing of ribbonControlWrappers in menu content. {0}", e);
            }
        }



        #region implmeneted interfaces
        #region ConfigurationChangedListener Members
        /// <summary>
        /// Re-reads the configuration so getLabel sees the new button-text setting, then
        /// invalidates the control so the ribbon re-queries it.
        /// </summary>
        public void onConfigurationChanged()
        {
            try
            {
                configuration = ConfigurationManager.readConfiguration();
                invalidateControl();
            }
            catch (Exception e)
            {
                log.error("Error reading configuration {0}", e);
            }
        }
        #endregion

        #region IUserPresenceProviderListener Members
        public void onPresenceStateForUserChanged(string userId, UserPresenceState userPresenceState)
        {
        }

        /// <summary>
        /// Replaces the whole array, which may be null; getImage allows for null. Invalidating the
        /// control makes the ribbon fetch the new image.
        /// </summary>
        public void onMediaStateForUserChanged(string userId, MediaState[] mediaStates)
        {
            try
            {
                this.mediaStates = mediaStates;
                invalidateControl();
            }
            catch (Exception e)
            {
                log.error("unexpected exception during onMediaStateForUserChanged {0}", e);
            }
        }
        #endregion
        #endregion
    }
}
