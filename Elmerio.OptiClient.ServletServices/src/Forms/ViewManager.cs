/*
 * Acts as the plugin-registered view manager for a tray-based client, exposing the view-manager,
 * window-manager and conference-settings callback interfaces. Most members only write entry and
 * leave trace lines and return false, null or nothing. The members that do work rely on Initialize
 * having stored the main form and looked up the servlet connector service. CreateChat and
 * CreateExternalCallControl(tab) send generic messages through UserConnector, and
 * RequestMyContacts forwards a search to the connector. ShowSearchOrDialOutlook and
 * ShowFormConferenceSettings move onto the main form's UI thread before opening a window.
 * Initialize also starts an external executor to register a URI scheme.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;

using Siemens.Diagnostics;
using Siemens.OptiClient.Windows.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.PluginModel;

using Siemens.OptiClient.Common;

namespace Elmerio.OptiClient.ServletServices.Forms
{
    [RegisterClassExtension("Siemens.PluginModel.Service")]
    internal class ViewManager : Siemens.OptiClient.Windows.Services.ViewManager, IViewManager, IService, IWindowManager, ConferenceSettingsCallback
    {
        /// <summary>
        /// Category tag that TW, TWE and TWL attach to every trace line, so this class's output can
        /// be filtered as one group.
        /// </summary>
        private readonly string _sCategory = "VWMNG";

        public event Siemens.OptiClient.Plugins.ViewEventHandler ViewShown;
        public event EventHandler ViewNotification;
        public event EventHandler CloseNotification;
        public event HandoverToSoftphoneEventHandler ShowHandoverToaster;
        public event EventHandler ConferenceListAdded;
        public event EventHandler ConferenceUpdated;
        public event SetSettingsPaneStateEventHandler SetSettingsPaneState;
        public event EventHandler ExtendedView_Activated;
        public event EventHandler ActionToolBar_TaskBarIconPressed;
        public event EventHandler ActionToolBar_TaskBarIconPressedWithNotification;
        public event EventHandler ExtendedView_Hide;
        public event EventHandler ExtendedView_Pin;
        public event EventHandler ExtendedView_Unpin;
        public event EventHandler HotKey_SearchOrDial;
        public event NumberToDialEventHandler HotKey_ShowMakeOutgoingCall;
        public event EventHandler HotKey_OpenFusionBar;
        public event EventHandler HotKey_RepeatAnnouncement;

        public event OutOfOfficeMessageEventHandler SendOutOfOfficeMessageEvent;
        public event OutOfOfficeMessageToWCEventHandler SendOutOfOfficeMessageToWCEvent;
        public event OfficeIntegrationLoginStatusToWCEventHandler SendOfficeIntegrationLoginStatusToWCEvent;
        public event SendMyContactsFoundEventHandler SendMyContactsFoundEvent;
        public event EventHandler HideRequested;

        /// <summary>
        /// The explicit implementation routes IViewManager subscriptions to the base class's
        /// ViewClosed event, so handlers attached through the interface or through the base class
        /// share one event.
        /// </summary>
        event Siemens.OptiClient.Plugins.ViewEventHandler IViewManager.ViewClosed
        {
            add
            {
                base.ViewClosed += value;
            }
            remove
            {
                base.ViewClosed -= value;
            }
        }

        /// <summary>
        /// Set only by Initialize and null until then. ShowSearchOrDialOutlook,
        /// ShowFormConferenceSettings and FormGroupChatSettings return early while it is null.
        /// </summary>
        private Siemens.OptiClient.Windows.Forms.ViewForm _mainForm = null;
        private FormConferenceSettings _conferenceSetting = null;

        // servet connector
        private Elmerio.OptiClient.ServletServices.ServletConnector.ServletConnectorService _servletConnectorService = null;

        /// <summary>
        /// This is a delegate to this function
        /// </summary>
        /// <param name="location"></param>
        public delegate void ShowSearchOrDialOutlookDelegate(Point location);

        /// <summary>
        /// This is the instant message connector service
        /// </summary>
        private Siemens.Symphonia.Services.InstantMessageService.IInstantMessageService _instantMessageConnector = null;

        // user connector
        internal global::ServletConnector.net.pridalor.clientapi.ServletConnector.IUserConnector UserConnector { get { if (_servletConnectorService != null) { return _servletConnectorService.UserConnector; } return null; } }

        /// <summary>
        /// Gets the Instant Message Service
        /// </summary>
        internal Siemens.Symphonia.Services.InstantMessageService.IInstantMessageService InstantMessageService
        {
            get
            {
                // Looked up lazily and cached. If the lookup yields null because the service is
                // absent or of another type, the field stays null and the lookup runs again on the
                // next access.
                if (_instantMessageConnector == null)
                {
                    _instantMessageConnector = PluginManager.GetService(typeof(Siemens.Symphonia.Services.InstantMessageService.IInstantMessageService)) as Siemens.Symphonia.Services.InstantMessageService.IInstantMessageService;
                }

                return _instantMessageConnector;
            }
        }

        /// <summary>
        /// Initialize the view manager for FCM
        /// </summary>
        /// <param name="mainForm">this is the main window beloning to the tray manager.</param>
        internal void Initialize(ViewForm mainForm)
        {
            // Entry and leave lines are written only while tracing is active, with "NULL" as the
            // text when no form was passed.
            if(Siemens.Diagnostics.Trace.Active) TWE("Initialize", mainForm == null ? "NULL" : mainForm.ToString());

            _mainForm = mainForm;

            // The as cast leaves the field null when no matching service is registered.
            // UserConnector then returns null, and CreateChat sends nothing because myIMAddress
            // stays empty.
            _servletConnectorService = PluginManager.GetService(typeof(Elmerio.OptiClient.ServletServices.ServletConnector.ServletConnectorService)) as Elmerio.OptiClient.ServletServices.ServletConnector.ServletConnectorService;

            if (Siemens.Diagnostics.Trace.Active) TWL("Initialize", mainForm == null ? "NULL" : mainForm.ToString());

            // starts FusionExecutor process to enable Fusion URI scheme 
            RegisterFusionExecuter();
        }


        /// <summary>
        /// Starts application through the shell with the given arguments. It returns true only when
        /// the file exists and Process.Start reports a started process; a missing file or any
        /// exception from Start is traced and yields false.
        /// </summary>
        private bool startProcess(string application, string arguments)
        {
            bool started = false;

            if (System.IO.File.Exists(application))
            {
                // Disposing the Process object at the end of the using block releases only this
                // handle; the started program keeps running.
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = application;
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.Arguments = arguments;
                    try
                    {
                        if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Start program: " + application, "FEXEC");
                        started = process.Start();
                        if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Process.Start returned: " + started.ToString(), "FEXEC");
                    }
                    catch (Exception e)
                    {
                        if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Error starting program" + e, "FEXEC");
                    }
                }

            }
            else
            {
                if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Starting program failed, program not found: '" + application, "FEXEC");
            }
            return started;
        }


        /// <summary>
        /// Starting Fusion Executor to trigger registration of Fusion scheme. 
        /// Note: The OpenFusion function is apparently needed, so that the scheme is properly registered afterwards
        /// First, get executor, then starts it
        /// </summary>
        private void RegisterFusionExecuter()
        {
            if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("RegisterFusionExecuter (E)", "FEXEC");

            string executor = null;
            // getExecutor reports through its return value whether it put a path into executor.
            // When it returns false, nothing is started and only the leave line is traced.
            if (FusionExecutor.getExecutor(out executor))
            {
                string arguments = "-registerurischeme";
                // The outcome only decides which trace line is written; Initialize receives no
                // result either way.
                if (startProcess(executor, arguments))
                {
                    if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("RegisterFusionExecuter successfully performed, arguments: " + arguments, "FEXEC");
                }
                else
                {
                    if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("RegisterFusionExecuter failed: start Executor with arguments: " + arguments, "FEXEC");
                }
            }


            if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("RegisterFusionExecuter (L)", "FEXEC");
        }

        /// <summary>
        /// Wraps a single configuration in a one-element list so that both overloads share the
        /// duplicate removal below.
        /// </summary>
        private void RepairWindowConfiguration(Siemens.OptiClient.Windows.Configuration.WindowConfiguration windowConfiguration)
        {
            List<Siemens.OptiClient.Windows.Configuration.WindowConfiguration> windows = new List<Siemens.OptiClient.Windows.Configuration.WindowConfiguration>();
            windows.Add(windowConfiguration);
            this.RepairWindowConfiguration(windows);
        }

        /// <summary>
        /// Removes duplicate panels by their combined view id and keeps the first occurrence of
        /// each. It does this first within the main form's configuration and then across all the
        /// given windows.
        /// </summary>
        private void RepairWindowConfiguration(List<Siemens.OptiClient.Windows.Configuration.WindowConfiguration> windows)
        {
            List<string> lsPanels = new List<string>();
            ArrayList dumpArr = new ArrayList();

            #region Remove invalid entries from window configuration of main window
            if (_mainForm != null && _mainForm.Configuration != null)
            {
                dumpArr.Clear();
                // Enumerating a copy lets Panels.Remove run inside the loop without changing the
                // collection being enumerated.
                dumpArr.AddRange(_mainForm.Configuration.Panels.ToArray());
                foreach (Siemens.OptiClient.Windows.Configuration.PanelConfiguration pConfig in dumpArr)
                {
                    // lsPanels holds the ids already seen, so a second panel with the same
                    // combined id is removed. Example: panels [a, b, a] become [a, b].
                    if (lsPanels.Contains(pConfig.ViewIdCombindWithSecondaryViewId))
                    {
                        // the view is not valid -> remove it from the list
                        _mainForm.Configuration.Panels.Remove(pConfig);
                    }
                    else
                    {
                        lsPanels.Add(pConfig.ViewIdCombindWithSecondaryViewId);
                    }
                }

                lsPanels.Clear();
                foreach (Siemens.OptiClient.Windows.Configuration.PanelConfiguration panelConfig in _mainForm.Configuration.Panels)
                {
                    if (panelConfig.Visible)
                    {
                        lsPanels.Add(panelConfig.ViewIdCombindWithSecondaryViewId);
                    }
                }
            }
            #endregion

            // Cleared so that child windows are compared only with each other and not with the
            // main form's panels.
            lsPanels.Clear();

            #region Remove invalid entries from window configuration of child windows
            // lsPanels is not reset between windows, so an id kept in an earlier window is removed
            // from every later one. Example: windows [x, y] and [y, z] end as [x, y] and [z].
            foreach (Siemens.OptiClient.Windows.Configuration.WindowConfiguration window in windows)
            {
                dumpArr.Clear();
                dumpArr.AddRange(window.Panels.ToArray());

                foreach (Siemens.OptiClient.Windows.Configuration.PanelConfiguration pConfig in dumpArr)
                {
                    if (lsPanels.Contains(pConfig.ViewIdCombindWithSecondaryViewId))
                    {
                        window.Panels.Remove(pConfig);
                    }
                    else
                    {
                        lsPanels.Add(pConfig.ViewIdCombindWithSecondaryViewId);
                    }
                }


            }
            #endregion
        }

        #region IViewManager Members ok
        /// <summary>
        /// Forwards with a null chat name. Passing the explicit second argument selects the
        /// two-parameter overload instead of calling this method again.
        /// </summary>
        public void CreateChat(string[] imAddress)
        {
            TWE("CreateChat", null);
            CreateChat(imAddress, null);
            TWL("CreateChat", null);
        }

        /// <summary>
        /// imAddress must be non-null, because ToList on null throws. Every entry equal to the
        /// user's own IM address is dropped and other duplicates stay. Example: [a, me, b] with own
        /// address "me" gives participants [a, b].
        /// </summary>
        public void CreateChat(string[] imAddress, string chatName = null)
        {
            if (Siemens.Diagnostics.Trace.Active) TWE("CreateChat");

            string sChatId = null;
            string myIMAddress = "";

            // Without the connector service, myIMAddress stays empty, so the creator check below
            // fails and no message is sent.
            if (_servletConnectorService != null)
            {
                var user = _servletConnectorService.GetUser();
                myIMAddress = user.ImAddress;
            }

            List<string> participants = new List<string>();

            foreach (string s in imAddress.ToList())
                if (s != myIMAddress)  
                    participants.Add(s);

            // Each failure branch here only writes a trace line, and the caller gets no indication
            // of which case occurred.
            if (participants.Count > 0)
            {
                if (InstantMessageService != null)
                {
                    if (!string.IsNullOrEmpty(myIMAddress))
                    {
                        global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.PresenceDto creator = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.PresenceDto() { Imaddress = myIMAddress };

                        // The IM service returns the new chat id, and a null or empty id is
                        // treated as failure.
                        sChatId = InstantMessageService.CreateChat(creator, participants.ToArray(), chatName);

                        // On success the chat id is sent as the text of an "openChat" generic
                        // message. Otherwise an "openTab" message carrying "show" is sent instead.
                        if (!string.IsNullOrEmpty(sChatId))
                        {
                            if (Siemens.Diagnostics.Trace.Active) TW("ServiceRequest, CreateChat successfully performed, chat id: " + sChatId);

                            var message = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.GenericMessage();
                            message.Type = "openChat";
                            message.Message = sChatId; 
                            UserConnector.sendUserGenericMessage(message);
                        }
                        else
                        {
                            if (Siemens.Diagnostics.Trace.Active) TW("ServiceRequest, Could not get chatid, request to show WC");

                            var message = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.GenericMessage();
                            message.Type = "openTab";
                            message.Message = "show"; 
                            UserConnector.sendUserGenericMessage(message);
                        }
                    }
                    else
                    {
                        if (Siemens.Diagnostics.Trace.Active) TW("ServiceRequest, CreateChat failed: creator im address is null");
                    }
                }
                else
                {
                    if (Siemens.Diagnostics.Trace.Active) TW("ServiceRequest, CreateChat failed: Instant Messaging Connector is null");
                }
            }
            else
            {
                if (Siemens.Diagnostics.Trace.Active) TW("ServiceRequest, CreateChat failed: participants is empty");
            }

            if (Siemens.Diagnostics.Trace.Active) TW("chatId - " + sChatId);
            if (Siemens.Diagnostics.Trace.Active) TWL("CreateChat");
        }
        #endregion

        #region IViewManager.CloseView

        public void CloseView(string viewId)
        {
            // Only traces entry and leave, and no view is closed; the same holds for the other
            // overload.
            TWE("CloseView", null);
            TWL("CloseView", null);
        }

        public void CloseView(string viewId, string secondaryViewId)
        {
            TWE("CloseView", null);
            TWL("CloseView", null);
        }


        #endregion

        public void ConvertToRichConference()
        {
            TWE("ConvertToRichConference", null);
            TWL("ConvertToRichConference", null);
        }

        /// <summary>
        /// Always returns null, so no child form is created through this manager.
        /// </summary>
        public override ChildForm CreateChildWindow(Siemens.OptiClient.Windows.Configuration.WindowConfiguration windowConfig)
        {
            TWE("CreateChildWindow", null);
            TWL("CreateChildWindow", null);
            return null;
        }

        public void CreateExternalCallControl()
        {
            TWE("CreateExternalCallControl", null);
            TWL("CreateExternalCallControl", null);
        }

        /// <summary>
        /// Sends tab as the text of an "openTab" generic message. UserConnector is not checked for
        /// null here, so Initialize must already have found the connector service.
        /// </summary>
        public void CreateExternalCallControl(string tab)
        {
            TWE("CreateExternalCallControl", null);
            var message = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.GenericMessage();
            message.Type = "openTab";
            message.Message = tab; 
            UserConnector.sendUserGenericMessage(message);
            TWL("CreateExternalCallControl", null);
        }

        /// <summary>
        /// Ignores tab and rec and only traces.
        /// </summary>
        public void CreateExternalCallControl(string tab, Rectangle rec)
        {
            TWE("CreateExternalCallControl", null);
            TWL("CreateExternalCallControl", null);
        }

        public void CreateExternalCallControlWithToolBar()
        {
            TWE("CreateExternalCallControlWithToolBar", null);
            TWL("CreateExternalCallControlWithToolBar", null);
        }

        public void FormGroupChatSettings(string[] imAddress)
        {
            TWE("FormGroupChatSettings", null);
            TWL("FormGroupChatSettings", null);
        }

        public void FormGroupChatSettings(Siemens.OptiClient.PhoneControls.ConferenceSettingsParticipant[] participants, int posX = 0, int posY = 0)
        {
            // Nothing follows this check, so the call has no effect either way, and this overload
            // writes no trace lines.
            if (_mainForm == null) return;
        }

        /// <summary>
        /// Always returns false without any lookup for email.
        /// </summary>
        public bool GetExchangeConnectionStatus(string email)
        {
            TWE("GetExchangeConnectionStatus", null);
            TWL("GetExchangeConnectionStatus", null);
            return false;
        }

        /// <summary>
        /// Always returns null, so callers looking up a view form receive none.
        /// </summary>
        public override Siemens.OptiClient.Windows.Forms.ViewForm GetViewForm(string sViewId, string sSecondaryViewId)
        {
            TWE("GetViewForm", null);
            TWL("GetViewForm", null);
            return null;
        }

        public void HideAll()
        {
            TWE("HideAll", null);
            TWL("HideAll", null);
        }

        public void HideChatBoard()
        {
            TWE("HideChatBoard", null);
            TWL("HideChatBoard", null);
        }

        public void HideExtendedView()
        {
            TWE("HideExtendedView", null);
            TWL("HideExtendedView", null);
        }

        public void HideWindow_Hide()
        {
            TWE("HideWindow_Hide", null);
            TWL("HideWindow_Hide", null);
        }

        /// <summary>
        /// Invoke script on external application call control
        /// </summary>
        /// <param name="method">method you need to invoke</param>
        /// <param name="args">string of args</param>
        public void InvokeScriptOnExternalAppCallControl(string method, object[] args)
        {
            TWE("InvokeScriptOnExternalAppCallControl", null);
            TWL("InvokeScriptOnExternalAppCallControl", null);
        }

        /// <summary>
        /// Invoke script on external application call control
        /// </summary>
        /// <param name="method">method you need to invoke</param>
        /// <param name="args">string of args</param>
        /// <param name="returnType">returned type can be 'ClosePDC' to close the apps if PDC module logged out
        /// or 'ComputerInputData' to update the Settings tab with the new values from UNI32 </param>
        public object InvokeScriptOnExternalAppCallControl(string method, object[] args, string returnType, bool showLog)
        {
            // Returns null whatever method, args or returnType are given.
            TWE("InvokeScriptOnExternalAppCallControl", null);
            TWL("InvokeScriptOnExternalAppCallControl", null);
            return null;
        }

        /// <summary>
        /// This query and the other Is... queries below return false unconditionally.
        /// </summary>
        public bool IsChatBoardVisible()
        {
            TWE("IsChatBoardVisible", null);
            TWL("IsChatBoardVisible", null);
            return false;
        }

        public bool IsExtendedViewMinimized()
        {
            TWE("IsExtendedViewMinimized", null);
            TWL("IsExtendedViewMinimized", null);
            return false;
        }

        public bool IsExtendedViewShown()
        {
            TWE("IsExtendedViewShown", null);
            TWL("IsExtendedViewShown", null);
            return false;
        }

        public bool IsModerated()
        {
            TWE("IsModerated", null);
            TWL("IsModerated", null);
            return false;
        }

        public bool IsModerator()
        {
            TWE("IsModerator", null);
            TWL("IsModerator", null);
            return false;
        }

        public bool IsThereVideoConference()
        {
            TWE("IsThereVideoConference", null);
            TWL("IsThereVideoConference", null);
            return false;
        }

        public bool IsViewShown(string viewId)
        {
            TWE("IsViewShown", null);
            TWL("IsViewShown", null);
            return false;
        }

        public bool IsViewShown(string viewId, string secondaryViewId)
        {
            TWE("IsViewShown", null);
            TWL("IsViewShown", null);
            return false;
        }

        public void OfficeIntegrationLoginStatus()
        {
            TWE("OfficeIntegrationLoginStatus", null);
            TWL("OfficeIntegrationLoginStatus", null);
        }

        public void OfficeIntegrationProcessLogin(bool processLogin)
        {
            TWE("OfficeIntegrationProcessLogin", null);
            TWL("OfficeIntegrationProcessLogin", null);
        }

        public void OnCloseNotification()
        {
            TWE("OnCloseNotification", null);
            TWL("OnCloseNotification", null);
        }
        /// <summary>
        /// If cancel conference setting
        /// </summary>
        public void onConferenceCancel()
        {
            TWE("onConferenceCancel", null);
            TWL("onConferenceCancel", null);
        }

        /// <summary>
        /// Ignores the title, participants and provider name, and only traces.
        /// </summary>
        public void onConferenceOk(string title, Siemens.OptiClient.PhoneControls.ConferenceSettingsParticipant[] participants, string webConfProviderName)
        {
            TWE("onConferenceOk", null);
            TWL("onConferenceOk", null);
        }

        /// <summary>
        /// Cloase GroupChat
        /// </summary>
        public void onGroupChatCancel()
        {
            TWE("onGroupChatCancel", null);
            TWL("onGroupChatCancel", null);
        }

        public void onGroupChatOk(string title, Siemens.OptiClient.PhoneControls.ConferenceSettingsParticipant[] participants, string webConfProviderName)
        {
            TWE("onGroupChatOk", null);
            TWL("onGroupChatOk", null);
        }

        public void OnNotificationShown()
        {
            TWE("OnNotificationShown", null);
            TWL("OnNotificationShown", null);
        }

        public void OnShowHandoverToaster(string callID)
        {
            TWE("OnShowHandoverToaster", null);
            TWL("OnShowHandoverToaster", null);
        }

        public void PickupTeamCall()
        {
            TWE("PickupTeamCall", null);
            TWL("PickupTeamCall", null);
        }

        public void RepeatAnnouncement()
        {
            TWE("RepeatAnnouncement", null);
            TWL("RepeatAnnouncement", null);
        }

        public void RequestMyContacts(string searchValue)
        {
            TWE("RequestMyContacts", null);

            // Only the service is checked for null; its MSGraphConnector is used as returned.
            if(_servletConnectorService != null)
            {
                _servletConnectorService.MSGraphConnector.RequestMyContacts(searchValue);
            }
            TWL("RequestMyContacts", null);
        }

        /// <summary>
        /// Always returns false, and no status request is made for email.
        /// </summary>
        public bool RequestOOOStatus(string email)
        {
            TWE("RequestOOOStatus", null);
            TWL("RequestOOOStatus", null);
            return false;
        }

        public void SendMyContactsFound(List<string> contactsFound, string searchValue)
        {
            TWE("SendMyContactsFound", null);
            TWL("SendMyContactsFound", null);
        }

        public void SendOfficeIntegrationLoginStatusToWC(bool loginStatus, String account)
        {
            TWE("SendOfficeIntegrationLoginStatusToWC", null);
            TWL("SendOfficeIntegrationLoginStatusToWC", null);
        }

        public void SendOutOfOfficeMessage(string email, bool OOOStatus, string OOOMessage)
        {
            TWE("SendOutOfOfficeMessage", null);
            TWL("SendOutOfOfficeMessage", null);
        }

        public void SendOutOfOfficeMessageToWC(string OutOfOffice)
        {
            TWE("SendOutOfOfficeMessageToWC", null);
            TWL("SendOutOfOfficeMessageToWC", null);
        }

        public void SetChatBoardDockUndock(bool dock)
        {
            TWE("SetChatBoardDockUndock", null);
            TWL("SetChatBoardDockUndock", null);
        }

        public void SetExtendedViewDockUndock(bool dock)
        {
            TWE("SetExtendedViewDockUndock", null);
            TWL("SetExtendedViewDockUndock", null);
        }

        public void ShowConferenceSettings(string[] participants)
        {
            TWE("ShowConferenceSettings", null);
            TWL("ShowConferenceSettings", null);
        }

        public void ShowContactList()
        {
            TWE("ShowContactList", null);
            TWL("ShowContactList", null);
        }

        public void ShowFusionToolBar()
        {
            TWE("ShowFusionToolBar", null);
            TWL("ShowFusionToolBar", null);
        }

        public void ShowMakeOutgoingCall(string numberToDial)
        {
            TWE("ShowMakeOutgoingCall", null);
            TWL("ShowMakeOutgoingCall", null);
        }

        public void ShowSearchOrDial()
        {
            TWE("ShowSearchOrDial", null);
            TWL("ShowSearchOrDial", null);
        }

        public void ShowSearchOrDialOutlook(Point location)
        {
            TWE("ShowSearchOrDialOutlook");

            // Returns before any thread switch when Initialize has not set the main form. This
            // method writes no leave line on any path.
            if (_mainForm == null) return;

            // Off the UI thread, Invoke runs this same method synchronously on the main form's
            // thread through the delegate. On that second pass InvokeRequired is false, so the
            // else branch opens the window.
            if (_mainForm.InvokeRequired)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    TWE("ShowSearchOrDialOutlook needs to change the thread to run (InvokeRequired)");
                }
                _mainForm.Invoke(new ShowSearchOrDialOutlookDelegate(ShowSearchOrDialOutlook), new object[] { location });
            }
            else
            {
                // The as cast yields null when the master form is not a HiddenMasterForm, and in
                // that case the method only traces.
                HiddenMasterForm hiddenMasterForm = Siemens.Windows.Forms.WindowManager.MasterForm as HiddenMasterForm;

                if (hiddenMasterForm != null)
                {
                    TW("ShowSearchOrDialOutlook request to open Favorites");
                    hiddenMasterForm.OpenSearchOrDialOutlook(location);
                }
                else
                {
                    TW("ShowSearchOrDialOutlook cannot open Favorites, masterform is null");
                }
            }
        }

        public void ShowVideoView_UserRequest()
        {
            TWE("ShowVideoView_UserRequest", null);
            TWL("ShowVideoView_UserRequest", null);
        }

        #region IViewManager.ShowView

        /// <summary>
        /// Every ShowView overload only traces and reads none of its ids or flags.
        /// </summary>
        public void ShowView(string viewId)
        {
            TWE("ShowView", null);
            TWL("ShowView", null);
        }

        public void ShowView(string viewId, bool bForceExpand)
        {
            TWE("ShowView", null);
            TWL("ShowView", null);
        }

        public void ShowView(string viewId, string secondaryId)
        {
            TWE("ShowView", null);
            TWL("ShowView", null);
        }

        public void ShowView(string viewId, string secondaryId, bool bForceExpand)
        {
            TWE("ShowView", null);
            TWL("ShowView", null);
        }

        public void ShowView(string viewId, string secondaryId, bool bForceExpand, bool bSingleWindow)
        {
            TWE("ShowView", null);
            TWL("ShowView", null);
        }

        public void ShowView(string viewId, string secondaryId, bool bForceExpand, bool bSingleWindow, bool bMinimized)
        {
            TWE("ShowView", null);
            TWL("ShowView", null);
        }

        #endregion

        #region ConferenceSettingsCallback Members

        /// <summary>
        /// A URL that fails to parse gives null participants, and these are still passed on to open
        /// the settings form.
        /// </summary>
        public void ShowConferenceSettings(string fullURL)
        {
            TWE("ShowConferenceSettings");
            Siemens.OptiClient.PhoneControls.ConferenceSettingsParticipant[] participants = ConvertWebURLToParticipants(fullURL);
            ShowFormConferenceSettings(participants);

        }

        /// <summary>
        /// Convert participant informations which is send by js function "ShowConferenceSettings"
        /// </summary>
        /// <param name="url">conference parameters with parameter=value format e.g. 
        /// name1=professionalname1,name2=professionalname2&pin=1234&host=test ome </param>
        /// <returns>drittweb conferencepartner array</returns>
        private Siemens.OptiClient.PhoneControls.ConferenceSettingsParticipant[] ConvertWebURLToParticipants(string url)
        {
            // Takes the text between the clickToConference marker and the first '&', splits it at
            // ',' into entries, and splits each entry at ':' into a dial string and a display
            // name. Example: ".../tweb/portal/req?clickToConference=123:Ann,456:Ben&pin=1" yields
            // (123, Ann) and (456, Ben).
            try
            {
                Siemens.OptiClient.PhoneControls.ConferenceSettingsParticipant[] participants = null;
                int pos;

                if (url != null)
                {
                    // IndexOf returns -1 when the marker is missing, which skips parsing below.
                    pos = url.IndexOf("tweb/portal/req?clickToConference=");

                    if (pos >= 0)
                    {
                        string paramList = System.Web.HttpUtility.UrlDecode(url);
                        // With no '&', IndexOf gives -1 and the computed length becomes negative.
                        // Substring then throws, and the catch makes the method return null.
                        int separetorStart = paramList.IndexOf("&");
                        paramList = paramList.Substring(pos + "tweb/portal/req?clickToConference=".Length, separetorStart - (pos + "tweb/portal/req?clickToConference=".Length));

                        string[] participantsArray = paramList.Split(',');
                        int ctr = 0;

                        // Split on a non-null string returns at least one element, so the array is
                        // created whenever this point is reached.
                        if (participantsArray.Length != 0) participants = new Siemens.OptiClient.PhoneControls.ConferenceSettingsParticipant[participantsArray.Length];
                        foreach (string participant in participantsArray)
                        {
                            string[] participantArray = participant.Split(':');

                            string dialString = string.Empty;
                            string displayNameString = string.Empty;
                            // An entry with an empty part before ':' gets an empty dial string and
                            // an empty name. An entry with a dial part but no ':' makes index 1
                            // throw, so the whole conversion returns null.
                            if (!string.IsNullOrEmpty(participantArray[0]))
                            {
                                dialString = participantArray[0];
                                displayNameString = participantArray[1];
                            }

                            participants[ctr] = new Siemens.OptiClient.PhoneControls.ConferenceSettingsParticipant(dialString, displayNameString);
                            ctr++;
                        }
                        return participants;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Siemens.Diagnostics.Trace.Active) TW("Exception on ConvertWebURLToParticipants->convert conference parameters: ", ex.Message);
            }

            // Null results from a null url, a missing marker, or any exception raised during
            // parsing.
            return null;
        }

        public void ShowFormConferenceSettings(Siemens.OptiClient.PhoneControls.ConferenceSettingsParticipant[] participants)
        {
            if (_mainForm == null) return;
            // One form instance is reused while it is open. A new one is built only when none
            // exists or the previous one is disposed, so participants passed while a form is
            // already open do not reach that form.
            if (_conferenceSetting == null || _conferenceSetting.IsDisposed)
            {
                _conferenceSetting = null;
                _conferenceSetting = new FormConferenceSettings(null, participants, this);
            }

            // Show and Activate must run on the main form's thread, so off-thread calls marshal
            // them with a synchronous Invoke.
            if (_mainForm.InvokeRequired)
            {
                _mainForm.Invoke(new System.Windows.Forms.MethodInvoker(delegate ()
                    {
                        _conferenceSetting.Show();
                        _conferenceSetting.Activate();
                    }
                ));
            }
            else
            {
                _conferenceSetting.Show();
                _conferenceSetting.Activate();
            }

        }

        #endregion ConferenceSettingsCallback Members

        #region private members

        private bool TraceActive
        {
            get
            {
                return Siemens.Diagnostics.Trace.Active;
            }
        }
        /// <summary>
        /// Writes without checking Trace.Active; where the check exists, it sits at the call site.
        /// </summary>
        private void TW(string sMessage)
        {
            Siemens.Diagnostics.Trace.WriteLine(sMessage, _sCategory);
        }

        /// <summary>
        /// Formats with String.Format, so a placeholder index beyond args throws FormatException,
        /// while unused extra args are ignored.
        /// </summary>
        private void TW(string format, params object[] args)
        {
            TW(String.Format(format, args));
        }

        private void TWE(string sMessage)
        {
            Siemens.Diagnostics.Trace.WriteLine(sMessage + " (E)", _sCategory);
        }

        /// <summary>
        /// A null sAdditionalText concatenates as empty, so TWE("CloseView", null) writes
        /// "CloseView (E) - ". A null literal binds to this overload rather than the params one.
        /// </summary>
        private void TWE(string sMessage, string sAdditionalText)
        {
            Siemens.Diagnostics.Trace.WriteLine(sMessage + " (E) - " + sAdditionalText, _sCategory);
        }

        private void TWE(string sMessage, string format, params object[] args)
        {
            TWE(sMessage, String.Format(format, args));
        }

        private void TWL(string sMessage)
        {
            Siemens.Diagnostics.Trace.WriteLine(sMessage + " (L)", _sCategory);
        }

        /// <summary>
        /// Uses the same format for leave lines. TWL("HideAll", null) picks this string overload
        /// over the object one and writes "HideAll (L) - ".
        /// </summary>
        private void TWL(string sMessage, string sAdditionalText)
        {
            Siemens.Diagnostics.Trace.WriteLine(sMessage + " (L) - " + sAdditionalText, _sCategory);
        }

        private void TWL(string sMessage, string format, params object[] args)
        {
            TWL(sMessage, String.Format(format, args));
        }

        /// <summary>
        /// Reached only for arguments typed as object. A null object writes the plain "(L)" line
        /// without the dash, and a non-null value writes its ToString() after the dash.
        /// </summary>
        private void TWL(string sMessage, object objValue)
        {
            if (objValue != null)
            {
                TWL(sMessage, objValue.ToString());
            }
            else
            {
                TWL(sMessage);
            }
        }

        #endregion
    }
}
