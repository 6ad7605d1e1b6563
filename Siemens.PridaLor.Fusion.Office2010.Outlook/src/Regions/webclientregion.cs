/*
 * Implements an Outlook form region, built on Add-in Express's ADXOlForm, that works out which web
 * client page to show for the folder open in the active explorer. GetWCAddreess builds one URL per
 * page from the lifecycle manager's address and token plus a skin chosen by Outlook version. It
 * then picks one of these URLs by checking whether the folder name contains each localized label.
 * The constructor localizes the controls and sets the user agent of the URL moniker session.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Regions
{
    public class webclientregion : AddinExpress.OL.ADXOlForm
    {
        /// <summary>
        /// Shared by all instances; here it only writes debug messages.
        /// </summary>
        protected static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

        /// <summary>
        /// Skin names sent as the skin query parameter; GetWCAddreess picks one according to the
        /// Outlook version.
        /// </summary>
        private static readonly string DEFAULT_SKIN = "os_skin2";
        private static readonly string OLK2010_SKIN = "os_office2010";
        private static readonly string OLK2013_SKIN = "os_office2013";

        private const int URLMON_OPTION_USERAGENT = 0x10000001;
        
        /// <summary>
        /// Lock object for GetWCAddreess; because it belongs to the instance, it serializes calls
        /// on one region only.
        /// </summary>
        private object address_obj = new object();

        /// <summary>
        /// Holds the last folder name that was read; when no explorer or folder is available it
        /// keeps that value, so the previous selection is reused.
        /// </summary>
        private string preview_folder = string.Empty;

        internal static string user_agent = "Fusion4Outlook/70.1.27.0 (Windows NT 6.1; WOW64; Trident/7.0; rv:11.0) like Gecko";

        /// <summary>
        /// Localized labels read when the object is built; a folder name that contains one of them
        /// selects the matching page.
        /// </summary>
        private string strCallHistory = Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources.CallHistory;
        private string strVoiceMailList = Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources.VoiceMail;
        private string strConferenceList = Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources.ConferenceButton_Label;
        private string strContactList = Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources.ContactButton_Label;
        private string strRules = Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources.RulesMenu_Popup_Label;
        private string strTeam = Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources.TeamButton_Label;
        private string strACL = Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources.AccessControlButton_Label;
        private string strPresenceSettings = Siemens.PridaLor.Fusion.Office2010.Outlook.Resources.AddinResources.PresenceSettingsButton_Label;

        /// <summary>
        /// Initializes a new instance of the <see cref="webclientregion"/> class.
        /// </summary>
        public webclientregion()
        {
            // Runs before ResetControlToCulture, so the controls that call receives already exist.
            this.InitializeComponent();
            Common.Tools.Util.ResetControlToCulture((Control)this, Common.Tools.Util.ThisAddinCulture);
            this.InitializeVariables();
        }

        [DllImport("urlmon.dll")]
        private static extern Int32 UrlMkSetSessionOption(Int32 option, System.Text.StringBuilder buffer, UInt32 size, UInt32 reserved);

        private void button1_Click(object sender, EventArgs e)
        {
            if (InspectorObj != null)
            {
            }
            if (ExplorerObj != null)
            {
            }
        }

        /// <summary>
        /// ADXs the OL form1_ ADX before form show.
        /// </summary>
        private void ADXOlForm1_ADXBeforeFormShow()
        {
        }


        /// <summary>
        /// ADXs the OL form1_ ADX after form hide.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="AddinExpress.OL.ADXOlForm.ADXAfterFormHideEventArgs"/> instance containing the event data.</param>
        private void ADXOlForm1_ADXAfterFormHide(object sender, AddinExpress.OL.ADXOlForm.ADXAfterFormHideEventArgs e)
        {
            log.debug("hidding form");
        }
        
        /// <summary>
        /// Gets the WC addreess.
        /// </summary>
        public string GetWCAddreess()
        {
            // Stays empty and is returned that way when there is no lifecycle manager or no web
            // client address.
            string address = string.Empty;
            PridaLorLifecycleManager lifecycle_manager = PridaLorLifecycleManager.getInstance();

            if (lifecycle_manager != null && lifecycle_manager.WCAddress != null)
            {
                lock (address_obj)
                {
                    log.debug("GetWCAddreess");
                    webclient_address = lifecycle_manager.WCToken;
					string skin_param = "&skin=" + DEFAULT_SKIN;
                    // Later checks override earlier ones: Outlook 2013 or 2016 gets the 2013 skin,
                    // Outlook 2010 the 2010 skin, and any other version the default skin.
                    if (Globals.ThisAddIn.IsOutlook2010())
                    {
                        skin_param = "&skin=" + OLK2010_SKIN;
                    }
                    if (Globals.ThisAddIn.IsOutlook2013() || Globals.ThisAddIn.IsOutlook2016())
                    {
                        skin_param = "&skin=" + OLK2013_SKIN;
                    }

                    // Every page URL has the same shape: the address, a page path, the fusionmode
                    // flag, the skin and then the token as symauthstmt.
                    string url = lifecycle_manager.WCAddress + "/tweb/webportlets/portal/journalWithConnector?var=fusionmode:on"
						+ skin_param + "&symauthstmt=" + lifecycle_manager.WCToken;
                    string urlConference = lifecycle_manager.WCAddress + "/tweb/webportlets/portal/conferencesWithConnector?var=fusionmode:on"
						+ skin_param + "&symauthstmt=" + lifecycle_manager.WCToken;
                    string urlVoiceMail = lifecycle_manager.WCAddress + "/tweb/webportlets/portal/voicemailWithConnector?var=fusionmode:on"
						+ skin_param + "&symauthstmt=" + lifecycle_manager.WCToken;
                    string urlContact = lifecycle_manager.WCAddress + "/tweb/webportlets/portal/addressesWithConnector?var=fusionmode:on"
						+ skin_param + "&symauthstmt=" + lifecycle_manager.WCToken;
                    string urlTeam = lifecycle_manager.WCAddress
                        + "/tweb/webportlets/portal/teamWithConnector?var=fusionmode:on" + skin_param 
						+ "&symauthstmt=" + lifecycle_manager.WCToken;
                    string urlRules = lifecycle_manager.WCAddress
						+ "/tweb/webportlets/portal/rulesSettings?var=fusionmode:on" + skin_param + "&symauthstmt=" + lifecycle_manager.WCToken;
                    string urlACL = lifecycle_manager.WCAddress
						+ "/tweb/presence/settings/privacy?var=fusionmode:on" + skin_param + "&symauthstmt=" + lifecycle_manager.WCToken;
                    string urlPresenceSettings = lifecycle_manager.WCAddress
						+ "/tweb/presence/settings/preferences?var=fusionmode:on" + skin_param + "&symauthstmt=" + lifecycle_manager.WCToken;

                    // The call history page is used when no label matches.
                    address = url;

					// The explorer and its current folder are each wrapped in a SafeCOMObject
					// inside a using block, so each wrapper is disposed when its block ends, even
					// on an exception.
					using (var safeExpI = new SafeCOMObject(Globals.ThisAddIn.Application.ActiveExplorer()))
					{
						Microsoft.Office.Interop.Outlook.Explorer explorer = safeExpI.Explorer;
						if (explorer != null)
						{
							using (var safeCurrentFolderI = new SafeCOMObject(explorer.CurrentFolder))
							{
								Microsoft.Office.Interop.Outlook.MAPIFolder currentFolder = safeCurrentFolderI.MAPIFolder;

								if (currentFolder != null)
								{
									preview_folder = currentFolder.Name;
								}
							}
						}
					}

					
					// The checks are independent and run in this order, so a name that contains
					// several labels ends on the last match; for example, a name that holds both
					// the voicemail and conference labels gives the conference page, and the team
					// check overrides all the others.
					if (preview_folder.Contains(strCallHistory))
					{
						address = url; // default is call history
						log.debug("Navigate to call history");
					}
					if (preview_folder.Contains(strVoiceMailList))
					{
						address = urlVoiceMail;
						log.debug("Navigate to voicemails");
					}
					if (preview_folder.Contains(strConferenceList))
					{
						address = urlConference;
						log.debug("Navigate to Conference list");
					}
					
					if (preview_folder.Contains(strContactList))
					{
						address = urlContact;
						log.debug("Navigate to Contact List");
					}
					

					if (preview_folder.Contains(strRules))
					{
						address = urlRules;
						log.debug("Navigate to Rules");
					}
					if (preview_folder.Contains(strACL))
					{
						address = urlACL;
						log.debug("Navigate to ACL");
					}
					if (preview_folder.Contains(strPresenceSettings))
					{
						address = urlPresenceSettings;
						log.debug("Navigate to presence settings");
					}
					if (preview_folder.Contains(strTeam))
					{
						address = urlTeam;
						// A forced URL replaces only the team page, and it must be longer than
						// five characters, so a null, empty or five-character value keeps the team
						// URL.
						string forceUrlAddress = Registry.ForceUrlAddress;
						if (forceUrlAddress != null && forceUrlAddress.Length > 5)
						{
							log.debug("Navigate to specific site: " + forceUrlAddress);
							address = forceUrlAddress;
						}
						else
						{
							log.debug("Navigate to Team");
						}
					}
				}
			}

            return address;
        }

        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFolder = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnNav = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(301, 64);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(70, 13);
            this.lblFolder.TabIndex = 2;
            this.lblFolder.Text = "Current folder";
            this.lblFolder.Visible = false;

            // 
            // txtFolder
            // 
            this.txtFolder.Location = new System.Drawing.Point(377, 61);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(181, 20);
            this.txtFolder.TabIndex = 3;
            this.txtFolder.TabStop = false;
            this.txtFolder.Visible = false;
            // 
            // btnNav
            // 
            this.btnNav.Location = new System.Drawing.Point(864, 61);
            this.btnNav.Name = "btnNav";
            this.btnNav.Size = new System.Drawing.Size(175, 23);
            this.btnNav.TabIndex = 4;
            this.btnNav.Text = "Navigate";
            this.btnNav.UseVisualStyleBackColor = true;
            this.btnNav.TabStop = false;
            this.btnNav.Visible = false;
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(1075, 663);
            this.Controls.Add(this.btnNav);
            this.Controls.Add(this.lblFolder); 
            this.Controls.Add(this.txtFolder);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Contoso ";
            this.Text = "Contoso ";
            this.ADXBeforeFormShow += new AddinExpress.OL.ADXOlForm.BeforeFormShow_EventHandler(this.ADXOlForm1_ADXBeforeFormShow);
            this.ADXAfterFormHide += new AddinExpress.OL.ADXOlForm.ADXAfterFormHideEventHandler(this.ADXOlForm1_ADXAfterFormHide);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private string webclient_address;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Button btnNav;

        /// <summary>
        /// Sets the user agent used for the web requests of this process.
        /// </summary>
        private void InitializeVariables()
        {
            StringBuilder user_agent_string = new StringBuilder(user_agent);

            try
            {
                // Only a missing DLL is caught, and the return code is not checked; any other
                // exception propagates to the constructor.
                UrlMkSetSessionOption(URLMON_OPTION_USERAGENT, user_agent_string, (uint)user_agent_string.Length, 0);
            }
            catch (DllNotFoundException)
            {
                // No Internet Explorer URL moniker library (not Windows): the browser keeps its own user agent.
            }
        }
        
		public static int ToInt(string sText)
		{
			return ToInt(sText, 0);
		}
		
		/// <summary>
		/// Returns the parsed integer, or iDefault for null, empty or non-numeric text; "42" gives
		/// 42, while "4x" and the out-of-range "9999999999" both give iDefault.
		/// </summary>
		public static int ToInt(string sText, int iDefault)
		{
			if (!String.IsNullOrEmpty(sText))
			{
				int iResReturn = iDefault;
				if (int.TryParse(sText, out iResReturn))
				{
					return iResReturn;
				}
			}
			return iDefault;
		}
    }
}
