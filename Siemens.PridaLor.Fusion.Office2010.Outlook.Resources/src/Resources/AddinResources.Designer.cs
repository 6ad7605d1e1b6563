namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Pictures are kept in the .resx as bytes; the ResourceManager hands them out as System.Drawing.Bitmap.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AddinResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AddinResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new PictureResourceManager("Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources", typeof(AddinResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class (the add-in's UI culture while unset).
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture ?? global::System.Globalization.CultureInfo.CurrentUICulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to About.
        /// </summary>
        public static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Access Control.
        /// </summary>
        public static string AccessControlButton_Label {
            get {
                return ResourceManager.GetString("AccessControlButton_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The contact could not be added to your contact list..
        /// </summary>
        public static string AddContactFailure {
            get {
                return ResourceManager.GetString("AddContactFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adding the selected contacts to the conference....
        /// </summary>
        public static string AddContactsConferenceSplashText {
            get {
                return ResourceManager.GetString("AddContactsConferenceSplashText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Call.
        /// </summary>
        public static string Call {
            get {
                return ResourceManager.GetString("Call", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Call.
        /// </summary>
        public static string PridaLorCall {
            get {
                return ResourceManager.GetString("PridaLorCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap CallControl_Email {
            get {
                object obj = ResourceManager.GetObject("CallControl_Email", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Call Control.
        /// </summary>
        public static string CallControlButton_Label {
            get {
                return ResourceManager.GetString("CallControlButton_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Call History.
        /// </summary>
        public static string CallHistory {
            get {
                return ResourceManager.GetString("CallHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap CallHistorySmall {
            get {
                object obj = ResourceManager.GetObject("CallHistorySmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chat.
        /// </summary>
        public static string Chat {
            get {
                return ResourceManager.GetString("Chat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chat is not available for this contact..
        /// </summary>
        public static string ChatDisabled {
            get {
                return ResourceManager.GetString("ChatDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ChatHistorySmall {
            get {
                object obj = ResourceManager.GetObject("ChatHistorySmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conference.
        /// </summary>
        public static string Conference {
            get {
                return ResourceManager.GetString("Conference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conferences.
        /// </summary>
        public static string ConferenceButton_Label {
            get {
                return ResourceManager.GetString("ConferenceButton_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conferencing is not available..
        /// </summary>
        public static string ConferenceDisabled {
            get {
                return ResourceManager.GetString("ConferenceDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ConferenceSmall {
            get {
                object obj = ResourceManager.GetObject("ConferenceSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ConferenceV11Small {
            get {
                object obj = ResourceManager.GetObject("ConferenceV11Small", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contacts.
        /// </summary>
        public static string ContactButton_Label {
            get {
                return ResourceManager.GetString("ContactButton_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ContactsSmall {
            get {
                object obj = ResourceManager.GetObject("ContactsSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ContactsV11Small {
            get {
                object obj = ResourceManager.GetObject("ContactsV11Small", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The action could not be carried out..
        /// </summary>
        public static string ContextMenuButtonCall_ErrorText {
            get {
                return ResourceManager.GetString("ContextMenuButtonCall_ErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Device_OfficePhone {
            get {
                object obj = ResourceManager.GetObject("Device_OfficePhone", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Device_PC {
            get {
                object obj = ResourceManager.GetObject("Device_PC", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AutoPilot.
        /// </summary>
        public static string DeviceAutoPilotName {
            get {
                return ResourceManager.GetString("DeviceAutoPilotName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mobile Phone.
        /// </summary>
        public static string DeviceMobileName {
            get {
                return ResourceManager.GetString("DeviceMobileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PridaLor Mobile.
        /// </summary>
        public static string DevicePridalorMobile {
            get {
                return ResourceManager.GetString("DevicePridalorMobile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device Settings....
        /// </summary>
        public static string DeviceSettingsButtonLabel {
            get {
                return ResourceManager.GetString("DeviceSettingsButtonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work Phone.
        /// </summary>
        public static string DeviceWorkPhoneName {
            get {
                return ResourceManager.GetString("DeviceWorkPhoneName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ErrorSign {
            get {
                object obj = ResourceManager.GetObject("ErrorSign", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extended View.
        /// </summary>
        public static string ExtendedViewButton_Label {
            get {
                return ResourceManager.GetString("ExtendedViewButton_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap favorites {
            get {
                object obj = ResourceManager.GetObject("favorites", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The help file was not found.
        /// </summary>
        public static string HelpFileNotFound {
            get {
                return ResourceManager.GetString("HelpFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No program to open PDF files was found. Please install a PDF reader to view the help..
        /// </summary>
        public static string HelpFilePDFReaderNotFound {
            get {
                return ResourceManager.GetString("HelpFilePDFReaderNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Favorites.
        /// </summary>
        public static string LabelFavorites {
            get {
                return ResourceManager.GetString("LabelFavorites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incoming Calls.
        /// </summary>
        public static string LabelIncomingCalls {
            get {
                return ResourceManager.GetString("LabelIncomingCalls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to My Chat History.
        /// </summary>
        public static string LabelMyChatHistory {
            get {
                return ResourceManager.GetString("LabelMyChatHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outgoing Calls.
        /// </summary>
        public static string LabelOutgoingCalls {
            get {
                return ResourceManager.GetString("LabelOutgoingCalls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Same device as incoming.
        /// </summary>
        public static string LabelSameDeviceAsIncoming {
            get {
                return ResourceManager.GetString("LabelSameDeviceAsIncoming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap loading {
            get {
                object obj = ResourceManager.GetObject("loading", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Messages.
        /// </summary>
        public static string Messages {
            get {
                return ResourceManager.GetString("Messages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap MessagesV11Small {
            get {
                object obj = ResourceManager.GetObject("MessagesV11Small", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon new_fusion {
            get {
                object obj = ((PictureResourceManager)ResourceManager).GetBytes("new_fusion", resourceCulture);
                return new global::System.Drawing.Icon(new global::System.IO.MemoryStream((byte[])obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon new_icon {
            get {
                object obj = ((PictureResourceManager)ResourceManager).GetBytes("new_icon", resourceCulture);
                return new global::System.Drawing.Icon(new global::System.IO.MemoryStream((byte[])obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone.
        /// </summary>
        public static string Phone {
            get {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap PhoneV11Small {
            get {
                object obj = ResourceManager.GetObject("PhoneV11Small", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presence.
        /// </summary>
        public static string PresenceMenu_Popup_Screentip {
            get {
                return ResourceManager.GetString("PresenceMenu_Popup_Screentip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shows and sets your presence state..
        /// </summary>
        public static string PresenceMenu_Popup_Supertip {
            get {
                return ResourceManager.GetString("PresenceMenu_Popup_Supertip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presence Settings.
        /// </summary>
        public static string PresenceSettingsButton_Label {
            get {
                return ResourceManager.GetString("PresenceSettingsButton_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are not allowed to see the presence of this contact:.
        /// </summary>
        public static string PresenceStatusDenied {
            get {
                return ResourceManager.GetString("PresenceStatusDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This function is currently not available..
        /// </summary>
        public static string PridaLorButton_Screentip_Unavailable {
            get {
                return ResourceManager.GetString("PridaLorButton_Screentip_Unavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PridaLor Fusion.
        /// </summary>
        public static string PridaLorFusion {
            get {
                return ResourceManager.GetString("PridaLorFusion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open PridaLor Fusion.
        /// </summary>
        public static string PridaLorFusion_Open {
            get {
                return ResourceManager.GetString("PridaLorFusion_Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show or hide the PridaLor Fusion pane.
        /// </summary>
        public static string PridaLorPaneTooltip {
            get {
                return ResourceManager.GetString("PridaLorPaneTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show the numbers of this contact.
        /// </summary>
        public static string RegionCallArrow {
            get {
                return ResourceManager.GetString("RegionCallArrow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Call this contact.
        /// </summary>
        public static string RegionCallBtn {
            get {
                return ResourceManager.GetString("RegionCallBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot show the number.
        /// </summary>
        public static string RegionCannotShowNumber {
            get {
                return ResourceManager.GetString("RegionCannotShowNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot show the numbers.
        /// </summary>
        public static string RegionCannotShowNumbers {
            get {
                return ResourceManager.GetString("RegionCannotShowNumbers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start a chat with this contact.
        /// </summary>
        public static string RegionChatBtn {
            get {
                return ResourceManager.GetString("RegionChatBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start a conference with the selected contacts.
        /// </summary>
        public static string RegionConference {
            get {
                return ResourceManager.GetString("RegionConference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred..
        /// </summary>
        public static string RegionError {
            get {
                return ResourceManager.GetString("RegionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot start chat.
        /// </summary>
        public static string RegionErrorCahnnotStartChat {
            get {
                return ResourceManager.GetString("RegionErrorCahnnotStartChat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No phone numbers could be found for this contact..
        /// </summary>
        public static string RegionErrorCallArrow {
            get {
                return ResourceManager.GetString("RegionErrorCallArrow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot make call.
        /// </summary>
        public static string RegionErrorCannotMakeCall {
            get {
                return ResourceManager.GetString("RegionErrorCannotMakeCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot start conference.
        /// </summary>
        public static string RegionErrorCannotStartConference {
            get {
                return ResourceManager.GetString("RegionErrorCannotStartConference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot start web collaboration.
        /// </summary>
        public static string RegionErrorCannotStartWebCollab {
            get {
                return ResourceManager.GetString("RegionErrorCannotStartWebCollab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The conference could not be started..
        /// </summary>
        public static string RegionErrorConference {
            get {
                return ResourceManager.GetString("RegionErrorConference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No chat address was found for the selected contacts..
        /// </summary>
        public static string RegionErrorNoChat {
            get {
                return ResourceManager.GetString("RegionErrorNoChat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No phone number was found for this contact..
        /// </summary>
        public static string RegionErrorNoNumber {
            get {
                return ResourceManager.GetString("RegionErrorNoNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tell me when is not possible.
        /// </summary>
        public static string RegionErrorNotPossibleTMW {
            get {
                return ResourceManager.GetString("RegionErrorNotPossibleTMW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your desktop will be shared with the other participants. Do you want to continue?.
        /// </summary>
        public static string RegionErrorShareDesktopWarning {
            get {
                return ResourceManager.GetString("RegionErrorShareDesktopWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tell me when could not be set for this contact..
        /// </summary>
        public static string RegionErrorTMW {
            get {
                return ResourceManager.GetString("RegionErrorTMW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The voicemail could not be opened:.
        /// </summary>
        public static string RegionErrorVoiceMail {
            get {
                return ResourceManager.GetString("RegionErrorVoiceMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The voicemail server did not respond..
        /// </summary>
        public static string RegionErrorVoiceMailNoResponse {
            get {
                return ResourceManager.GetString("RegionErrorVoiceMailNoResponse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No e-mail address was found for the selected contacts..
        /// </summary>
        public static string RegionErrorWebCollabNoEmail {
            get {
                return ResourceManager.GetString("RegionErrorWebCollabNoEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Join a web collaboration session.
        /// </summary>
        public static string RegionJoinRemoteBtn {
            get {
                return ResourceManager.GetString("RegionJoinRemoteBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose the playback device.
        /// </summary>
        public static string RegionPlayDevArrow {
            get {
                return ResourceManager.GetString("RegionPlayDevArrow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start a web collaboration session.
        /// </summary>
        public static string RegionRemoteBtn {
            get {
                return ResourceManager.GetString("RegionRemoteBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play voicemail on this device.
        /// </summary>
        public static string RegionVoiceDevice {
            get {
                return ResourceManager.GetString("RegionVoiceDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voicemail.
        /// </summary>
        public static string RegionVoiceMail {
            get {
                return ResourceManager.GetString("RegionVoiceMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No voicemail address is configured..
        /// </summary>
        public static string RegionVoiceMainURL {
            get {
                return ResourceManager.GetString("RegionVoiceMainURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rules.
        /// </summary>
        public static string RulesMenu_Popup_Label {
            get {
                return ResourceManager.GetString("RulesMenu_Popup_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap sg_Info_en_32x32_32 {
            get {
                object obj = ResourceManager.GetObject("sg_Info_en_32x32_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This speed dial entry has no chat address..
        /// </summary>
        public static string SpeedDialNoChatError {
            get {
                return ResourceManager.GetString("SpeedDialNoChatError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No phone number.
        /// </summary>
        public static string SpeedDialNoPhoneCall {
            get {
                return ResourceManager.GetString("SpeedDialNoPhoneCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speed Dial.
        /// </summary>
        public static string SpeedDialSearchCombo {
            get {
                return ResourceManager.GetString("SpeedDialSearchCombo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Call or chat with a speed dial entry..
        /// </summary>
        public static string SpeedDialSupertip {
            get {
                return ResourceManager.GetString("SpeedDialSupertip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starting web collaboration....
        /// </summary>
        public static string SpeedDialWebCollaborationProcessing {
            get {
                return ResourceManager.GetString("SpeedDialWebCollaborationProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surveys.
        /// </summary>
        public static string Surveys {
            get {
                return ResourceManager.GetString("Surveys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Surveys_small {
            get {
                object obj = ResourceManager.GetObject("Surveys_small", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap SurveysV11small {
            get {
                object obj = ResourceManager.GetObject("SurveysV11small", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        public static string TargetMenu_Popup_Label {
            get {
                return ResourceManager.GetString("TargetMenu_Popup_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Call Device.
        /// </summary>
        public static string TargetMenu_Popup_Screentip {
            get {
                return ResourceManager.GetString("TargetMenu_Popup_Screentip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose the device for your calls..
        /// </summary>
        public static string TargetMenu_Popup_Supertip {
            get {
                return ResourceManager.GetString("TargetMenu_Popup_Supertip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure Devices....
        /// </summary>
        public static string TargetMenu_TargetButton_Label {
            get {
                return ResourceManager.GetString("TargetMenu_TargetButton_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure Devices.
        /// </summary>
        public static string TargetMenu_TargetButton_Screentip {
            get {
                return ResourceManager.GetString("TargetMenu_TargetButton_Screentip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add, change or remove your call devices..
        /// </summary>
        public static string TargetMenu_TargetButton_Supertip {
            get {
                return ResourceManager.GetString("TargetMenu_TargetButton_Supertip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Team.
        /// </summary>
        public static string TeamButton_Label {
            get {
                return ResourceManager.GetString("TeamButton_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tell Me When.
        /// </summary>
        public static string TellMeWhen {
            get {
                return ResourceManager.GetString("TellMeWhen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The phone state of this contact has changed..
        /// </summary>
        public static string TellMeWhen_PopUp_Information_MediaPresence {
            get {
                return ResourceManager.GetString("TellMeWhen_PopUp_Information_MediaPresence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The presence of this contact has changed..
        /// </summary>
        public static string TellMeWhen_PopUp_Information_UserPresence {
            get {
                return ResourceManager.GetString("TellMeWhen_PopUp_Information_UserPresence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tell me when:.
        /// </summary>
        public static string TellMeWhenEmailNotification_Subject {
            get {
                return ResourceManager.GetString("TellMeWhenEmailNotification_Subject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to presence is now:.
        /// </summary>
        public static string TellMeWhenEmailNotification_UserPresenceBody {
            get {
                return ResourceManager.GetString("TellMeWhenEmailNotification_UserPresenceBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to phone state is now:.
        /// </summary>
        public static string TellMeWhenEmailNotification_VoiceMediaBody {
            get {
                return ResourceManager.GetString("TellMeWhenEmailNotification_VoiceMediaBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TMW_Delete {
            get {
                object obj = ResourceManager.GetObject("TMW_Delete", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The contact is not in your contact list. Add it?.
        /// </summary>
        public static string TMWAddNewContact {
            get {
                return ResourceManager.GetString("TMWAddNewContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tell Me When.
        /// </summary>
        public static string TMWContextActivateLabel {
            get {
                return ResourceManager.GetString("TMWContextActivateLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel Tell Me When.
        /// </summary>
        public static string TMWContextDeactivateLabel {
            get {
                return ResourceManager.GetString("TMWContextDeactivateLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to cancel tell me when for this contact?.
        /// </summary>
        public static string TMWDeactivateConfirmation {
            get {
                return ResourceManager.GetString("TMWDeactivateConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string TMWOverviewForm_Close_Text {
            get {
                return ResourceManager.GetString("TMWOverviewForm_Close_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string TMWOverviewForm_Delete_Tooltip {
            get {
                return ResourceManager.GetString("TMWOverviewForm_Delete_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete All.
        /// </summary>
        public static string TMWOverviewForm_DeleteAll_Text {
            get {
                return ResourceManager.GetString("TMWOverviewForm_DeleteAll_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        public static string TMWOverviewForm_User {
            get {
                return ResourceManager.GetString("TMWOverviewForm_User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voicemail.
        /// </summary>
        public static string VoiceMail {
            get {
                return ResourceManager.GetString("VoiceMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap VoiceMail_32x32 {
            get {
                object obj = ResourceManager.GetObject("VoiceMail_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voicemail.
        /// </summary>
        public static string VoiceMailButton_Label {
            get {
                return ResourceManager.GetString("VoiceMailButton_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap VoiceMediaPresence_1000 {
            get {
                object obj = ResourceManager.GetObject("VoiceMediaPresence_1000", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web collaboration is not available..
        /// </summary>
        public static string WebCollaborationDisabled {
            get {
                return ResourceManager.GetString("WebCollaborationDisabled", resourceCulture);
            }
        }
        
        private class PictureResourceManager : global::System.Resources.ResourceManager {
            
            public PictureResourceManager(string baseName, global::System.Reflection.Assembly assembly) : base(baseName, assembly) {
            }
            
            public object GetBytes(string name, global::System.Globalization.CultureInfo culture) {
                return base.GetObject(name, culture);
            }
            
            public override object GetObject(string name) {
                return GetObject(name, null);
            }
            
            public override object GetObject(string name, global::System.Globalization.CultureInfo culture) {
                object obj = base.GetObject(name, culture);
                byte[] picture = obj as byte[];
                return picture == null ? obj : new global::System.Drawing.Icon(new global::System.IO.MemoryStream(picture)).ToBitmap();
            }
        }
    }
}
