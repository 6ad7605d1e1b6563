using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Properties
{
    /// <summary>
    /// A strongly-typed resource class for looking up localized strings and images.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all resource lookups.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static Bitmap GetBitmap(string name)
        {
            // Pictures are kept as image file bytes.
            byte[] picture = ResourceManager.GetObject(name, resourceCulture) as byte[];
            return picture == null ? null : new Bitmap(new System.IO.MemoryStream(picture));
        }

        private static string GetText(string name)
        {
            return ResourceManager.GetString(name, resourceCulture);
        }

        internal static Bitmap Arrow { get { return GetBitmap("Arrow"); } }

        internal static Bitmap ArrowHover { get { return GetBitmap("ArrowHover"); } }

        internal static Bitmap BackStageGlobe { get { return GetBitmap("BackStageGlobe"); } }

        internal static Bitmap BackStageQuestion { get { return GetBitmap("BackStageQuestion"); } }

        internal static Bitmap BackStageVoiceMail { get { return GetBitmap("BackStageVoiceMail"); } }

        internal static Bitmap BackStageWrench { get { return GetBitmap("BackStageWrench"); } }

        internal static Bitmap CheckNames { get { return GetBitmap("CheckNames"); } }

        internal static Bitmap CheckNamesHover { get { return GetBitmap("CheckNamesHover"); } }

        internal static Bitmap ConnectTo { get { return GetBitmap("ConnectTo"); } }

        internal static Bitmap cross8 { get { return GetBitmap("cross8"); } }

        internal static Bitmap Device { get { return GetBitmap("Device"); } }

        internal static Bitmap Device_Edit { get { return GetBitmap("Device_Edit"); } }

        internal static Bitmap ExpandArrowDown { get { return GetBitmap("ExpandArrowDown"); } }

        internal static Bitmap ExpandArrowDownHover { get { return GetBitmap("ExpandArrowDownHover"); } }

        internal static Bitmap ExpandArrowUp { get { return GetBitmap("ExpandArrowUp"); } }

        internal static Bitmap ExpandArrowUpHover { get { return GetBitmap("ExpandArrowUpHover"); } }

        internal static Bitmap FolderACL { get { return GetBitmap("FolderACL"); } }

        internal static Bitmap FolderCallHistory { get { return GetBitmap("FolderCallHistory"); } }

        internal static Bitmap FolderConference { get { return GetBitmap("FolderConference"); } }

        internal static Bitmap FolderContacts { get { return GetBitmap("FolderContacts"); } }

        internal static Bitmap FolderRoot { get { return GetBitmap("FolderRoot"); } }

        internal static Bitmap FolderRules { get { return GetBitmap("FolderRules"); } }

        internal static Bitmap FolderTeam { get { return GetBitmap("FolderTeam"); } }

        internal static Bitmap FolderVoiceMail { get { return GetBitmap("FolderVoiceMail"); } }

        internal static Bitmap FolderWrench { get { return GetBitmap("FolderWrench"); } }

        internal static string MailInspectorButtonChatDescription { get { return GetText("MailInspectorButtonChatDescription"); } }

        internal static string MailInspectorButtonChatLabel { get { return GetText("MailInspectorButtonChatLabel"); } }

        internal static string MailInspectorButtonChatScreentip { get { return GetText("MailInspectorButtonChatScreentip"); } }

        internal static string MailInspectorButtonChatSupertip { get { return GetText("MailInspectorButtonChatSupertip"); } }

        internal static string MailInspectorButtonConferenceDescription { get { return GetText("MailInspectorButtonConferenceDescription"); } }

        internal static string MailInspectorButtonConferenceLabel { get { return GetText("MailInspectorButtonConferenceLabel"); } }

        internal static string MailInspectorButtonConferenceScreentip { get { return GetText("MailInspectorButtonConferenceScreentip"); } }

        internal static string MailInspectorButtonConferenceSupertip { get { return GetText("MailInspectorButtonConferenceSupertip"); } }

        internal static string MailInspectorButtonMenuCallButtonScreentip { get { return GetText("MailInspectorButtonMenuCallButtonScreentip"); } }

        internal static string MailInspectorButtonMenuCallButtonSupertip { get { return GetText("MailInspectorButtonMenuCallButtonSupertip"); } }

        internal static string MailInspectorButtonTellMeWhenDescription { get { return GetText("MailInspectorButtonTellMeWhenDescription"); } }

        internal static string MailInspectorButtonTellMeWhenLabel { get { return GetText("MailInspectorButtonTellMeWhenLabel"); } }

        internal static string MailInspectorButtonTellMeWhenScreentip { get { return GetText("MailInspectorButtonTellMeWhenScreentip"); } }

        internal static string MailInspectorButtonTellMeWhenSupertip { get { return GetText("MailInspectorButtonTellMeWhenSupertip"); } }

        internal static string MailInspectorButtonUserPresenceDescription { get { return GetText("MailInspectorButtonUserPresenceDescription"); } }

        internal static string MailInspectorButtonUserPresenceScreentip { get { return GetText("MailInspectorButtonUserPresenceScreentip"); } }

        internal static string MailInspectorButtonUserPresenceSupertip { get { return GetText("MailInspectorButtonUserPresenceSupertip"); } }

        internal static string MailInspectorMenuCallDescription { get { return GetText("MailInspectorMenuCallDescription"); } }

        internal static string MailInspectorMenuCallLabel { get { return GetText("MailInspectorMenuCallLabel"); } }

        internal static string MailInspectorMenuCallScreentip { get { return GetText("MailInspectorMenuCallScreentip"); } }

        internal static string MailInspectorMenuCallSupertip { get { return GetText("MailInspectorMenuCallSupertip"); } }

        internal static string OutlookDeployment { get { return GetText("OutlookDeployment"); } }

        internal static Bitmap PresenceAccessControlList { get { return GetBitmap("PresenceAccessControlList"); } }

        internal static Bitmap PresenceEditLocation { get { return GetBitmap("PresenceEditLocation"); } }

        internal static Bitmap PresenceEditStatus { get { return GetBitmap("PresenceEditStatus"); } }

        internal static Bitmap PresenceSettings { get { return GetBitmap("PresenceSettings"); } }

        internal static Bitmap PresenceStateAvailable { get { return GetBitmap("PresenceStateAvailable"); } }

        internal static Bitmap PresenceStateBeRightBack { get { return GetBitmap("PresenceStateBeRightBack"); } }

        internal static Bitmap PresenceStateBusy { get { return GetBitmap("PresenceStateBusy"); } }

        internal static Bitmap PresenceStateDoNotDisturb { get { return GetBitmap("PresenceStateDoNotDisturb"); } }

        internal static Bitmap PresenceStateInMeeting { get { return GetBitmap("PresenceStateInMeeting"); } }

        internal static Bitmap PresenceStateOffline { get { return GetBitmap("PresenceStateOffline"); } }

        internal static Bitmap PresenceStateUnavailable { get { return GetBitmap("PresenceStateUnavailable"); } }

        internal static Bitmap RegionCallButton { get { return GetBitmap("RegionCallButton"); } }

        internal static Bitmap RegionCallButtonHover { get { return GetBitmap("RegionCallButtonHover"); } }

        internal static Bitmap RegionCallButtonHoverNew { get { return GetBitmap("RegionCallButtonHoverNew"); } }

        internal static Bitmap RegionChatButton { get { return GetBitmap("RegionChatButton"); } }

        internal static Bitmap RegionChatButtonHover { get { return GetBitmap("RegionChatButtonHover"); } }

        internal static Bitmap RegionChatButtonHoverNew { get { return GetBitmap("RegionChatButtonHoverNew"); } }

        internal static Bitmap RegionChatButtonNew { get { return GetBitmap("RegionChatButtonNew"); } }

        internal static Bitmap RegionCircuitButton { get { return GetBitmap("RegionCircuitButton"); } }

        internal static Bitmap RegionCircuitButtonHover { get { return GetBitmap("RegionCircuitButtonHover"); } }

        internal static Bitmap RegionConferenceButton { get { return GetBitmap("RegionConferenceButton"); } }

        internal static Bitmap RegionConferenceButtonHover { get { return GetBitmap("RegionConferenceButtonHover"); } }

        internal static Bitmap RegionConferenceButtonHoverNew { get { return GetBitmap("RegionConferenceButtonHoverNew"); } }

        internal static Bitmap RegionConferenceButtonNew { get { return GetBitmap("RegionConferenceButtonNew"); } }

        internal static Bitmap RegionDevPlayButton { get { return GetBitmap("RegionDevPlayButton"); } }

        internal static Bitmap RegionDevPlayButtonHover { get { return GetBitmap("RegionDevPlayButtonHover"); } }

        internal static Bitmap RegionDownload { get { return GetBitmap("RegionDownload"); } }

        internal static Bitmap RegionDownloadHover { get { return GetBitmap("RegionDownloadHover"); } }

        internal static Bitmap RegionMinusButton { get { return GetBitmap("RegionMinusButton"); } }

        internal static Bitmap RegionMinusButtonHover { get { return GetBitmap("RegionMinusButtonHover"); } }

        internal static Bitmap RegionPlusButton { get { return GetBitmap("RegionPlusButton"); } }

        internal static Bitmap RegionPlusButtonHover { get { return GetBitmap("RegionPlusButtonHover"); } }

        internal static Bitmap RegionRemoteAccessButton { get { return GetBitmap("RegionRemoteAccessButton"); } }

        internal static Bitmap RegionRemoteAccessButtonHover { get { return GetBitmap("RegionRemoteAccessButtonHover"); } }

        internal static Bitmap RegionRemoteAccessButtonWaiting { get { return GetBitmap("RegionRemoteAccessButtonWaiting"); } }

        internal static Bitmap RegionTMWButton { get { return GetBitmap("RegionTMWButton"); } }

        internal static Bitmap RegionTMWButtonHover { get { return GetBitmap("RegionTMWButtonHover"); } }

        internal static Bitmap RegionTMWButtonSet { get { return GetBitmap("RegionTMWButtonSet"); } }

        internal static Bitmap RegionTMWButtonSetNew { get { return GetBitmap("RegionTMWButtonSetNew"); } }

        internal static Bitmap RegionTMWButtonUnknown { get { return GetBitmap("RegionTMWButtonUnknown"); } }

        internal static Bitmap RegionTMWButtonUnknownNew { get { return GetBitmap("RegionTMWButtonUnknownNew"); } }

        internal static Bitmap Search { get { return GetBitmap("Search"); } }

        internal static Bitmap ElmerioLogo { get { return GetBitmap("ElmerioLogo"); } }

        internal static Bitmap ElmerioRibbonLogo { get { return GetBitmap("ElmerioRibbonLogo"); } }

        internal static Bitmap ElmerioRibbonLogoDecorated { get { return GetBitmap("ElmerioRibbonLogoDecorated"); } }
    }
}
