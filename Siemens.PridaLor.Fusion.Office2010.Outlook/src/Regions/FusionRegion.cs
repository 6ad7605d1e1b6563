/*
 * Hosts a small toolbar strip in Outlook's explorer or inspector window that offers call, chat, ad
 * hoc conference, web collaboration, TMW and voicemail actions for the selected mail item's sender
 * and recipients. After the form is shown, and when the selection changes, getCurrentMailItem
 * fetches the item. adjustRegionVisibility then hides the strip for missing senders, the user's
 * own mail or the Outbox, and refreshRegionUI updates the TMW image, the VoiceMailHelper state and
 * the remote or join button. Button clicks resolve addresses through the contact cache, address
 * handlers or a resolver and give the result to one OutlookTaskExecutionListener per action, which
 * ignores further clicks while its task exists. Static fields, including the RDO session created
 * by the first constructor to run, are shared by every region instance.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using OutlookApplication = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;

using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;

using Fusion4Office.Outlook.Common;
using Microsoft.Win32;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Regions
{
	// UC360 REGION AddIn
	// This AddIn is being displayed outside Outlook Main Explorer Window after docking.
	// Nothing should really be visible, just the pictureboxes.
	// This AddIn should provide the standard UC features:
	// - Call to Main Phone Number - Inbox - Mail Item - Sender & Contact
	// - Call to Sip address - Inbox - Mail Item - Sender & Contact
	// - Chat to an email address
	// - Adhoc Conference
	// - Remote Control

	public partial class FusionRegion : AddinExpress.OL.ADXOlForm, TellMeWhen.ITMWListener
	{
		#region Added variables
		/// <summary>
		/// One RDO session shared by all regions. The first constructor to run creates it and binds
		/// it to Outlook's MAPI session. detectPhoneAddress and the resolvers in StartConference
		/// use it.
		/// </summary>
		static Redemption.RDOSession rdoSession = null;
		protected static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;
		/// <summary>
		/// Process-wide singletons shared by all regions. regionManager receives regions from
		/// ADXNewInspector, threadHelper moves UI work onto the UI thread, tmwManager holds the TMW
		/// state per user and targetProvider supplies the devices for the play menu.
		/// </summary>
		private static FusionRegionManager regionManager = FusionRegionManager.Instance;
		private static MTSupport.ThreadHelper threadHelper = MTSupport.ThreadHelper.getInstance();
		private static TellMeWhen.Manager tmwManager = TellMeWhen.Manager.Instance; // TellMeWhen singleton
		private static Provider.TargetProvider targetProvider = Provider.TargetProvider.getInstance();
		/// <summary>
		/// One listener per action. taskNotCreated tells whether a task is still pending, and the
		/// click paths only set and run a new task when it returns true. If starting the task
		/// throws, DeleteTask clears it so the next click can try again.
		/// </summary>
		private OutlookTaskExecutionListener MakeCallTaskListener;
		private OutlookTaskExecutionListener ChatTaskListener;
		private OutlookTaskExecutionListener AppShareTaskListener;
		/// <summary>
		/// Maps a mail item to the ID that is compared with a TMW observation's User and passed to
		/// isTMWSetForUser.
		/// </summary>
		static PridaLor.Fusion.Office2010.Outlook.Common.Tools.PridaLorNamesCache pridaLorNamesCache = PridaLor.Fusion.Office2010.Outlook.Common.Tools.PridaLorNamesCache.Instance;
		/// <summary>
		/// Used by WebRtcEnableScreenSharing and IsUCV11 to check availability and LimiteMode.
		/// Other methods call getInstance directly.
		/// </summary>
		private static Lifecycle.PridaLorLifecycleManager lifecycleManager = Lifecycle.PridaLorLifecycleManager.getInstance();

        /// <summary>
        /// Read once per process from the deployment XML, defaulting to true. They decide whether
        /// the chat and app-share buttons appear, and how far the constructor shifts the buttons to
        /// their right.
        /// </summary>
        private static bool DeploymentOption_ChatButtonEnabled = PridaLor.Fusion.Office2010.Outlook.Configuration.DeploymentXmlReader.Instance.getBoolOrDefault("Outlook_Plugin_ChatButton_Enabled", true);
        private static bool DeploymentOption_AppShareButtonEnabled = PridaLor.Fusion.Office2010.Outlook.Configuration.DeploymentXmlReader.Instance.getBoolOrDefault("Outlook_Plugin_AppShareButton_Enabled", true);

		/// <summary>
		/// Per-instance string taken from the Guid generated in the constructor, so each region
		/// object reports a different value.
		/// </summary>
		public string GUID
		{
			get
			{
				return uniqueId.ToString();
			}
		}
		#endregion

		/// <summary>
		/// A non-null explorer makes getCurrentMailItem read the explorer selection and lets
		/// FusionRegion_ItemSelectionChanged run its Outbox test. A null explorer makes
		/// getCurrentMailItem read the inspector's current item instead.
		/// </summary>
		private Microsoft.Office.Interop.Outlook.Explorer explorer;
		[DllImport("USER32.DLL")]
		public static extern bool SetForegroundWindow(System.IntPtr hWnd);
		/// <summary>
		/// Shared cache filled by getCurrentUserAdress. A failed read stores an empty string, which
		/// the next call retries because the cache is checked with IsNullOrEmpty.
		/// </summary>
		private static string currentUserAddress;
		/// <summary>
		/// One ToolTip serves every button. The hover handlers replace a button's text to show
		/// enabled, disabled, processing or TMW state.
		/// </summary>
		private ToolTip tooltip;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
		/// <summary>
		/// Stays null when creating the media player in the constructor throws, because the helper
		/// is created inside the same try block. Every user checks for null.
		/// </summary>
		private VoiceMailHelper voiceMailHelper = null;
		private Boolean bItemSelectionChangedRegistered;
		/// <summary>
		/// Written by MakeVMCall before it queues SendVoiceMail, and read by SendVoiceMail on the
		/// pool thread as the phone value to post.
		/// </summary>
		private string strVOICEPhoneNumber = null;
        
        private System.Guid uniqueId;
        /// <summary>
        /// Null means the value has not been fetched yet. WebRtcEnableScreenSharing fills it once
        /// and then keeps it. isUCV11 is refreshed by IsUCV11 on each read while the service is
        /// available.
        /// </summary>
        private bool? webRtcEnableScreenSharing = null;
        private bool? isUCV11 = null;

		private System.ComponentModel.IContainer components;
        
		/// <summary>
		/// Builds the designer layout and closes the gaps left by disabled buttons. It then sets
		/// the initial visibility, creates the hidden preview player and the voicemail helper,
		/// creates the shared RDO session on the first run and assigns the tooltips. The listeners
		/// and tooltip exist before InitializeComponent, so every later step can use them.
		/// </summary>
		public FusionRegion()
		{	
			// Initialize UC Task Listeners.
			ChatTaskListener = new OutlookTaskExecutionListener();
			MakeCallTaskListener = new OutlookTaskExecutionListener();
			AppShareTaskListener = new OutlookTaskExecutionListener();
			tooltip = new ToolTip();
			uniqueId = System.Guid.NewGuid();

			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();

			// Applies the add-in culture to the controls that InitializeComponent has just
			// created.
			Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.Util.ResetControlToCulture(this, Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.Util.ThisAddinCulture);
			#region Hide Buttons according deployment configuration
			// dif is the number of pixels the buttons to the right of a hidden one move left. With
			// the designer positions conference 110, chat 140 and remote 170, disabling chat adds
			// 30 and disabling app-share adds another 30. Remote, join, TMW (200) and the voice
			// controls (230 and 253) therefore move left by up to 60 pixels.
			int dif = 0;
            if (!DeploymentOption_ChatButtonEnabled) {
                dif += picChatBtn.Left - picConference.Left;
            }
            if (!DeploymentOption_AppShareButtonEnabled) {
                dif += picRemoteBtn.Left - picChatBtn.Left;
            }
			picRemoteBtn.Left = picRemoteBtn.Left - dif;
			picJoinRemoteBtn.Left = picJoinRemoteBtn.Left - dif;

			picTMWBtn.Left = picTMWBtn.Left - dif;
			picVoiceDevice.Left = picVoiceDevice.Left - dif;
			picPlayDevArrow.Left = picPlayDevArrow.Left - dif;

            // When WebRTC screen sharing is on, the remote button stays hidden even though
            // app-share is allowed, so TMW and the voice controls move left by one more slot. With
            // the default positions and chat enabled, that slot is 170 − 140 = 30, which moves TMW
            // from 200 to 170. Reading WebRtcEnableScreenSharing here is also what first fetches
            // and caches the flag.
            if (DeploymentOption_AppShareButtonEnabled && WebRtcEnableScreenSharing)
            {
                log.debug("web collaboration should not be visible, WebRTC Screen Sharing is enabled.");
                dif = 0;
                dif += picRemoteBtn.Left - picChatBtn.Left;
                
                picTMWBtn.Left = picTMWBtn.Left - dif;
                picVoiceDevice.Left = picVoiceDevice.Left - dif;
                picPlayDevArrow.Left = picPlayDevArrow.Left - dif;
            }
            #endregion

			//set visibility
			if (Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().isPridaLorAvailable())
			{
				picChatBtn.Visible = picChatBtn.Enabled = DeploymentOption_ChatButtonEnabled;
                picRemoteBtn.Visible = picRemoteBtn.Enabled = DeploymentOption_AppShareButtonEnabled && !WebRtcEnableScreenSharing;
                picJoinRemoteBtn.Visible = picJoinRemoteBtn.Enabled = DeploymentOption_AppShareButtonEnabled && !WebRtcEnableScreenSharing;
			}
			else
			{
				picConference.Visible = false;
				picChatBtn.Visible = false;
				picTMWBtn.Visible = false;
				picRemoteBtn.Visible = false;
				picJoinRemoteBtn.Visible = false;
			}

			// An optional logo file under the common application data folder replaces the designer
			// logo when it exists. Otherwise the designer image stays.
			string customLogo_path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) , @"Fabrikam\Fusion\skin\logo_for_light_background_100x40.png");
			if (File.Exists(customLogo_path))
				picLogo.Image = Image.FromFile(customLogo_path);

            // The preview player is built here, not in InitializeComponent, and inside a try. If
            // creating the ActiveX control throws, only the error is logged, voiceMailHelper stays
            // null and the voicemail features are skipped. The player sits hidden at y 33 with a
            // height of 45, just below the 30-pixel button row.
            try
            {
                //Player Control
                this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
                ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
                this.axWindowsMediaPlayer1.Enabled = true;
                this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(4, 33);
                this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
                this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(255, 45);
                this.axWindowsMediaPlayer1.TabIndex = 9;
                this.axWindowsMediaPlayer1.Visible = false;
                this.Controls.Add(this.axWindowsMediaPlayer1);
                ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();

                //Player Control
                axWindowsMediaPlayer1.settings.autoStart = false;

                voiceMailHelper = new VoiceMailHelper(this);
            }
            catch (System.Exception e)
            {
                log.error("Exception during initialize of Windows Media Player Control {0}", e);
            }
            
			// Shrinks the client area to the single 30-pixel button row. The designer's 130-pixel
			// height only leaves room for the join button parked at y 105.
			this.ClientSize = new System.Drawing.Size(this.Width, 30);

			// Initialize RDO Session.
			if (rdoSession == null)
			{
				log.debug("Creating RDO Session: new_RDOSession() (4)");
				rdoSession = Redemption.RedemptionLoader.new_RDOSession();
				if (rdoSession != null)
				{
					if (Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.OutlookContext.getOutlookApplication() != null)
					{
						rdoSession.MAPIOBJECT = Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.OutlookContext.getOutlookApplication().Session.MAPIOBJECT;
					}
					else
					{
						log.error("Outlook Application object reference is null");
					}
				}
			}

			this.AutoScroll = false;
			tooltip.SetToolTip(picPlayDevArrow, AddinResources.RegionPlayDevArrow);
			tooltip.SetToolTip(picVoiceDevice, AddinResources.RegionVoiceDevice);
			tooltip.SetToolTip(picCallArrow, AddinResources.RegionCallArrow);
			tooltip.SetToolTip(picCallBtn, AddinResources.RegionCallBtn);
			tooltip.SetToolTip(picChatBtn, AddinResources.RegionChatBtn);
			tooltip.SetToolTip(picTMWBtn, AddinResources.TMWContextActivateLabel);
			tooltip.SetToolTip(picConference, AddinResources.RegionConference);
			tooltip.SetToolTip(picRemoteBtn, AddinResources.RegionRemoteBtn);
			tooltip.SetToolTip(picJoinRemoteBtn, AddinResources.RegionJoinRemoteBtn);
			// The image Tag records which TMW image is showing. The hover and leave handlers
			// compare it with "RegionTMWButtonSet" so the set image is not overwritten.
			picTMWBtn.Image.Tag = "RegionTMWButton";

			// After an app-share task finishes, this handler restores the remote button's normal
			// image and tooltip, replacing the waiting image that StartAppShare set.
			AppShareTaskListener.OnAppShareTaskFinished +=new OutlookTaskExecutionListener.TaskFinishedDelegate(AppShareTaskListener_OnTaskFinished);
		}

        /// <summary>
        /// Fetches the flag from the user delegate while the service is available and not in
        /// LimiteMode, and caches it from then on. Until a value is cached, including when the
        /// delegate returns null, it reports false and tries again on the next read.
        /// </summary>
        public bool WebRtcEnableScreenSharing
        {
            get
            {
                if (!webRtcEnableScreenSharing.HasValue && lifecycleManager.isPridaLorAvailable() && !lifecycleManager.LimiteMode)
                {
                    webRtcEnableScreenSharing = true;
                    webRtcEnableScreenSharing = Siemens.NorsaRio.Sdk.Osc.Delegates.User.UserDelegateFactory.getInstance().getWebRtcEnableScreenSharing();
                }
                return webRtcEnableScreenSharing.HasValue && webRtcEnableScreenSharing.Value;
            }
        }
        
        /// <summary>
        /// Asks the user delegate on every read while the service is available, so each hover and
        /// leave handler that checks it makes that call. When the service is unavailable, it
        /// returns the last cached value, or false if none was ever fetched.
        /// </summary>
        public bool IsUCV11
        {
            get
            {
                if (lifecycleManager.isPridaLorAvailable())
                {                   
                    log.debug("Get IsUCV11 from ODC client");
                    isUCV11 = Siemens.NorsaRio.Sdk.Osc.Delegates.User.UserDelegateFactory.getInstance().getIsUCV11();
                }
                return isUCV11.HasValue && isUCV11.Value;
            }
        }
		/// <summary>
		/// Runs the image and tooltip change through threadHelper.runInUiThread, so the PictureBox
		/// is always touched on the UI thread, whichever thread raises the event.
		/// </summary>
		private void AppShareTaskListener_OnTaskFinished()
		{
			threadHelper.runInUiThread(
				delegate {
					picRemoteBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionRemoteAccessButton;
					tooltip.SetToolTip(picRemoteBtn, AddinResources.RegionRemoteBtn);
				}
			);
		}
		
		/// <summary>
		/// Choose Join Remote according if we have a invitation or not 
		/// </summary>
		/// <param name="mailItem"></param>
		private void chooseRemoteButton(MailItem mailItem)
		{
			// For an invitation mail, the join button moves onto the remote button's position.
			// When isPridaLorAvailable returns false, chat, conference and TMW are hidden, and the
			// remote and join states set just before stay as they are.
			if (isAppShareInvitationEmail(mailItem))
			{
				log.debug("This email is an invitation to a web collaboration");
				picJoinRemoteBtn.Location = new System.Drawing.Point(picRemoteBtn.Location.X,picRemoteBtn.Location.Y);
				picRemoteBtn.Enabled = false;
				picRemoteBtn.Visible = false;

				if (Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().isPridaLorAvailable())
				{
					log.debug("FusionRegion - isPridaLorAvailable = true");
					picJoinRemoteBtn.Enabled = DeploymentOption_AppShareButtonEnabled && !WebRtcEnableScreenSharing;
					picJoinRemoteBtn.Visible = DeploymentOption_AppShareButtonEnabled && !WebRtcEnableScreenSharing;
					picChatBtn.Visible = picChatBtn.Enabled = DeploymentOption_ChatButtonEnabled;
					picConference.Visible = true;
					picTMWBtn.Visible = true;						
					picRemoteBtn.Visible = picRemoteBtn.Enabled = DeploymentOption_AppShareButtonEnabled && !WebRtcEnableScreenSharing;
					picJoinRemoteBtn.Visible = picJoinRemoteBtn.Enabled = DeploymentOption_AppShareButtonEnabled && !WebRtcEnableScreenSharing;
				}
				else
				{
					log.debug("FusionRegion - isPridaLorAvailable = false");
					picConference.Visible = false;
					picChatBtn.Visible = false;
					picTMWBtn.Visible = false;
				}
			}
			else
			{
				picJoinRemoteBtn.Enabled = false;
				picJoinRemoteBtn.Visible = false;
				if (Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().isPridaLorAvailable())
				{
					log.debug("FusionRegion - isPridaLorAvailable = true");
					picRemoteBtn.Enabled = DeploymentOption_AppShareButtonEnabled && !WebRtcEnableScreenSharing;
					picRemoteBtn.Visible = DeploymentOption_AppShareButtonEnabled && !WebRtcEnableScreenSharing;
					picChatBtn.Visible = picChatBtn.Enabled = DeploymentOption_ChatButtonEnabled;
					picConference.Visible = true;
					picTMWBtn.Visible = true;
					picRemoteBtn.Visible = picRemoteBtn.Enabled = DeploymentOption_AppShareButtonEnabled && !WebRtcEnableScreenSharing;
					picJoinRemoteBtn.Visible = picJoinRemoteBtn.Enabled = DeploymentOption_AppShareButtonEnabled && !WebRtcEnableScreenSharing;
				} else {
					log.debug("FusionRegion - isPridaLorAvailable = false");
					picConference.Visible = false;
					picChatBtn.Visible = false;
					picTMWBtn.Visible = false;
				}
			}
            
			// Switches chat and conference from the "New" images the designer starts with to the
			// plain images, when the service is available and IsUCV11 is false.
			if (Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().isPridaLorAvailable() && !IsUCV11)
			{
				log.debug("FusionRegion - isPridaLorAvailable - true");
				picChatBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionChatButton;
				picConference.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionConferenceButton;
			}
		}

		/// <summary>
		/// Reads the address from the Outlook session only while the cached value is null or empty,
		/// and otherwise returns the cache. Any exception stores and returns an empty string.
		/// </summary>
		private string getCurrentUserAdress()
		{
			try
			{
				if (String.IsNullOrEmpty(currentUserAddress))
				{
					log.debug("Loading CurrentUser Address");
                    currentUserAddress = Globals.ThisAddIn.Application.Session.CurrentUser.Address;
				}
			}
			catch (Exception e)
			{
				log.error("Exception on getCurrentUserAdress:" + e.ToString());
				currentUserAddress = String.Empty;
			}

			log.debug("CurrentUser Address: " + currentUserAddress);
			return currentUserAddress;
		}

        /// <summary>
        /// Callers run adjustRegionVisibility first, so for an item it hid, this method returns
        /// without touching any button. A null item also returns at once.
        /// </summary>
        private void refreshRegionUI(MailItem mailItem)
        {
            // Skip for non-visible Region.
            if ( ! this.Visible || mailItem == null)
            {
                return;
            }
            
			// TMW state is looked up only in cached mode, using the ID that pridaLorNamesCache
			// derives from the item. Outside cached mode, the TMW image keeps whatever state it
			// already had.
			if (Fusion4Office.Outlook.Common.Cache.Instance.CachedMode) {
				string userID = pridaLorNamesCache.getPridaLorID(mailItem);
				if (tmwManager.isTMWSetForUser(userID)) {
                    setTMWButtonImage_Set();
                } else {
                    setTMWButtonImage_Normal();
                }
            }

            if (voiceMailHelper != null)
            {
                voiceMailHelper.reset(mailItem);
            }
            else
            {
                log.debug("VoiceMail helper is null");
            }
            
            chooseRemoteButton(mailItem);
        }

		/// <summary>
		/// Hides the region for a null item, for a blank sender address, or when the sender equals
		/// the current user ignoring case. Otherwise it shows the region. The user's own mail
		/// therefore never shows call or chat buttons aimed at the user.
		/// </summary>
		private void adjustRegionVisibility(MailItem mailItem)
		{
			if (mailItem != null)
			{
				string senderEmailAddress = mailItem.SenderEmailAddress;
				log.debug("mailItem.SenderEmailAddress: " + senderEmailAddress);

				string currentUserAddress = getCurrentUserAdress();
				log.debug("currentUserAddress: " + currentUserAddress);
				// If current user is the sender, do not show region.
				if (String.IsNullOrWhiteSpace(senderEmailAddress) || String.Compare(senderEmailAddress, currentUserAddress, true) == 0)
				{
					log.debug("Sender is null or equal current user. Will not show Region for this item.");
					this.Visible = false;
				}
				else
				{
					if (Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.FindContactByUCCache)
					{
						var dummy = Fusion4Office.Outlook.Common.Cache.Instance;
						if (dummy != null)
						{
							dummy.FindContact(mailItem.SenderName);
						}
					}
					this.Visible = true;
				}
			}
			else
			{
				log.debug("Item is null. Will not show Region for this item.");
				this.Visible = false;
			}
		}

		/// <summary>
		/// Hides the region while the explorer's current folder has the same name as the default
		/// Outbox. If either folder or its name is null or empty, the test is skipped. Otherwise it
		/// runs the same visibility and refresh steps as FusionRegion_ADXAfterFormShow.
		/// </summary>
		private void FusionRegion_ItemSelectionChanged()
		{
            if (explorer != null)
            {
                MAPIFolder outbox = explorer.Session.GetDefaultFolder(OlDefaultFolders.olFolderOutbox);
                MAPIFolder currentFolder = explorer.CurrentFolder;
                if (outbox != null && currentFolder != null)
                {
                    if (!String.IsNullOrEmpty(outbox.Name) && !String.IsNullOrEmpty(currentFolder.Name))
                    {
                        if (outbox.Name == currentFolder.Name)
                        {
                            log.debug("currentFolder is outBox. Will not show Region for this item.");
                            this.Visible = false;
                            return;
                        }
                    }
                }
            }

			MailItem mailItem = getCurrentMailItem();
			adjustRegionVisibility(mailItem);
            refreshRegionUI(mailItem);
		}

		private void FusionRegion_ADXBeforeFormShow()
		{}

		/// <summary>
		/// getCurrentMailItem uses the explorer set by InitializeExplorer to choose between the
		/// selection and the inspector, so InitializeExplorer has to run before the item is read.
		/// </summary>
		private void FusionRegion_ADXAfterFormShow()
		{
			//explorer cannot get in ADXBeforeFormShow
			InitializeExplorer();
			MailItem mailItem = getCurrentMailItem();
			adjustRegionVisibility(mailItem);
            refreshRegionUI(mailItem);
		}

		/// <summary>
		/// Updates visibility for the current item, then registers the sender with regionManager.
		/// Only a sender that is a FusionRegion is added, and a null sender stops right after the
		/// visibility update.
		/// </summary>
		private void FusionRegion_ADXNewInspector(object sender, ADXNewInspectorEventArgs args)
		{
			MailItem mailItem = getCurrentMailItem();
			adjustRegionVisibility(mailItem);

			if (sender == null)
				return;

			if (sender is FusionRegion)
			{
				FusionRegion form = sender as FusionRegion;
				regionManager.add(form);
			}
		}

		#region Region Buttons - Call Button
		#region MouseOver - Change Image
		/// <summary>
		/// Besides swapping in the hover image, this handler reapplies the chat, conference, TMW,
		/// remote and join visibility from the deployment and WebRTC flags each time the pointer
		/// rests on the call button while the service is available.
		/// </summary>
		void picCallBtn_MouseHover(object sender, EventArgs e)
		{
            log.debug("picCallBtn_MouseHover - Enter");
			if (Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().isPridaLorAvailable()) {
                if (IsUCV11)
                {
                    //for UC11 return image has been changed
                    log.debug("picCallBtn_MouseHover - Enter");
                    picCallBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionCallButtonHoverNew;
                }
                else
                {
                    picCallBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionCallButtonHover;
                }
                
				log.debug("picCallBtn_MouseHover - isPridaLorAvailable = true");
				picChatBtn.Visible = picChatBtn.Enabled = DeploymentOption_ChatButtonEnabled;
				picConference.Visible = true;
				picTMWBtn.Visible = true;
				picRemoteBtn.Visible = picRemoteBtn.Enabled = DeploymentOption_AppShareButtonEnabled && !WebRtcEnableScreenSharing;
				picJoinRemoteBtn.Visible = picJoinRemoteBtn.Enabled = DeploymentOption_AppShareButtonEnabled && !WebRtcEnableScreenSharing;
			}
            log.debug("picCallBtn_MouseHover - Left");
		}
		
		/// <summary>
		/// Always restores the plain call image, whichever image the hover handler set.
		/// </summary>
		void picCallBtn_MouseLeave(object sender, EventArgs e)
		{
			picCallBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionCallButton;
		}

		/// <summary>
		/// Chat counts as available when INSTANT_MESSAGING is accessible or UseLyncForChat is set.
		/// The same test guards the leave and click handlers. Otherwise only the tooltip changes,
		/// to the disabled text, and the image stays.
		/// </summary>
		void picChatBtn_MouseHover(object sender, EventArgs e)
		{
			if (PridaLor.Fusion.Office2010.Outlook.Lifecycle.FeatureAccessor.isFeatureAccessible(PridaLor.Fusion.Office2010.Outlook.Lifecycle.FEATUREIDS.INSTANT_MESSAGING) || PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat) {
				tooltip.SetToolTip(picChatBtn, AddinResources.RegionChatBtn);
                if (IsUCV11)
                {
                    picChatBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionChatButtonHoverNew;
                }
                else
                {
                    picChatBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionChatButtonHover;
                }
			} else {
				tooltip.SetToolTip(picChatBtn, AddinResources.ChatDisabled);
			}
		}
		
		void picChatBtn_MouseLeave(object sender, EventArgs e)
		{
            if (PridaLor.Fusion.Office2010.Outlook.Lifecycle.FeatureAccessor.isFeatureAccessible(PridaLor.Fusion.Office2010.Outlook.Lifecycle.FEATUREIDS.INSTANT_MESSAGING) || PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat)
			{
                if (IsUCV11)
                {
                    picChatBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionChatButtonNew;
                }
                else
                {
                    picChatBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionChatButton;
                }
			}
		}
		#endregion

		// Mouse Click on Call Button
		void picCallBtn_MouseClick(object sender, MouseEventArgs e)
		{
			// Calls the sender through CallContact's chain of phone and email fallbacks.
			CallContact();
		}
		#endregion

		#region Region Buttons - Chat Button
		// Mouse Click on Chat Button
		void picChatBtn_MouseClick(object sender, MouseEventArgs e)
		{
            if (PridaLor.Fusion.Office2010.Outlook.Lifecycle.FeatureAccessor.isFeatureAccessible(PridaLor.Fusion.Office2010.Outlook.Lifecycle.FEATUREIDS.INSTANT_MESSAGING) || PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat)
			{
				StartChat();
			}
		}
		#endregion

		#region Region Buttons - Remote Control Button
		// Mouse Click on Remote Control Button
		void picRemoteBtn_MouseClick(object sender, MouseEventArgs e)
		{
            // APPSHARE access or UseLyncForChat allows the action. When no single mail item is
            // selected, nothing happens. Passing a null join URL makes StartAppShare start a new
            // session instead of joining one.
            if (PridaLor.Fusion.Office2010.Outlook.Lifecycle.FeatureAccessor.isFeatureAccessible(PridaLor.Fusion.Office2010.Outlook.Lifecycle.FEATUREIDS.APPSHARE) || PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat)
			{
				MailItem mailitem = getCurrentMailItem();
				if(mailitem==null) return;
				StartAppShare(mailitem, null);
			}
		}

		// MouseOver - Change Image
		void picRemoteBtn_MouseHover(object sender, EventArgs e)
		{
			if (PridaLor.Fusion.Office2010.Outlook.Lifecycle.FeatureAccessor.isFeatureAccessible(PridaLor.Fusion.Office2010.Outlook.Lifecycle.FEATUREIDS.APPSHARE) || PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat)
			{
				tooltip.SetToolTip(picRemoteBtn, AddinResources.RegionRemoteBtn);
				// The hover image is applied only while no app-share task is pending, so the
				// waiting image set by StartAppShare stays until the task finishes.
				if (AppShareTaskListener.taskNotCreated())
					picRemoteBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionRemoteAccessButtonHover;
			} else {
				tooltip.SetToolTip(picRemoteBtn, AddinResources.WebCollaborationDisabled);
			}
		}

		void picRemoteBtn_MouseLeave(object sender, EventArgs e)
		{
			if (PridaLor.Fusion.Office2010.Outlook.Lifecycle.FeatureAccessor.isFeatureAccessible(PridaLor.Fusion.Office2010.Outlook.Lifecycle.FEATUREIDS.APPSHARE) || PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat)
			{
                if (AppShareTaskListener.taskNotCreated())
                    picRemoteBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionRemoteAccessButton;
			}
		}
		#endregion

		#region Region Buttons - Join Remote Control Button
		// Mouse Click on Remote Control Button
		void picJoinRemoteBtn_MouseClick(object sender, MouseEventArgs e)
		{
			// Joins using the value of the FusionAppShareParticipantURL property. If that property
			// is missing, joinURL is null, and StartAppShare returns at once because its mail
			// argument is null as well.
			if (PridaLor.Fusion.Office2010.Outlook.Lifecycle.FeatureAccessor.isFeatureAccessible(PridaLor.Fusion.Office2010.Outlook.Lifecycle.FEATUREIDS.APPSHARE) || PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat)
			{
				MailItem mailitem = getCurrentMailItem();
				if (mailitem == null) return;
				string joinURL, url;
				getAppShareLinksFromEmail(mailitem, out joinURL, out url);

				StartAppShare(null, joinURL);
			}
		}

		// MouseOver - Change Image
		void picJoinRemoteBtn_MouseHover(object sender, EventArgs e)
		{
			if (PridaLor.Fusion.Office2010.Outlook.Lifecycle.FeatureAccessor.isFeatureAccessible(PridaLor.Fusion.Office2010.Outlook.Lifecycle.FEATUREIDS.APPSHARE) || PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat)
			{
				tooltip.SetToolTip(picJoinRemoteBtn, AddinResources.RegionJoinRemoteBtn);
				picJoinRemoteBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionDownloadHover;
			}
			else
			{
				tooltip.SetToolTip(picJoinRemoteBtn, AddinResources.WebCollaborationDisabled);
			}
		}

		void picJoinRemoteBtn_MouseLeave(object sender, EventArgs e)
		{
			if (PridaLor.Fusion.Office2010.Outlook.Lifecycle.FeatureAccessor.isFeatureAccessible(PridaLor.Fusion.Office2010.Outlook.Lifecycle.FEATUREIDS.APPSHARE) || PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat)
			{
				picJoinRemoteBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionDownload;
			}

		}
		#endregion

		#region Region Buttons - TellMeWhen
		/// <summary>
		/// Changes nothing outside cached mode. The Tag set here is what makes the hover and leave
		/// handlers keep the set image.
		/// </summary>
		private void setTMWButtonImage_Set()
		{
			if (Fusion4Office.Outlook.Common.Cache.Instance.CachedMode)
			{
                if (IsUCV11)
                {
                    picTMWBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionTMWButtonSetNew;
                }
                else
                {
                    picTMWBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionTMWButtonSet;
                }
				picTMWBtn.Image.Tag = "RegionTMWButtonSet";
				tooltip.SetToolTip(picTMWBtn, AddinResources.TMWContextDeactivateLabel);
			}
		}
		/// <summary>
		/// Restores the plain image, its Tag and the activate tooltip, with no conditions.
		/// </summary>
		private void setTMWButtonImage_Normal()
		{
			picTMWBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionTMWButton;
			picTMWBtn.Image.Tag = "RegionTMWButton";
			tooltip.SetToolTip(picTMWBtn, AddinResources.TMWContextActivateLabel);
		}
		/// <summary>
		/// Shows the hover image only while the service is available. The Tag is reset to the plain
		/// value in either case.
		/// </summary>
		private void setTMWButtonImage_Hover()
		{
			if (Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().isPridaLorAvailable())
			{
				picTMWBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionTMWButtonHover;
			}
			picTMWBtn.Image.Tag = "RegionTMWButton";
		}
		/// <summary>
		/// In cached mode, a TMW that is already set keeps its image and tooltip. Otherwise the
		/// handler resolves the sender's SMTP address through a new RDO session and resolver, and
		/// chooses the activate or deactivate text from tmwManager. If any step throws or finds
		/// nothing, the generic label from resources is kept. The hover image is applied last.
		/// </summary>
		void picTMWBtn_MouseHover(object sender, EventArgs e)
		{
			if (Fusion4Office.Outlook.Common.Cache.Instance.CachedMode && picTMWBtn.Image.Tag.ToString() == "RegionTMWButtonSet")
				return;
			string label = AddinResources.ResourceManager.GetString("MailInspectorButtonTellMeWhenLabel", AddinResources.Culture);
			try
			{
				MailItem email = getCurrentMailItem();

				// Find contact using UC
				ICommunicationAddress UC_phoneNumberFinded = null;
				if (email != null)
				{
					string smtpSender = null;
					log.info("Resolve user by UC - find contact by mail procedure");
					smtpSender = Fusion4Office.Outlook.Common.Cache.Instance.GetSmtpOfSender(email);

					if (Fusion4Office.Outlook.Common.EmailUtils.IsValid(smtpSender))
					{
						log.debug("Creating RDO Session: new_RDOSession() (5)");
						// A new RDO session bound to Outlook's MAPI session is created on each
						// hover, instead of using the shared rdoSession.
						Redemption.RDOSession oSession = Redemption.RedemptionLoader.new_RDOSession();
						oSession.MAPIOBJECT = Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.OutlookContext.getOutlookApplication().Session.MAPIOBJECT;
						Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AbstractCommunicationAddressResolver car = Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.CommunicationAddressResolverFactory.getCommunicationAddressResolver(smtpSender, oSession) as Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AbstractCommunicationAddressResolver;
						// It's a valid smtp, we can search for him
						if (car != null)
						{
							car.setRightClick(false);
							UC_phoneNumberFinded = car.resolve(PhoneNumber.FindMode.INSTANT_MESSAGING);
							if (UC_phoneNumberFinded != null)
							{
								if (tmwManager.isTMWSetForUser(UC_phoneNumberFinded))
								{
									label = AddinResources.TMWContextDeactivateLabel;
								}
								else
								{
									label = AddinResources.TMWContextActivateLabel;
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				log.warning("Could not check TMW for the current entry");
			}
			tooltip.SetToolTip(picTMWBtn, label);

			setTMWButtonImage_Hover();
		}

		/// <summary>
		/// Keeps the set image in place. Outside cached mode, setTMWButtonImage_Set never writes
		/// that Tag, so this handler always restores the plain image there.
		/// </summary>
		void picTMWBtn_MouseLeave(object sender, EventArgs e)
		{
			if (picTMWBtn.Image.Tag.ToString() == "RegionTMWButtonSet")
				return;
			setTMWButtonImage_Normal();
		}

		/// <summary>
		/// This handler only passes the sender's address to handleTMWForUser and does not change
		/// the image itself. The ITMWListener callbacks below update the image when they run.
		/// </summary>
		void picTMWBtn_MouseClick(object sender, MouseEventArgs e)
		{
			Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler adh = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler(getCurrentMailItem());
			tmwManager.handleTMWForUser(adh.Address);
		}
		#endregion

		#region Region Buttons - Conference
		// MouseOver - Change Image
		void picConference_MouseHover(object sender, EventArgs e)
		{
			// Only CONFERENCE access counts for this button. UseLyncForChat has no effect here,
			// unlike the chat and remote buttons.
			if (PridaLor.Fusion.Office2010.Outlook.Lifecycle.FeatureAccessor.isFeatureAccessible(PridaLor.Fusion.Office2010.Outlook.Lifecycle.FEATUREIDS.CONFERENCE))
			{
				tooltip.SetToolTip(picConference, AddinResources.RegionConference);
                if (IsUCV11)
                {
                    picConference.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionConferenceButtonHoverNew;
                }
                else
                {
                    picConference.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionConferenceButtonHover;
                }
			} else {
				tooltip.SetToolTip(picConference, AddinResources.ConferenceDisabled);
			}
		}
		
		void picConference_MouseLeave(object sender, EventArgs e)
		{
            if (PridaLor.Fusion.Office2010.Outlook.Lifecycle.FeatureAccessor.isFeatureAccessible(PridaLor.Fusion.Office2010.Outlook.Lifecycle.FEATUREIDS.CONFERENCE))
			{
                if (IsUCV11) {
					picConference.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionConferenceButtonNew;
                } else {
					picConference.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionConferenceButton;
                }
			}
		}
		
		// Mouse Click on Conference Button
		void picConference_MouseClick(object sender, MouseEventArgs e)
		{
            if (PridaLor.Fusion.Office2010.Outlook.Lifecycle.FeatureAccessor.isFeatureAccessible(PridaLor.Fusion.Office2010.Outlook.Lifecycle.FEATUREIDS.CONFERENCE))
            {
				StartConference();
			}
		}
		#endregion

		#region Region Buttons - Call Arrow
		void picCallArrow_MouseHover(object sender, EventArgs e)
		{
			picCallArrow.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.ArrowHover;
		}
		
		/// <summary>
		/// Builds a drop-down with one entry per sender number, plus one entry for the sender, and
		/// each entry's Tag holds what callMenu_ItemClicked dials. Whenever any UC numbers exist,
		/// they are listed in place of the plain numbers.
		/// </summary>
		void picCallArrow_MouseClick(object sender, MouseEventArgs e)
		{
			bool hasNumber = false;
			string prefPhoneNumberNormalized = null;

			ContextMenuStrip callMenu = new ContextMenuStrip();
			callMenu.ItemClicked += new ToolStripItemClickedEventHandler(callMenu_ItemClicked);

			MailItem mailItem = getCurrentMailItem();

			Fusion4Office.Outlook.Common.ContactInformation cachedPerson = null;
			ICommunicationAddress UC_phoneNumberFinded = null;
			// The contact cache is consulted only when CachedMode is false. In cached mode,
			// cachedPerson stays null and the AddressHandler branch below supplies the numbers.
			if (!Fusion4Office.Outlook.Common.Cache.Instance.CachedMode)
			{
                cachedPerson = Fusion4Office.Outlook.Common.Cache.Instance.GetContactInformation(mailItem.SenderEmailAddress);
			}
			Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler senderAdh = null;

			List<PhoneNumber> phoneList = null;
			string defaultPhoneNumberFormatted = null;

			if (cachedPerson != null) {
				if (cachedPerson.UcPhoneNumbers != null && cachedPerson.UcPhoneNumbers.Count > 0) {
					phoneList = cachedPerson.UcPhoneNumbers;
				} else {
					phoneList = cachedPerson.PhoneNumbers;
				}
			} else {
				string smtpSender = string.Empty;
				if (!Fusion4Office.Outlook.Common.Cache.Instance.CachedMode) {
	                log.info("Resolve user by UC - find contact by mail procedure");
	                smtpSender = Fusion4Office.Outlook.Common.Cache.Instance.GetSmtpOfSender(mailItem);
	                if (Fusion4Office.Outlook.Common.EmailUtils.IsValid(smtpSender))
	                {
						log.debug(String.Format("Searching address ({0}) in UC all contacts", smtpSender));
						log.debug("Creating RDO Session: new_RDOSession() (6)");
						Redemption.RDOSession oSession = Redemption.RedemptionLoader.new_RDOSession();
						oSession.MAPIOBJECT = Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.OutlookContext.getOutlookApplication().Session.MAPIOBJECT;
						Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AbstractCommunicationAddressResolver car = Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.CommunicationAddressResolverFactory.getCommunicationAddressResolver(smtpSender, oSession) as Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AbstractCommunicationAddressResolver;
						// It's a valid smtp, we can search for him
						if (car != null) {
							UC_phoneNumberFinded = car.resolve(PhoneNumber.FindMode.INSTANT_MESSAGING);
							if (UC_phoneNumberFinded != null)
							{
	                            log.debug("Contact found in UC");
								if( UC_phoneNumberFinded.IsThereUCPhoneNumbers() )
								{
									phoneList = UC_phoneNumberFinded.getUCPhoneNumbers();
								}else{
									phoneList = UC_phoneNumberFinded.getPhoneNumbers();
								}
							}
						}
	                }
				}else{
					senderAdh = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler(mailItem, PhoneNumber.FindMode.INSTANT_MESSAGING);
					if (senderAdh != null && senderAdh.Address != null) {
						if (senderAdh.Address.IsThereUCPhoneNumbers()) {
							phoneList = senderAdh.Address.getUCPhoneNumbers();
						} else {
							phoneList = senderAdh.Address.getPhoneNumbers();
						}
					}
				}
			}

			// The first number with non-blank text becomes the fallback, and the last BUSINESS or
			// BUSINESS2 number becomes the preferred one. For the list mobile, business,
			// business2, the fallback is the mobile number and the preferred number is business2.
			if (phoneList != null) {
				foreach (PhoneNumber pn in phoneList) {
					if (String.IsNullOrWhiteSpace(defaultPhoneNumberFormatted))
					{
						defaultPhoneNumberFormatted = pn.FormattedNumber;
					}
					
					if (pn.Type == PhoneNumber.Types.BUSINESS || pn.Type == PhoneNumber.Types.BUSINESS2) {
						prefPhoneNumberNormalized = pn.FormattedNumber;
					}

					ToolStripMenuItem phoneMenuItem = new ToolStripMenuItem(pn.TypeName + " : " + pn.FormattedNumber, Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources.VoiceMediaPresence_1000);
					phoneMenuItem.Tag = pn.FormattedNumber;
					callMenu.Items.Add(phoneMenuItem);

					hasNumber = true;
				}
			}
			
			// Set a valid prefPhoneNumberNormalized
			if( String.IsNullOrWhiteSpace(prefPhoneNumberNormalized) )
			{
				prefPhoneNumberNormalized = defaultPhoneNumberFormatted??"";
			}

			// A sender entry is added when any source found the contact. Its name and email come
			// from the cache first, then the resolver, then the AddressHandler, and GetBetterName
			// may replace the name.
			if( ( senderAdh != null && senderAdh.Address != null && !String.IsNullOrWhiteSpace(senderAdh.Address.getEmailAddress()) ) || ( cachedPerson != null || UC_phoneNumberFinded != null) )
			{
				string senderName = String.Empty;
				string senderEmail = String.Empty;
				
				if( cachedPerson != null )
				{
					senderName = cachedPerson.Name;
					senderEmail = cachedPerson.EmailAddress;
				}else if( UC_phoneNumberFinded != null ) {
					senderName = UC_phoneNumberFinded.getName();
					senderEmail = UC_phoneNumberFinded.getEmailAddress();
				}else{
					senderName = senderAdh.Address.getName();
					senderEmail = senderAdh.Address.getEmailAddress();
				}
				
				if(!String.IsNullOrEmpty(senderName) && !String.IsNullOrEmpty(senderEmail))
				{						
					senderName = Fusion4Office.Outlook.Common.Cache.Instance.GetBetterName(senderName,senderEmail,mailItem);
					ToolStripMenuItem senderMenuItem = new ToolStripMenuItem(senderName, Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources.Device_PC);
					log.debug("Admin allows MS Lync for call? "+ Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.AllowLyncForCall.ToString());
					log.debug("MS Lync is installed? "+ Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.IsMSLyncInstalled.ToString());
					log.debug("Can use MS Lync for call? "+ Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.CanUseLyncForCall.ToString());
					log.debug("Current preferred number: "+ prefPhoneNumberNormalized);
					// The sender entry dials the email address when CanUseLyncForCall is set or no
					// number is known, and the preferred number otherwise. A sender without
					// numbers can therefore still be called by address.
					if( Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.CanUseLyncForCall || String.IsNullOrWhiteSpace(prefPhoneNumberNormalized) )
					{
						senderMenuItem.Tag = senderEmail;
					}else{
						senderMenuItem.Tag = prefPhoneNumberNormalized;
					}
					if(senderMenuItem.Tag != null)
					{
						callMenu.Items.Add(senderMenuItem);
						hasNumber = true;
					}
				}
			}

			// p is (0, 0), so the menu opens at (-28, 20) relative to the arrow, which is 28
			// pixels left of it and 20 below its top-left corner.
			if (hasNumber)
			{
				Point p = new Point();

				callMenu.BackColor = System.Drawing.Color.White;
				callMenu.Show(picCallArrow, new Point(p.X - 28, p.Y + 20));
			}
			else
			{
                // When there are no numbers and no usable sender entry, the user gets an error box
                // instead of an empty menu.
                log.debug("Can't create call menu, no number found!!");
                MessageBox.Show(AddinResources.RegionError, AddinResources.RegionCannotShowNumber, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		
		void picCallArrow_MouseLeave(object sender, EventArgs e)
		{
			picCallArrow.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.Arrow;
		}
		#endregion

		#region Context Menus
		/// <summary>
		/// Recovers the number from the text that picPlayDevArrow_MouseClick built. "Desk : 1234"
		/// splits into two parts and gives "1234" after Trim. Text without a colon is used whole.
		/// Text with two or more colons falls back to the part before the first colon.
		/// </summary>
		void devPlayMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			string[] parts = e.ClickedItem.Text.Split(':');
			string number = parts[0];
			if (parts.Length == 2)
			{
				number = parts[1];
			}
			if (!String.IsNullOrWhiteSpace(number))
			{
				number = number.Trim();
				MakeVMCall(number);
			}
		}
		
		/// <summary>
		/// Dials the Tag of the clicked entry, which is a phone number or the sender's email,
		/// through a MakeCallTask. A pending call task causes the click to be ignored. A failure
		/// while starting the task deletes it, so later clicks still work.
		/// </summary>
		void callMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			string number = e.ClickedItem.Tag.ToString();

			if (!String.IsNullOrWhiteSpace(number)) {
				number = number.Trim();
                if (MakeCallTaskListener.taskNotCreated()) {
					try {
						log.debug("Calling<" + number + "> by FormRegion");
						MakeCallTaskListener.setTask(new MakeCallTask(number, MakeCallTaskListener));
						MakeCallTaskListener.RunTask();
					} catch (Exception ex) {
						log.error("Exception during makeCall() {0}", ex);
						MakeCallTaskListener.DeleteTask();
					}
				} else {
					log.debug("Request has already been sent, so click is rejected");
				}
			} else {
				log.info("this contact has no phone and no email to call");
			}
		}
		#endregion
		
		#region Methods - Start Call - Chat - Appshare - Conference
		/// <summary>
		/// Attempts to call or a contact/person the email came from in the following manner (in this order):
		/// 1) Via an "available" phone number for the contact 2) Via the sender's email address
		/// </summary>
		private void CallContact()
		{
			// Search order: the cached contact found by Sender.Address (UC numbers first), then an
			// AddressHandler using SEARCH_EVERYTHING_BUT_DB, then detectPhoneAddress's numbers,
			// and finally the sender's SMTP address. Any exception in the chain is only logged at
			// debug level.
			try
			{
				string numberToCall = null;
				List<PhoneNumber> phones = new List<PhoneNumber>();
				MailItem mailItem = getCurrentMailItem();
                if (mailItem == null) {
                    log.warning("outlook mail item is null !?");
                    return;
                }
                if (mailItem.Sender != null) {
                    log.verbose("searching cache for address {0}", mailItem.Sender.Address);
                    var cachedContact = Fusion4Office.Outlook.Common.Cache.Instance.GetContactInformation(mailItem.Sender.Address);
                    if (cachedContact != null) {
                        log.verbose("contact found in cache");
                        if (cachedContact.UcPhoneNumbers != null && cachedContact.UcPhoneNumbers.Count > 0) {
                            phones = cachedContact.UcPhoneNumbers;
                        } else if (cachedContact.PhoneNumbers != null && cachedContact.PhoneNumbers.Count > 0) {
                            phones = cachedContact.PhoneNumbers;
                        }
                    }
                }
                if (phones.Count == 0) {
					// Phones from sender.
					Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler senderAdh = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler(mailItem, PhoneNumber.FindMode.SEARCH_EVERYTHING_BUT_DB);
					if (senderAdh != null && senderAdh.Address != null) {
                        if (senderAdh.Address.IsThereUCPhoneNumbers()) {
                            phones = senderAdh.Address.getUCPhoneNumbers();
                        } else {
                            phones = senderAdh.Address.getPhoneNumbers();
    					}
					}
                }
				
                // Business type first.
                if (phones.Count > 0) {
                    // Unlike picCallArrow, the first business number in list order wins here. For
                    // the list mobile, business2, business, the call goes to business2.
                    numberToCall = phones
                        .Where(pn => pn != null && (pn.Type == PhoneNumber.Types.BUSINESS || pn.Type == PhoneNumber.Types.BUSINESS2))
                        .Select(pn => pn.FormattedNumber)
                        .FirstOrDefault();
                    if (String.IsNullOrWhiteSpace(numberToCall)) {
                        numberToCall = phones[0].FormattedNumber;
                    }
                }
				
				// At this point, any valid phones on contact have already been found.
				// We will now try fallback to certain mail item properties.
				// The reason for being a "fallback" is that we only want these numbers/addresses once all contact phone numbers fail.
				// The declaration ordering reflects the specific order of the fallback attempts (first check comes first).

				if (String.IsNullOrWhiteSpace(numberToCall)) {
					// Now fallback to MailItem Phone numbers which are usually non UC or "public" telephone numbers
					Siemens.NorsaRio.Sdk.Osc.Communication.ICommunicationAddress phoneAddress = detectPhoneAddress(mailItem);
					// detectPhoneAddress returns a new object unless it throws, so the email
					// fallback below is reached whenever neither source yields a number.
					if (phoneAddress != null) {
						numberToCall = getBusinessPhoneNumber(phoneAddress.getPhoneNumbers());
						if (String.IsNullOrWhiteSpace(numberToCall) && phoneAddress.getPhoneNumbers() != null && phoneAddress.getPhoneNumbers().Count > 0) {
							numberToCall = phoneAddress.getPhoneNumbers()[0].FormattedNumber;
						}
						if (String.IsNullOrWhiteSpace(numberToCall)) {
							numberToCall = detectSmtpAddress(mailItem);
							log.debug("No phone number found. fall back to email <" + numberToCall + ">");
						}
					}
				}

				if (String.IsNullOrWhiteSpace(numberToCall)) {
					log.debug("Can't call, no number found!!");
					MessageBox.Show(AddinResources.RegionErrorNoNumber, AddinResources.RegionErrorCannotMakeCall, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				} else {
					if (MakeCallTaskListener.taskNotCreated()) {
						try {
							log.debug("Calling <" + numberToCall + "> by FormRegion");
							MakeCallTaskListener.setTask(new MakeCallTask(numberToCall, MakeCallTaskListener));
							MakeCallTaskListener.RunTask();
						} catch (Exception ex) {
							log.error("Exception during makeCall() {0}", ex);
							MakeCallTaskListener.DeleteTask();
						}
					} else {
						log.debug("Request has already been sent, so click is rejected");
					}
				}
			} catch (Exception ex) {
				log.debug("Exception when trying to call." + ex.Message);
			}
		}
		
		/// <summary>
		/// Method to handle "StartChat" from the <see cref="FusionRegion"/> chat button clicked.
		/// </summary>
		private void StartChat()
		{
			// The target list starts with the sender's email when UseLyncForChat is set, or the
			// sender's chat address otherwise. Each recipient's IM address that is not the user's
			// own is appended. For sender s and recipients r1 and r2, the result is "s;r1;r2" once
			// the trailing semicolon is cut. An empty sender target stops with an error box, even
			// when the recipients have addresses.
			try {
				//Title
				MailItem mailItem = getCurrentMailItem();
				Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler senderAdh = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler(mailItem);
                string sSubject = mailItem.Subject;
                
				string to = (Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat) ? senderAdh.Address.getEmailAddress() : senderAdh.Address.getChatAddress();
				if (senderAdh != null && senderAdh.Address != null) {
					log.info(String.Format("Current Address is: {0} - {1} ", senderAdh.Address.getEmailAddress(), senderAdh.Address.getChatAddress()));
				} else {
					log.warning("Couldn't load Address object");
				}
				
				if (String.IsNullOrEmpty(to)) {
					MessageBox.Show(AddinResources.RegionErrorNoChat, AddinResources.RegionErrorCahnnotStartChat, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				foreach (Recipient oRecipient in mailItem.Recipients) {
					Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor addressEntryAcc = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor(oRecipient.AddressEntry);
					
					if (!addressEntryAcc.isMyOwn()) {
						string imAddress = getImAddressFromEntry(addressEntryAcc);
						if (!String.IsNullOrWhiteSpace(imAddress)) {
							if (!to.EndsWith(";")) {
								to += ";";
							}
							to += imAddress + ";";
						}
					}
				}
				
				if (to.Length > 0 && to.EndsWith(";")) {
					to = to.Substring(0, to.Length - 1);
				}
				
				log.debug("Try to start a chat to: " + to);
				if (ChatTaskListener.taskNotCreated()) {
					try {
						ChatTaskListener.setTask(new ChatTask(to, sSubject, ChatTaskListener));
						ChatTaskListener.RunTask();
					} catch (Exception ex) {
						log.error("Exception during start a chat {0}", ex);
						ChatTaskListener.DeleteTask();
					}
				} else {
					log.debug("Request has already be sent, so click is rejected");
				}
			} catch (Exception ex) {
				log.debug("Exception trying to start chat via Region Form: " + ex.Message);
			}
		}
		
		/// <summary>
		/// Method to handle "StartAppShare" from the <see cref="FusionRegion"/> Appshare button clicked.
		/// </summary>
		private void StartAppShare(MailItem mailItem, string joinURL)
		{
			// A non-empty joinURL joins an existing session. Otherwise a session is started with
			// the sender's email, plus the recipients' SMTP addresses unless UseLyncForChat is
			// set, in a list built with ';' as the separator.
			if (mailItem == null && joinURL == null)
				return;
			try {
				if (!String.IsNullOrEmpty(joinURL)) {
					log.info("joing appshare session: " + joinURL);
					if (AppShareTaskListener.taskNotCreated()) {
						try {
							AppShareTaskListener.setTask(new AppShareTask(joinURL, AppShareTaskListener));
							AppShareTaskListener.RunTask();
						} catch (Exception ex) {
							log.error("Exception when starting web collaboration {0}", ex);
							AppShareTaskListener.DeleteTask();
						}
					} else {
						log.debug("Request has already be sent, so click is rejected");
					}
				} else {
					log.info("starting appshare session");
					Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler senderAdh = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler(mailItem, PhoneNumber.FindMode.SEARCH_EVERYTHING);
					string aTo = senderAdh.Address.getEmailAddress();

					if (!Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat)
					{
						Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.SmtpFromRecipients smtpRep = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.SmtpFromRecipients(mailItem.Recipients, ';');
						smtpRep.@add(aTo);
						aTo = smtpRep.ToString();
					}
					if (String.IsNullOrEmpty(aTo))
					{
						MessageBox.Show(AddinResources.RegionErrorWebCollabNoEmail, AddinResources.RegionErrorCannotStartWebCollab, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}

					// With UseLyncForChat set, a warning asks for confirmation. Anything other
					// than OK falls back to StartChat instead of sharing.
					if (Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat)
					{
						if (MessageBox.Show(AddinResources.RegionErrorShareDesktopWarning, PridaLor.Fusion.Office2010.Outlook.Resources.GlobalResources.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
						{
							StartChat();
							return;
						}
					}

					log.debug("Try to start a appshare to: " + aTo);
					if (AppShareTaskListener.taskNotCreated())
					{
						try
						{
							AppShareTaskListener.setTask(new AppShareTask(aTo, AppShareTaskListener));
							AppShareTaskListener.RunTask();
						}
						catch (Exception ex)
						{
							log.error("Exception when starting web collaboration {0}", ex);
							AppShareTaskListener.DeleteTask();
						}
					}
					else
					{
						log.debug("Request has already be sent, so click is rejected");
					}
					// While a task is pending, the button shows the waiting image and the
					// processing tooltip, and AppShareTaskListener_OnTaskFinished restores both.
					// This also runs when an earlier pending task caused the current click to be
					// rejected.
					if (!AppShareTaskListener.taskNotCreated())
					{
						picRemoteBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionRemoteAccessButtonWaiting;
						tooltip.SetToolTip(picRemoteBtn, AddinResources.SpeedDialWebCollaborationProcessing);
					}
				}
			} catch (Exception ex) {
				log.debug("Exception trying to start appshare via Region Form: " + ex.Message);
			}
		}
		
		/// <summary>
		/// Method to handle "StartConference" from the <see cref="FusionRegion"/> Adhoc Conference.
		/// </summary>
		private void StartConference()
		{
			// Collects the sender and recipients into addressList while a splash is shown. In
			// cached mode, the AddressHandler supplies the sender, and each recipient that is not
			// the user's own entry is built from its address entry's numbers. Otherwise each party
			// is looked up in the contact cache, then through a resolver on the shared rdoSession,
			// then through its address entry.
			List<ICommunicationAddress> addressList = new List<ICommunicationAddress>();
			MailItem mailItem = getCurrentMailItem();
			Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms.SplashForm.ShowSplashScreen(AddinResources.AddContactsConferenceSplashText, 1000);
			try {
				if (Fusion4Office.Outlook.Common.Cache.Instance.CachedMode) {
                    Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler senderAdh = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler(mailItem, PhoneNumber.FindMode.SEARCH_EVERYTHING);
                    addressList.Add(senderAdh.Address);
                    foreach (Recipient r in mailItem.Recipients) {
						// Recipients
						Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor addressEntryAcc = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor(r.AddressEntry);
						if (!addressEntryAcc.isMyOwn()) {
							ICommunicationAddress ca = new CommunicationAddress(addressEntryAcc.getPhoneNumbers(PhoneNumber.FindMode.SEARCH_EVERYTHING), null, null, null, addressEntryAcc.getName());
							addressList.Add(ca);
						}
					}
				} else {
					string senderSmtp = Fusion4Office.Outlook.Common.Cache.Instance.GetSmtpOfSender(mailItem);
					if (Fusion4Office.Outlook.Common.EmailUtils.IsValid(senderSmtp)) {
						Fusion4Office.Outlook.Common.ContactInformation cachedPerson = Fusion4Office.Outlook.Common.Cache.Instance.GetContactInformation(senderSmtp);
						if (cachedPerson != null) {
							ICommunicationAddress ca = new CommunicationAddress(getPhoneNumbers(cachedPerson), null, null, null, cachedPerson.Name);
							addressList.Add(ca);
	                    } else {
							Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AbstractCommunicationAddressResolver car = Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.CommunicationAddressResolverFactory.getCommunicationAddressResolver(senderSmtp, rdoSession) as Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AbstractCommunicationAddressResolver;
							// It's a valid smtp, we can search for him
							if (car != null) {
								ICommunicationAddress ca = car.resolve(PhoneNumber.FindMode.SEARCH_EVERYTHING);
								if (ca != null) {
									addressList.Add(ca);
								} else {
									Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler senderAdh = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressHandler(mailItem, PhoneNumber.FindMode.SEARCH_EVERYTHING);
									addressList.Add(senderAdh.Address);									
								}
							}
	                    }
					}
					// Recipients
					foreach (Recipient r in mailItem.Recipients) {
						// Each recipient has its own try block, so one failing entry is logged and
						// the rest are still added. Invalid SMTP addresses and the current user's
						// address are skipped.
						try {
							string recipientSmtp = Fusion4Office.Outlook.Common.Cache.Instance.GetSmtpOfRecipient(r);
							if (Fusion4Office.Outlook.Common.EmailUtils.IsValid(recipientSmtp) && !recipientSmtp.Equals(Fusion4Office.Outlook.Common.Cache.Instance.CurrentSmtpUser, StringComparison.OrdinalIgnoreCase)) {
								Fusion4Office.Outlook.Common.ContactInformation cachedPerson = Fusion4Office.Outlook.Common.Cache.Instance.GetContactInformation(recipientSmtp);
								if (cachedPerson != null) {
									ICommunicationAddress ca = new CommunicationAddress(getPhoneNumbers(cachedPerson), null, null, null, cachedPerson.Name);
									addressList.Add(ca);
								} else {
									Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AbstractCommunicationAddressResolver car = Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.CommunicationAddressResolverFactory.getCommunicationAddressResolver(recipientSmtp, rdoSession) as Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AbstractCommunicationAddressResolver;
									// It's a valid smtp, we can search for him
									if (car != null) {
										ICommunicationAddress ca = car.resolve(PhoneNumber.FindMode.SEARCH_EVERYTHING);
										if (ca != null) {
											addressList.Add(ca);
										} else {
											Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor recipientAea = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor(r.AddressEntry);
											ca = new CommunicationAddress(recipientAea.getPhoneNumbers(PhoneNumber.FindMode.SEARCH_EVERYTHING), null, null, null, recipientAea.getName());
											addressList.Add(ca);
										}
									}
								}
							}
						} catch (Exception ex) {
							log.error("unexpected exception during handle of recipients in start adhoc conference {0}", ex);
						}
                    }
				}
			} catch (Exception ex) {
				log.error("unexpected exception during handle of sender in start adhoc conference {0}", ex);
			}
			// The splash stops once the lookups end, even when the sender lookup threw, because
			// that exception is caught just above.
			Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms.SplashForm.Stop();
			try {
				log.info("Start adhoc conference from REGION");
				// A single party is enough to call createConference. Only an empty list, for
				// example when every lookup failed, shows the error box.
				if (addressList.Count > 0) {
					new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Managers.AdhocConferenceManager(addressList).createConference();
				} else {
					log.debug("Only " + addressList.Count.ToString() + " users with valid telephone numbers were found. Cannot Create a conference");
					MessageBox.Show(AddinResources.RegionErrorConference, AddinResources.RegionErrorCannotStartConference, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			} catch (Exception ex) {
				log.error("unexpected exception during handle onClick for start adhoc conference button {0}", ex);
				Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms.ReportSdkProblemForm.ShowErrorDialog(ex.Message);
			}
		}
		
		/// <summary>
		/// Returns the cached contact's UC numbers when it has any, and its plain numbers
		/// otherwise. A null contact gives null.
		/// </summary>
		private List<PhoneNumber> getPhoneNumbers(Fusion4Office.Outlook.Common.ContactInformation cachedContact) {
			if (cachedContact == null) {
				return null;
			}
			List<PhoneNumber> phones = null;
			if (cachedContact.UcPhoneNumbers.Count > 0) {
				phones = cachedContact.UcPhoneNumbers;
			} else {
				phones = cachedContact.PhoneNumbers;
			}
			return phones;
		}
		#endregion

		// PRIVATE HELPER METHODS
		private string getBusinessPhoneNumber(List<PhoneNumber> phoneList)
		{
			// Returns the first number of type BUSINESS (BUSINESS2 does not count), or else the
			// first number in the list. A null or empty list gives null. For the list mobile,
			// business, it returns the business number.
			if (phoneList == null || phoneList.Count == 0){
				return null;
			}
			
			foreach(PhoneNumber number in phoneList)
			{
				if (number.Type == PhoneNumber.Types.BUSINESS)
				{
					return number.FormattedNumber;
				}
			}
			return phoneList[0].FormattedNumber;
		}

		/// <summary>
		/// Collects the sender's numbers from its address entry. Only when none are found does it
		/// resolve SenderEmailAddress in the shared RDO address book and add that entry's business
		/// phone as BUSINESS. The returned object carries only the numbers, which may be null or
		/// empty, so callers must check the list rather than the object.
		/// </summary>
		public static ICommunicationAddress detectPhoneAddress(Microsoft.Office.Interop.Outlook.MailItem mailItem, PhoneNumber.FindMode find = PhoneNumber.FindMode.SEARCH_EVERYTHING)
        {
			// First Try - Address Entry Accessor - Will search on mailItem.Sender for Phone Addresses.
			Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor senderAea = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor(mailItem.Sender);
			List<PhoneNumber> phoneNumbers = senderAea.getPhoneNumbers(find);
			
			// Second Try - CheckNames - Get phone number Through CheckNames Type of Address Resolution specified on Form Page.
			// WARNING!!! - In order to make this work it is necessary to change the AddressEntries Table on Outlook Address Book for Synchronous. (Work Offline)
			if (phoneNumbers == null || phoneNumbers.Count < 1) {
				if (!String.IsNullOrEmpty(mailItem.SenderEmailAddress)) {
					log.debug("No phone number found for this contact, try checkNames using email.");
					try {
						Redemption.RDOAddressEntry resolvedName = rdoSession.AddressBook.ResolveName(mailItem.SenderEmailAddress, false);
						if (resolvedName != null && !String.IsNullOrEmpty(resolvedName.BusinessTelephoneNumber)) {
							if (phoneNumbers == null) {
								phoneNumbers = new List<PhoneNumber>();
							}
							phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.BUSINESS, resolvedName.BusinessTelephoneNumber));
						}
					} catch (Exception) {
						log.debug("CheckNames failed");
					}
				}
			}
			return new CommunicationAddress(phoneNumbers, null, null, null, null);
		}

		/// <summary>
		/// An SMTP entry gives its Address directly, an Exchange user gives its PrimarySmtpAddress,
		/// and a contact card gives its first non-blank Email1, Email2 or Email3 address. Anything
		/// else, including a null item or sender, gives null.
		/// </summary>
		public string detectSmtpAddress(MailItem mailItem)
		{
			if (mailItem == null) return null;
			if (mailItem.Sender == null) return null;
			if (mailItem.Sender.AddressEntryUserType == OlAddressEntryUserType.olSmtpAddressEntry) return mailItem.Sender.Address;
			ExchangeUser exchUser = mailItem.Sender.GetExchangeUser();
			if (exchUser != null) return exchUser.PrimarySmtpAddress;
			
			ContactItem cardInfo = mailItem.Sender.GetContact() as ContactItem;
			if (cardInfo != null)
			{
				if (!String.IsNullOrWhiteSpace(cardInfo.Email1Address))
				{
					return cardInfo.Email1Address;
				}

				if (!String.IsNullOrWhiteSpace(cardInfo.Email2Address))
				{
					return cardInfo.Email2Address;
				}

				if (!String.IsNullOrWhiteSpace(cardInfo.Email3Address))
				{
					return cardInfo.Email3Address;
				}
				return null;
			}
			return null;
		}
		
		// Chat address find methods
		private string getImAddressFromEntry(Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor addressEntryAccessor)
		{
			// With an email address, the chat target is that address under UseLyncForChat, or its
			// translated IM address otherwise. Without an email, the first number's dialable form
			// is translated instead. An invalid entry, or one with neither email nor numbers,
			// gives null.
			if (addressEntryAccessor == null)
				return null;

			string chatAddress = null;
			if (!addressEntryAccessor.isValid())
			{
				log.debug("Cannot Start Chat to this contact. Address entry is invalid.");
				return null;
			}

			string emailAddress = addressEntryAccessor.getEmailAddress();
			if (emailAddress != null)
			{
				chatAddress = (Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat) ? addressEntryAccessor.getEmailAddress() : getChatAddressFromEmail(emailAddress);
			}
			else
			{
				List<PhoneNumber> phones = addressEntryAccessor.getPhoneNumbers(PhoneNumber.FindMode.SEARCH_EVERYTHING);
				if (phones.Count > 0)
				{
					chatAddress = (Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.UseLyncForChat) ? addressEntryAccessor.getEmailAddress() : getChatAddressFromPhone(phones[0].DialableNumber);
				}
				else 
				{
					log.debug("Cannot Start Chat to this contact. No phone number and no email available.");
					return null;
				}
			}
			return chatAddress;
		}
		
		/// <summary>
		/// Translates only while the service is available and not in LimiteMode. In every other
		/// case, or for null input, it returns null, which callers treat as having no chat address.
		/// </summary>
		public string getChatAddressFromPhone(string phone)
		{
			string imAddress = null;
			if (Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().isPridaLorAvailable() && !Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().LimiteMode && phone != null)
			{
				imAddress = Siemens.NorsaRio.Sdk.Osc.AddressTranslator.Phone2IMAddress.translate(phone);
			}
			return imAddress;
		}

		/// <summary>
		/// Follows the same availability rules as getChatAddressFromPhone, but uses the email
		/// translator.
		/// </summary>
		public string getChatAddressFromEmail(string email)
		{
			string imAddress = null;
			if (Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().isPridaLorAvailable() && !Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().LimiteMode && email != null)
			{
				imAddress = Siemens.NorsaRio.Sdk.Osc.AddressTranslator.Email2IMAddress.translate(email);
			}
			return imAddress;
		}
		
		/// <summary>
		/// Builds an address from the sender's numbers and an IM address translated from the
		/// business number, or from the first number when there is no business number. The IM
		/// address stays null when there is no number or the service is unavailable or limited.
		/// </summary>
		public ICommunicationAddress detectChatAddress(MailItem mailItem)
		{
			List<PhoneNumber> phones = new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor(mailItem.Sender).getPhoneNumbers(PhoneNumber.FindMode.SEARCH_EVERYTHING);
			
			string phone = getBusinessPhoneNumber(phones);
			string imAddress = null;
			// Create IMAddress from a Phone, using onContact API functions.
			if (Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().isPridaLorAvailable() && !Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().LimiteMode && phone != null)
			{
				imAddress = Siemens.NorsaRio.Sdk.Osc.AddressTranslator.Phone2IMAddress.translate(phone);
			}
			return new CommunicationAddress(phones, null, imAddress, null, null);
		}
		#region Current Entry ID - Could be moved to a more central location
		/// <summary>
		/// Returns the explorer selection only when exactly one item is selected. Outlook
		/// collections start at index 1, so Selection[1] is that item. With no explorer, it returns
		/// the inspector's current item. An item that is not a MailItem makes the cast throw and
		/// yields null, so every caller has to handle null.
		/// </summary>
		private MailItem getCurrentMailItem()
		{
			MailItem mailItem = null;

			try {
				if (explorer == null) {
					// it's an inspector if the explorer doesn't not exist
					Microsoft.Office.Interop.Outlook.Inspector inspector = (Microsoft.Office.Interop.Outlook.Inspector)InspectorObj;
					if (inspector != null) {
						mailItem = (MailItem)inspector.CurrentItem;  // Outlook.MailItem
					}
				} else {
					if (explorer.Selection.Count == 1) {
						mailItem = (MailItem)explorer.Selection[1];
					}
				}
			} catch (Exception) {
				log.debug("This probably isn't a MailItem.");
			}

			return mailItem;
		}
		
		/// <summary>
		/// Casts the active inspector's item, which is read only when this region has an explorer.
		/// An item that is not an appointment yields null.
		/// </summary>
		private AppointmentItem getCurrentAppoitmentItem()
		{
			AppointmentItem appItem = null;

			try {
				if (explorer != null) {
					Microsoft.Office.Interop.Outlook.Inspector inspector = Globals.ThisAddIn.Application.ActiveInspector();
					if (inspector != null) {
						appItem = (AppointmentItem)inspector.CurrentItem;
					}
				}
			} catch (Exception) {
				log.debug("This should not be a AppoitmentlItem.");
			}
			return appItem;
		}
		#endregion
		#region implementation of interface ITMWListener
		/// <summary>
		/// A failed create restores the plain image on the UI thread. A successful create sets the
		/// image only when the observation's User matches the ID of the currently selected mail, so
		/// a completion for another contact does not mark this region.
		/// </summary>
		public void onTMWCreateCompleted(bool success, string failMessage, TellMeWhen.Entry observation)
		{
			if (!success)
			{
				threadHelper.runInUiThread( delegate { 
				setTMWButtonImage_Normal();
				});
				return;
			}
			MailItem email = getCurrentMailItem();
			if (observation == null || email == null || pridaLorNamesCache.getPridaLorID(email) != observation.User)
			{
				return;
			}
			threadHelper.runInUiThread( delegate { 
			setTMWButtonImage_Set();
			});
		}

		/// <summary>
		/// Mirrors onTMWCreateCompleted. A failed delete puts the set image back, and a successful
		/// delete clears it only when the observation matches the current mail's ID.
		/// </summary>
		public void onTMWDeleteCompleted(bool success, string failMessage, TellMeWhen.Entry observation)
		{
			if (!success)
			{
				threadHelper.runInUiThread(delegate {
                     setTMWButtonImage_Set();
                });
				return;
			}
			MailItem email = getCurrentMailItem();
			if (observation == null || email == null || pridaLorNamesCache.getPridaLorID(email) != observation.User)
			{
				return;
			}
			threadHelper.runInUiThread(delegate {
                  setTMWButtonImage_Normal();
                });
		}
		#endregion
		#region Play Menu
		
		/// <summary>
		/// Lists every target device that is not voicemail as "name : number", or as just the
		/// number when the name equals it, and devPlayMenu_ItemClicked parses that text back into a
		/// number. When no such device exists, an error box appears instead of the menu.
		/// </summary>
		private void picPlayDevArrow_MouseClick(object sender, MouseEventArgs e)
		{
			ContextMenuStrip callMenu = new ContextMenuStrip();
			bool hasNumber = false;


			SortedList <string, Device> devices = targetProvider.getDevices();
			
			callMenu.ItemClicked += new ToolStripItemClickedEventHandler(devPlayMenu_ItemClicked);

			if (devices != null)
			{
				foreach (Device aDevice in devices.Values)
				{
					string strName = aDevice.getName();
					string strNumber = aDevice.getNumber();
					string strMenuItem = null;
					
					if( strName == strNumber )
					{
						strMenuItem = strNumber;
					}else{
						strMenuItem = strName + " : "+ strNumber;
					}
					
					if (aDevice.getType() != Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.VOICEMAIL)
					{
						callMenu.Items.Add(new ToolStripMenuItem(strMenuItem, Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources.VoiceMediaPresence_1000));
						hasNumber = true;
					}
				}
			}

			if (hasNumber)
			{
				Point p = new Point();

				callMenu.BackColor = System.Drawing.Color.White;
				callMenu.Show(picPlayDevArrow, new Point(p.X - 28, p.Y + 20));
			}
			else
			{
				log.debug("Can't create call menu, no number found!!");
				System.Windows.Forms.MessageBox.Show(AddinResources.RegionErrorCallArrow, AddinResources.RegionCannotShowNumbers, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		
		void picVoiceDevice_Click(object sender, EventArgs e)
		{
			MakeVMCall();
		}

		/// <summary>
		/// Returns the number of the preferred target's incoming device. With no preferred target,
		/// or when looking up the device throws, it returns null.
		/// </summary>
		private string getVMPhoneNumber()
		{
			string strNumber = null;
			PreferredTarget target = targetProvider.getPreferredTarget();
			if (target != null)
			{
				string currentDevice = target.getIncomingTargetID();

				try
				{
					strNumber = targetProvider.getDevice(currentDevice).getNumber();
				}
				catch (System.Exception)
				{
				}
			}
			return strNumber;
		}
		
		/// <summary>
		/// Without an argument, the preferred incoming device's number is used. The number is
		/// stored in strVOICEPhoneNumber before the pool work starts. The helper then rechecks the
		/// current mail, and only for a voicemail does it save the attachment and queue
		/// SendVoiceMail with the file path. A blank number does nothing.
		/// </summary>
		public void MakeVMCall(string number = null)
		{
			string strNumber = number;
			
			if( string.IsNullOrEmpty(strNumber) )
			{
				strNumber = getVMPhoneNumber();
			}
			
			strVOICEPhoneNumber = strNumber;
			
			if (!String.IsNullOrWhiteSpace(strNumber)) {
				try
				{
					strNumber = strNumber.Trim();
					if (voiceMailHelper != null) {
						MailItem currentEMail = getCurrentMailItem();
						voiceMailHelper.reset(currentEMail);
						
						if (voiceMailHelper.IsVoiceMail) {
							string fn = voiceMailHelper.extractTempFile(currentEMail);
							System.Threading.ThreadPool.QueueUserWorkItem(SendVoiceMail, fn);
						}
					} else {
						log.debug("VoiceMail - voiceMailHelper is null");
					}
				}
				catch (Exception ex)
				{
					log.debug("VoiceMail - PridaLor Fusion for OutlookError " + ex.Message.ToString());
				}
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. It posts the attachment as multipart form data with the
		/// file name, the user's email and the target phone number to the configured voicemail URL.
		/// The bytes are read from the file name passed in.
		/// </summary>
		void SendVoiceMail(object obj) {
            try {
                string filename = (string)obj;
                {
					string strNumber = strVOICEPhoneNumber;

					Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.CommunicationAddressResolverFactory.getCommunicationAddressResolver(Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry);

					Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor addressEntryAcc =
						new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor(Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry);

					System.Net.WebClient webClient = new System.Net.WebClient();

					if (voiceMailHelper == null) {
						log.debug("VoiceMail - PridaLor Fusion for Outlook: Error - voiceMailHelper is null");
						MessageBox.Show(AddinResources.RegionVoiceMainURL, AddinResources.RegionVoiceMail);
						return;
					}
					byte[] datafile = null;
					using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
						datafile = new byte[fs.Length];
						fs.Read(datafile, 0, datafile.Length);
					}
					if (datafile == null) {
						datafile = new byte[] {};
					}

					// The filename field carries the full path of the temp file, email is the
					// current user's address, and phone is the value MakeVMCall stored.
					Dictionary<string, object> postParameters = new Dictionary<string, object>();
					postParameters.Add("filename", filename);
					postParameters.Add("email", addressEntryAcc.getEmailAddress());
					postParameters.Add("phone", strNumber);
					postParameters.Add(
						"filedata",
						new FormUpload.FileParameter(datafile, filename, "application/wave")
					);

					// The URL comes from the system registry configuration. A null value shows the
					// URL error box and sends nothing.
					string stURLPath = getVMURLPath();
					string strUserAgent = getVMUserAgent();

					if (stURLPath == null) {
						log.debug("VoiceMail - PridaLor Fusion for Outlook: Error - NO RESPONSE");
						MessageBox.Show(AddinResources.RegionVoiceMainURL, AddinResources.RegionVoiceMail);
						return;
					}

					string result;
					using (System.Net.HttpWebResponse webResponse = FormUpload.MultipartFormDataPost(stURLPath, strUserAgent, postParameters)) {
						using (StreamReader responseReader = new StreamReader(webResponse.GetResponseStream())) {
							result = responseReader.ReadToEnd();
						}
					}
					if (result.ToUpper() == "OK") {
						result = "erfolgreich";
					}
				}
			} catch (System.Net.WebException ex) {
				System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse) ex.Response;
				if (resp != null) {
					string result = new StreamReader(resp.GetResponseStream()).ReadToEnd();
					log.debug("VoiceMail - PridaLor Fusion for Outlook Error " + result);
                    
					MessageBox.Show(result, AddinResources.RegionVoiceMail);
				} else {
					log.debug("VoiceMail - PridaLor Fusion for Outlook: Error - NO RESPONSE");
					MessageBox.Show(AddinResources.RegionErrorVoiceMailNoResponse, AddinResources.RegionVoiceMail);
				}
			} catch (Exception ex) {
				log.debug("VoiceMail - PridaLor Fusion for Outlook - Error " + ex.Message.ToString());
				MessageBox.Show(AddinResources.RegionErrorVoiceMail + ex.Message.ToString(), AddinResources.RegionVoiceMail);
			}
		}
		    
	    private string getVMURLPath()
		{
            return Configuration.RegistryConfigManager.Instance.SystemData.getString(PridaLor.Fusion.Office2010.Outlook.Configuration.Constants.CONFIG_TAG_VOICEMAIL_XPRURL);
		}
		/// <summary>
		/// The user agent sent with the upload is the current user's email from the address entry,
		/// falling back to the cached session address when that email is null.
		/// </summary>
		private string getVMUserAgent()
		{
			string useragent = getCurrentUserAdress();

			Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor addressEntryAcc =
				new Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication.AddressEntryAccessor(
					Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry
				);
			useragent = addressEntryAcc.getEmailAddress();
			if (useragent == null) {
				useragent = getCurrentUserAdress();
			}
			return useragent;
		}
		
		private void picVoiceDevice_MouseHover(object sender, EventArgs e)
		{
			picVoiceDevice.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionDevPlayButtonHover;
		}

		private void picVoiceDevice_MouseLeave(object sender, EventArgs e)
		{
			picVoiceDevice.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionDevPlayButton;
		}

		private void picPlayDevArrow_MouseHover(object sender, EventArgs e)
		{
			picPlayDevArrow.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.ArrowHover;
		}

		private void picPlayDevArrow_MouseLeave(object sender, EventArgs e)
		{
			picPlayDevArrow.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.Arrow;
		}
		#endregion
		#region Email Web Collaboration invitation detection

		/// <summary>
		/// Looks for the FusionAppShareNotification user property and treats only the exact text
		/// "1" as an invitation. A missing property or any other value gives false.
		/// </summary>
		private static bool isAppShareInvitationEmail(MailItem mailItem)
		{
			if (mailItem == null)
			{
				return false;
			}
			bool bDetected = false;
			foreach(UserProperty x in mailItem.UserProperties) {
				if( x.Name == "FusionAppShareNotification" ){
					bDetected = (x.Value.ToString() == "1");
					break;
				}
			}
			return bDetected;
		}
		
		/// <summary>
		/// Fills the web link from FusionAppShareWebURL and the executable link from
		/// FusionAppShareParticipantURL, and stops once both are found. A missing property leaves
		/// that output null.
		/// </summary>
		private static void getAppShareLinksFromEmail(MailItem mailItem, out string exelink, out string weblink)
		{
			exelink = null;
			weblink = null;
			if (mailItem == null)
			{
				return;
			}
			foreach(UserProperty x in mailItem.UserProperties) {
				if (x.Name == "FusionAppShareWebURL" ){
					weblink = x.Value.ToString();
				}else if ( x.Name == "FusionAppShareParticipantURL" ){
					exelink = x.Value.ToString();
				}
				
				if( exelink != null && weblink != null)
				{
					break;
				}
			}
		       
		}

		#endregion

		#region Voice Mail Helper
		/// <summary>
		/// One helper per region. It decides whether the current mail is a voicemail, shows the
		/// play-to-device controls and the preview player to match, and saves the attachment into a
		/// shared temp folder. reset must run for each new item, because the configuration flags
		/// and IsVoiceMail change only there.
		/// </summary>
		public class VoiceMailHelper
		{
			/// <summary>
			/// One temp subfolder is shared by every helper in the process. CleanUp deletes it with
			/// its contents, and extractTempFile recreates it when it is missing.
			/// </summary>
			private static readonly string basedir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ydhwkox5.oi5\\");

			private FusionRegion region;
			private bool useXpr;
			/// <summary>
			/// useXpr is true when the registry value CONFIG_TAG_VOICEMAIL_USEXPR is "1", and it
			/// gates the play-to-device controls. usePreview comes from the configuration and gates
			/// the embedded player. It keeps its previous value when no configuration can be read.
			/// </summary>
			private bool usePreview;
			private string tempFolder;
			/// <summary>
			/// Path of the last saved attachment. The next extraction deletes it first, so each
			/// helper keeps at most one temp WAV file.
			/// </summary>
			private string currentFile;
			private bool isVoiceMailCheck;

			public bool IsVoiceMail
			{
				get
				{
					return isVoiceMailCheck;
				}
			}

			/// <summary>
			/// Reports the player's URL, which extractTempFile sets to the saved file, rather than
			/// a stored field.
			/// </summary>
			public string TempFilePath
			{
				get
				{
					return region.axWindowsMediaPlayer1.URL;
				}
			}

			/// <summary>
			/// Deletes the shared folder recursively and ignores any failure.
			/// </summary>
			public static void CleanUp()
			{
				try
				{
					Directory.Delete(basedir, true);
				}
				catch
				{
				}
			}

			/// <summary>
			/// Creates the shared folder up front. CreateDirectory does nothing when the folder
			/// already exists.
			/// </summary>
			public VoiceMailHelper(FusionRegion region)
			{
				tempFolder = basedir;
				Directory.CreateDirectory(tempFolder);
				this.region = region;
			}

			/// <summary>
			/// Reloads both configuration flags on every call, so changes take effect at the next
			/// item. It then detects the voicemail again and resizes the region.
			/// </summary>
			public void reset(MailItem mail)
			{
				useXpr = Configuration.RegistryConfigManager.Instance.SystemData.getString(Configuration.Constants.CONFIG_TAG_VOICEMAIL_USEXPR) == "1";
				Configuration.IConfiguration configuration = Configuration.ConfigurationManager.readConfiguration();
				if (configuration != null)
				{
					usePreview = configuration.isVoiceMailPreview();
				}
				isVoiceMailCheck = isVoiceMail(mail);
				adjustRegionUI();
			}

			/// <summary>
			/// Saves the first attachment under a random name with a .WAV extension in the temp
			/// folder, points the player at it and returns the path. A null mail gives an empty
			/// string, and a mail without attachments gives null.
			/// </summary>
			public string extractTempFile(MailItem mail)
			{
				if (mail == null)
				{
					log.warning("cannot extract attachment (null mailItem)");
					return "";
				}
				using (SafeCOMObject attachmentsObject = new SafeCOMObject(mail.Attachments))
				{
					Attachments attachments = attachmentsObject.Attachments;
					if (attachments != null && attachments.Count > 0)
					{
						foreach (object item in attachments)
						{
							using (SafeCOMObject attachmentObject = new SafeCOMObject(item))
							{
								Attachment attachment = attachmentObject.Attachment;
								if (attachment != null)
								{
									try
									{
										File.Delete(currentFile);
									}
									catch
									{
									}
									// GetRandomFileName already returns a name with an extension,
									// so the saved file ends up with a second extension, .WAV.
									string fileName = tempFolder + System.IO.Path.GetRandomFileName() + ".WAV";
									if (!Directory.Exists(tempFolder))
									{
										Directory.CreateDirectory(tempFolder);
									}
									attachment.SaveAsFile(fileName);
									if (region == null)
									{
										log.warning("cannot link attachment to player (null region)");
									}
									else if (region.axWindowsMediaPlayer1 == null)
									{
										log.warning("cannot link attachment to player (null region.axWindowsMediaPlayer1)");
									}
									else
									{
										region.axWindowsMediaPlayer1.URL = fileName;
									}
									currentFile = fileName;
									return fileName;
								}
							}
						}
					}
				}
				return null;
			}

			/// <summary>
			/// The play-to-device controls need a voicemail and useXpr, and the player needs a
			/// voicemail and usePreview. Showing the player extracts the file at once and grows the
			/// region to 78 pixels, which is the player's top of 33 plus its height of 45.
			/// Otherwise the region stays at the 30-pixel button row.
			/// </summary>
			private void adjustRegionUI()
			{
				if (region == null)
				{
					log.warning("region is null");
					return;
				}
				region.picPlayDevArrow.Visible = isVoiceMailCheck && useXpr;
				region.picVoiceDevice.Visible = isVoiceMailCheck && useXpr;
				if (region.axWindowsMediaPlayer1 != null)
				{
					region.axWindowsMediaPlayer1.Visible = isVoiceMailCheck && usePreview;
					if (region.axWindowsMediaPlayer1.Visible)
					{
						extractTempFile(region.getCurrentMailItem());
						region.Height = 78;
					}
					else
					{
						region.Height = 30;
					}
				}
				else
				{
					log.debug("region.axWindowsMediaPlayer1 is null");
				}
			}

			/// <summary>
			/// A mail counts as a voicemail only when it has exactly one attachment whose file name
			/// ends in .WAV, compared without regard to case. With both features off, it returns
			/// false without touching the attachments. The result is stored in isVoiceMailCheck as
			/// well as returned.
			/// </summary>
			private bool isVoiceMail(MailItem mail)
			{
				if (!useXpr && !usePreview)
				{
					return false;
				}
				if (mail == null)
				{
					log.debug("mailItem is null, assume isVoiceMail == false");
					return false;
				}
				bool detected = false;
				using (SafeCOMObject attachmentsObject = new SafeCOMObject(mail.Attachments))
				{
					Attachments attachments = attachmentsObject.Attachments;
					if (attachments != null && attachments.Count == 1)
					{
						foreach (object item in attachments)
						{
							using (SafeCOMObject attachmentObject = new SafeCOMObject(item))
							{
								Attachment attachment = attachmentObject.Attachment;
								if (attachment != null)
								{
									try
									{
										string fileName = attachment.FileName ?? "";
										log.verbose("attachment name is {0}", fileName);
										detected = fileName.ToUpper().EndsWith(".WAV");
										break;
									}
									catch (COMException ex)
									{
										log.warning("cannot get attachment filename {0}", ex);
									}
									catch (Exception ex)
									{
										log.error("exception getting attachment name {0}", ex);
									}
								}
							}
						}
					}
				}
				return isVoiceMailCheck = detected;
			}
		}
		#endregion

		/// <summary>
		/// Disposes the designer components when disposing, then lets the base form dispose itself
		/// and its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Designer layout: a 419 by 130 client area, with the logo and the 22-pixel buttons in one
		/// row at y 4 and the two 10-pixel arrows at y 10. The join button is parked at y 105 until
		/// chooseRemoteButton moves it onto the remote slot. The voice controls and the join button
		/// start hidden, and the join button also starts disabled.
		/// </summary>
		void InitializeComponent()
		{
			this.picLogo = new System.Windows.Forms.PictureBox();
			this.picCallBtn = new System.Windows.Forms.PictureBox();
			this.picChatBtn = new System.Windows.Forms.PictureBox();
			this.picRemoteBtn = new System.Windows.Forms.PictureBox();
			this.picTMWBtn = new System.Windows.Forms.PictureBox();
			this.picConference = new System.Windows.Forms.PictureBox();
			this.picCallArrow = new System.Windows.Forms.PictureBox();
			this.picVoiceDevice = new System.Windows.Forms.PictureBox();
			this.picPlayDevArrow = new System.Windows.Forms.PictureBox();
			this.picJoinRemoteBtn = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picCallBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picChatBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picRemoteBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picTMWBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picConference)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picCallArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picVoiceDevice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPlayDevArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picJoinRemoteBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// picLogo
			// 
			this.picLogo.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.ElmerioLogo;
			this.picLogo.Location = new System.Drawing.Point(4, 4);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new System.Drawing.Size(60, 22);
			this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picLogo.TabIndex = 0;
			this.picLogo.TabStop = false;
			// 
			// picCallBtn
			// 
			this.picCallBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionCallButton;
			this.picCallBtn.Location = new System.Drawing.Point(71, 4);
			this.picCallBtn.Name = "picCallBtn";
			this.picCallBtn.Size = new System.Drawing.Size(22, 22);
			this.picCallBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picCallBtn.TabIndex = 1;
			this.picCallBtn.TabStop = false;
			this.picCallBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picCallBtn_MouseClick);
			this.picCallBtn.MouseLeave += new System.EventHandler(this.picCallBtn_MouseLeave);
			this.picCallBtn.MouseHover += new System.EventHandler(this.picCallBtn_MouseHover);
			// 
			// picChatBtn
			// 
			this.picChatBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionChatButtonNew;
			this.picChatBtn.Location = new System.Drawing.Point(140, 4);
			this.picChatBtn.Name = "picChatBtn";
			this.picChatBtn.Size = new System.Drawing.Size(22, 22);
			this.picChatBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picChatBtn.TabIndex = 2;
			this.picChatBtn.TabStop = false;
			this.picChatBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picChatBtn_MouseClick);
			this.picChatBtn.MouseLeave += new System.EventHandler(this.picChatBtn_MouseLeave);
			this.picChatBtn.MouseHover += new System.EventHandler(this.picChatBtn_MouseHover);
			// 
			// picRemoteBtn
			// 
			this.picRemoteBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionRemoteAccessButton;
			this.picRemoteBtn.Location = new System.Drawing.Point(170, 4);
			this.picRemoteBtn.Name = "picRemoteBtn";
			this.picRemoteBtn.Size = new System.Drawing.Size(22, 22);
			this.picRemoteBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picRemoteBtn.TabIndex = 3;
			this.picRemoteBtn.TabStop = false;
			this.picRemoteBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picRemoteBtn_MouseClick);
			this.picRemoteBtn.MouseLeave += new System.EventHandler(this.picRemoteBtn_MouseLeave);
			this.picRemoteBtn.MouseHover += new System.EventHandler(this.picRemoteBtn_MouseHover);
			// 
			// picTMWBtn
			// 
			this.picTMWBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionTMWButton;
			this.picTMWBtn.Location = new System.Drawing.Point(200, 4);
			this.picTMWBtn.Name = "picTMWBtn";
			this.picTMWBtn.Size = new System.Drawing.Size(22, 22);
			this.picTMWBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picTMWBtn.TabIndex = 4;
			this.picTMWBtn.TabStop = false;
			this.picTMWBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picTMWBtn_MouseClick);
			this.picTMWBtn.MouseLeave += new System.EventHandler(this.picTMWBtn_MouseLeave);
			this.picTMWBtn.MouseHover += new System.EventHandler(this.picTMWBtn_MouseHover);
			// 
			// picConference
			// 
			this.picConference.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionConferenceButtonNew;
			this.picConference.Location = new System.Drawing.Point(110, 4);
			this.picConference.Name = "picConference";
			this.picConference.Size = new System.Drawing.Size(22, 22);
			this.picConference.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picConference.TabIndex = 5;
			this.picConference.TabStop = false;
			this.picConference.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picConference_MouseClick);
			this.picConference.MouseLeave += new System.EventHandler(this.picConference_MouseLeave);
			this.picConference.MouseHover += new System.EventHandler(this.picConference_MouseHover);
			// 
			// picCallArrow
			// 
			this.picCallArrow.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.Arrow;
			this.picCallArrow.Location = new System.Drawing.Point(94, 10);
			this.picCallArrow.Name = "picCallArrow";
			this.picCallArrow.Size = new System.Drawing.Size(10, 10);
			this.picCallArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picCallArrow.TabIndex = 6;
			this.picCallArrow.TabStop = false;
			this.picCallArrow.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picCallArrow_MouseClick);
			this.picCallArrow.MouseLeave += new System.EventHandler(this.picCallArrow_MouseLeave);
			this.picCallArrow.MouseHover += new System.EventHandler(this.picCallArrow_MouseHover);
			// 
			// picVoiceDevice
			// 
			this.picVoiceDevice.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionDevPlayButton;
			this.picVoiceDevice.Location = new System.Drawing.Point(230, 4);
			this.picVoiceDevice.Name = "picVoiceDevice";
			this.picVoiceDevice.Size = new System.Drawing.Size(22, 22);
			this.picVoiceDevice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picVoiceDevice.TabIndex = 7;
			this.picVoiceDevice.TabStop = false;
			this.picVoiceDevice.Visible = false;
			this.picVoiceDevice.Click += new System.EventHandler(this.picVoiceDevice_Click);
			this.picVoiceDevice.MouseLeave += new System.EventHandler(this.picVoiceDevice_MouseLeave);
			this.picVoiceDevice.MouseHover += new System.EventHandler(this.picVoiceDevice_MouseHover);
			// 
			// picPlayDevArrow
			// 
			this.picPlayDevArrow.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.Arrow;
			this.picPlayDevArrow.Location = new System.Drawing.Point(253, 10);
			this.picPlayDevArrow.Name = "picPlayDevArrow";
			this.picPlayDevArrow.Size = new System.Drawing.Size(10, 10);
			this.picPlayDevArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picPlayDevArrow.TabIndex = 8;
			this.picPlayDevArrow.TabStop = false;
			this.picPlayDevArrow.Visible = false;
			this.picPlayDevArrow.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picPlayDevArrow_MouseClick);
			this.picPlayDevArrow.MouseLeave += new System.EventHandler(this.picPlayDevArrow_MouseLeave);
			this.picPlayDevArrow.MouseHover += new System.EventHandler(this.picPlayDevArrow_MouseHover);
			// 
			// picJoinRemoteBtn
			// 
			this.picJoinRemoteBtn.Enabled = false;
			this.picJoinRemoteBtn.Image = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.RegionDownload;
			this.picJoinRemoteBtn.Location = new System.Drawing.Point(170, 105);
			this.picJoinRemoteBtn.Name = "picJoinRemoteBtn";
			this.picJoinRemoteBtn.Size = new System.Drawing.Size(22, 22);
			this.picJoinRemoteBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picJoinRemoteBtn.TabIndex = 11;
			this.picJoinRemoteBtn.TabStop = false;
			this.picJoinRemoteBtn.Visible = false;
			this.picJoinRemoteBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picJoinRemoteBtn_MouseClick);
			this.picJoinRemoteBtn.MouseLeave += new System.EventHandler(this.picJoinRemoteBtn_MouseLeave);
			this.picJoinRemoteBtn.MouseHover += new System.EventHandler(this.picJoinRemoteBtn_MouseHover);
			// 
			// FusionRegion
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(419, 130);
			this.Controls.Add(this.picJoinRemoteBtn);
			this.Controls.Add(this.picPlayDevArrow);
			this.Controls.Add(this.picVoiceDevice);
			this.Controls.Add(this.picCallArrow);
			this.Controls.Add(this.picConference);
			this.Controls.Add(this.picTMWBtn);
			this.Controls.Add(this.picRemoteBtn);
			this.Controls.Add(this.picChatBtn);
			this.Controls.Add(this.picCallBtn);
			this.Controls.Add(this.picLogo);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FusionRegion";
			this.Text = "FusionRegion";
			this.ADXBeforeFormShow += new AddinExpress.OL.ADXOlForm.BeforeFormShow_EventHandler(this.FusionRegion_ADXBeforeFormShow);
			this.ADXAfterFormShow += new AddinExpress.OL.ADXOlForm.AfterFormShow_EventHandler(this.FusionRegion_ADXAfterFormShow);
			this.ADXNewInspector += new AddinExpress.OL.ADXOlForm.ADXNewInspectorEventHandler(this.FusionRegion_ADXNewInspector);
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picCallBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picChatBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picRemoteBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picTMWBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picConference)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picCallArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picVoiceDevice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPlayDevArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picJoinRemoteBtn)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Picture boxes used as buttons. The constructor moves several of them left by the width
		/// of any hidden buttons before them.
		/// </summary>
		private System.Windows.Forms.PictureBox picLogo;
		private System.Windows.Forms.PictureBox picCallBtn;
		private System.Windows.Forms.PictureBox picChatBtn;
		private System.Windows.Forms.PictureBox picRemoteBtn;
		private System.Windows.Forms.PictureBox picTMWBtn;
		private System.Windows.Forms.PictureBox picConference;
		private System.Windows.Forms.PictureBox picCallArrow;
		private System.Windows.Forms.PictureBox picVoiceDevice;
		private System.Windows.Forms.PictureBox picPlayDevArrow;
		private System.Windows.Forms.PictureBox picJoinRemoteBtn;
	}
}
