/*
 * A borderless, topmost, single-instance popup that hosts a contact search control, resizes itself
 * as the results change, and carries out the action picked for a contact: dial, video call, chat,
 * mail, app sharing, tell-me-when, conference or group actions. ShowPopup creates a
 * ShowPopupWindow near an owner control and places this form in it. The control's click event
 * starts a worker thread that runs the action, clears the search and hides the form on the UI
 * thread. When the popup window hides, it releases its reference and calls Close. FormClosing
 * turns that close into a hide unless Windows or the application is shutting down, so the
 * singleton instance survives.
 */
using System;
using System.Collections.Generic;

using System.Threading;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.PhoneControls;
using Siemens.OptiClient.SharedServices;
using Siemens.Windows.Forms;
using Siemens.OptiClient.Base;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Runtime;

using Siemens.OptiClient.Common;
using Siemens.Symphonia.Services.AppShareService;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.UserDeviceService;
using Siemens.Runtime;
using Siemens.OptiClient.PresenceService;
using Siemens.Platform;
using Elmerio.OptiClient.ServletServices.Forms.SystemTrayMenu;

namespace Elmerio.OptiClient.ServletServices.Forms
{
    public class SearchOrDialOutlook : ExtendedForm
    {

        /// <summary>
        /// Minimum height used for every resize type except LesserHeight. It pairs with
        /// m_iDefaultHeight as the form's actual height.
        /// </summary>
        private const int m_iDefaultMinimumHeight = 244;
        private const int m_iDefaultHeight = 444;
        /// <summary>
        /// Used for both the minimum and the actual height when the control reports LesserHeight.
        /// </summary>
        private const int m_iNoContactsHeight = 171;

        /// <summary>
        /// Created on the first ShowMessageText call and reused after that. It is a
        /// System.Timers.Timer, so Elapsed runs on a thread-pool thread and has to marshal to the
        /// UI thread to hide the label.
        /// </summary>
        private System.Timers.Timer _tmrShowMessageDelay;
        /// <summary>
        /// Milliseconds the message label stays visible (4000 ms = 4 s), counted from the most
        /// recent ShowMessageText call.
        /// </summary>
        private const int DelayedShowMessageTimeout = 4000;

        private Siemens.OptiClient.PhoneControls.ContactSearchControl contactSearchControl;
        private System.Windows.Forms.Label messageText;

        private Siemens.OptiClient.UserDeviceService.UserDeviceService _userDeviceService = null;
        /// <summary>
        /// Holds the one worker running the latest search action. OnClickEvent aborts it if it is
        /// still alive before starting a new one.
        /// </summary>
        private Thread _threadProcessEvent = null;
        private ViewManager _viewManager = null;
        private bool _isUseLync = false;
        private Siemens.Symphonia.Services.CircuitService.ICircuitService _circuitService = null;
        private Siemens.Symphonia.Services.CallControl.ICallControl _callControlConnector = null;
        private SysTrayMenu _systrayMenu = null;
        private readonly object _lockBeforeClose = new object();
        /// <summary>
        /// Trace category passed by TW to every trace line of this form.
        /// </summary>
        private readonly string _sCategory = "WDSOD";
        /// <summary>
        /// While this is false, the CircuitService getter asks the plugin manager again on each
        /// access.
        /// </summary>
        private bool _bExecutedGetCircuitService = false;
        private System.ComponentModel.IContainer components = null;

        private static readonly string lng_topic = "SearchOrDialOutlook";
        /// <summary>
        /// Lng.GetString takes a topic, a key and a default text. The default is used when no
        /// translation is found. These fields are resolved once, when the type is initialized.
        /// </summary>
        private static readonly string ContactListText = Lng.GetString(lng_topic, "mycontacboard.Text", "My Contact Board");
        private static readonly string l_sFavorites = Lng.GetString(lng_topic, "Favorites.Text", "Favorites");
        private static readonly string START_CALL = Lng.GetString(lng_topic, "START_CALL.Text", "A call was started.");
        private static readonly string FAILED_START_APPSHARING = Lng.GetString(lng_topic, "FAILED_START_APPSHARING.Text", "The webcollaboration couldn't be started because no phone number available.");
        private static readonly string WARNING_APPSHARING = Lng.GetString(lng_topic, "WARNING_APPSHARING.Text", "People will be able to see everything on your screen.");
        private static readonly string CONFERENCE_CALL = Lng.GetString(lng_topic, "CONFERENCE_CALL.Text", "Conference.");

        /// <summary>
        /// The shared instance handed out by getInstance. It is guarded by _lock only while it is
        /// being created.
        /// </summary>
        private static SearchOrDialOutlook _SearchOrDialOutlook = null;
        private static object _lock = new object();

        /// <summary>
        /// Lazily creates the form under _lock, so concurrent first callers receive the same
        /// instance. Later calls return the cached reference.
        /// </summary>
        public static SearchOrDialOutlook getInstance()
        {
            lock (_lock)
            {
                if (_SearchOrDialOutlook == null)
                {
                    _SearchOrDialOutlook = new SearchOrDialOutlook();
                }
            }
            return _SearchOrDialOutlook;
        }

        /// <summary>
        /// Private so that getInstance is the only way to get the form. InitializeComponent must
        /// run first because everything after it uses contactSearchControl.
        /// </summary>
        private SearchOrDialOutlook()
        {
            InitializeComponent();

            // In the designer, stop after building the layout so that no plugin services or
            // runtime events are touched.
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
            {
                return;
            }

            contactSearchControl.ActivateSearchOrDial();
            contactSearchControl.HideLogo();
            // The control starts on the Favorites selection, with "_All" as its second argument.
            contactSearchControl.InitializeContactListSelection(Siemens.OptiClient.PhoneControls.SelectionType.Favorites, "_All");

            if (_systrayMenu == null)
            {
                _systrayMenu = new SysTrayMenu();
            }

            // Register for ContactSearchControl events
            contactSearchControl.ClickEvent += this.OnClickEvent;
            contactSearchControl.ContactSelectionChanged += this.ContactSearchControl_ContactSelectionChanged;
            contactSearchControl.SearchCleared += this.ContactSearchControl_SearchCleared;
            contactSearchControl.SearchPerformed += this.ContactSearchControl_SearchPerformed;

            // Register close event
            contactSearchControl.CloseEvent += this.ContactSearchControl_CloseEvent;

            // ViewManager is used later for native chat, group chat settings and the conference
            // settings form.
            _viewManager = (ViewManager)Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(ViewManager));
        }

        /// <summary>
        /// Clears the search results before hiding the popup window, so the next time it opens it
        /// starts empty.
        /// </summary>
        private void ContactSearchControl_CloseEvent(object sender, EventArgs e)
        {
            this.contactSearchControl.SearchCleanResult();
            CloseDialog();
        }

        /// <summary>
        /// Last resize type that was applied. Because it starts as GreaterHeightMinimum, a first
        /// event of that same type changes nothing.
        /// </summary>
        ResizeType m_eLastResizeType = ResizeType.GreaterHeightMinimum;

        /// <summary>
        /// All three result handlers resize the form the same way. When the event arrives on
        /// another thread, each one posts itself back to the UI thread with BeginInvoke, which does
        /// not wait, and then handles it there.
        /// </summary>
        private void ContactSearchControl_ContactSelectionChanged(ResizeEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ResizeEventHandler(ContactSearchControl_ContactSelectionChanged), new object[] { e });
            }
            else
            {
                ResizeSearchOrDialOutlook(e.Resize);
            }
        }

        private void ContactSearchControl_SearchPerformed(ResizeEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ResizeEventHandler(ContactSearchControl_SearchPerformed), new object[] { e });
            }
            else
            {
                ResizeSearchOrDialOutlook(e.Resize);
            }
        }

        private void ContactSearchControl_SearchCleared(ResizeEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ResizeEventHandler(ContactSearchControl_SearchCleared), new object[] { e });
            }
            else
            {
                ResizeSearchOrDialOutlook(e.Resize);
            }
        }

        /// <summary>
        /// Resizes only when the type differs from the last one applied. Any type other than
        /// LesserHeight gives a minimum of 244 and a height of 444. LesserHeight gives 171 for
        /// both. Example: going from LesserHeight to GreaterHeightMinimum sets the minimum to 244
        /// and then the height to 444, after which Utils.fixFormLocation is called on the form.
        /// </summary>
        private void ResizeSearchOrDialOutlook(ResizeType resizeType)
        {
            if (m_eLastResizeType != resizeType)
            {
                m_eLastResizeType = resizeType;

                if (resizeType != ResizeType.LesserHeight)
                {
                    // MinimumSize is set before Size. When shrinking, the minimum must drop to 171
                    // first, or the 171 height would be clamped back up to 244.
                    this.MinimumSize = new Size(this.MinimumSize.Width, m_iDefaultMinimumHeight);
                    this.Size = new Size(this.Size.Width, m_iDefaultHeight);
                    Utils util = Utils.getInstance();
                    util.fixFormLocation(this, true);
                }
                else
                {
                    this.MinimumSize = new Size(this.MinimumSize.Width, m_iNoContactsHeight);
                    this.Size = new Size(this.Size.Width, m_iNoContactsHeight);
                    Utils util = Utils.getInstance();
                    util.fixFormLocation(this, true);
                }
            }
        }

        /// <summary>
        /// TW calls are guarded by this so that trace strings are only concatenated when tracing is
        /// on.
        /// </summary>
        private bool TraceActive
        {
            get
            {
                return Siemens.Diagnostics.Trace.Active;
            }
        }

        private void TW(string sMessage)
        {
            Siemens.Diagnostics.Trace.WriteLine(sMessage, _sCategory);
        }

        /// <summary>
        /// Fetched from the plugin manager on first use and cached once it is non-null. If the
        /// service is unavailable, it stays null and each access tries again.
        /// </summary>
        internal Siemens.Symphonia.Services.CallControl.ICallControl CallControlService
        {
            get
            {
                if (_callControlConnector == null)
                {
                    _callControlConnector = PluginManager.GetService(typeof(Siemens.Symphonia.Services.CallControl.ICallControl)) as Siemens.Symphonia.Services.CallControl.ICallControl;
                }
                return _callControlConnector;
            }
        }

        #region SearchOrDialControlCallbacks

        /// <summary>
        /// Only the latest click's action runs. A still-running worker is aborted, which raises
        /// ThreadAbortException inside threadProcessEventStart, and that exception is caught there.
        /// The SearchEventArgs are passed as the thread's start state.
        /// </summary>
        private void OnClickEvent(SearchEventArgs e)
        {
            if (_threadProcessEvent != null && _threadProcessEvent.IsAlive)
            {
                // Abort thread so a new can be created
                _threadProcessEvent.Abort();
            }

            // Create new thread
            _threadProcessEvent = new Thread(new ParameterizedThreadStart(threadProcessEventStart));
            _threadProcessEvent.Name = "SearchOrDialOutlookProcessEvent";
            _threadProcessEvent.Start(e);
        }
        
        /// <summary>
        /// Shows the message text and hides it again after a delay.
        /// The param text should not be longer than a line.
        /// </summary>
        private void ShowMessageText(string text)
        {
            // Invoke, unlike BeginInvoke, waits until the label is visible before the timer is
            // started below.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(()=>{
                    messageText.Text = text;
                    messageText.Show();
                }));
            }
            else
            {
                messageText.Text = text;
                messageText.Show();
            }
            
            // Stopping and then starting the timer restarts the 4 s countdown. Each new message
            // therefore stays for the full delay, even if an earlier one was still showing.
            if (_tmrShowMessageDelay != null)
                _tmrShowMessageDelay.Stop();
            
            if (_tmrShowMessageDelay == null)
            {
                _tmrShowMessageDelay = new System.Timers.Timer();
                _tmrShowMessageDelay.Elapsed += new System.Timers.ElapsedEventHandler(_tmrShowMessageDelay_Elapsed);
                _tmrShowMessageDelay.Interval = DelayedShowMessageTimeout;
            }
            _tmrShowMessageDelay.Start();
        }
        
        /// <summary>
        /// Stopping here makes the timer act once per ShowMessageText call, because
        /// System.Timers.Timer repeats by default. The label is then hidden on the UI thread.
        /// </summary>
        private void _tmrShowMessageDelay_Elapsed(object sender, EventArgs e)
        {
            if (_tmrShowMessageDelay != null)
                _tmrShowMessageDelay.Stop();

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    messageText.Hide();
                }));
            }
            else
            {
                messageText.Hide();
            }
        }
        
        #endregion

        #region MakeCall

        /// <summary>
        /// Runs on the worker thread started by OnClickEvent. Any state that is not a
        /// SearchEventArgs is ignored. Each action is tested in its own if-block. After the
        /// matching action, or when none matches, the search results are cleared and the form is
        /// hidden on the UI thread.
        /// </summary>
        private void threadProcessEventStart(object state)
        {
            SearchEventArgs e = state as SearchEventArgs;
            if (e == null)
            {
                return;
            }

            try
            {
                if (TraceActive) TW("threadProcessEventStart starts");

                if(e.Action == SearchAction.Dial)
                {
                    if (TraceActive) TW("Execute DIAL");
                    if (TraceActive) TW("Make Call Using ODC");
                    // Only the services with the ids "Connection.Audio" or
                    // "ServletServicesAudioConnectionService" are considered. The first one whose
                    // CanInitConnection accepts the value wins, and the loop stops whether or not
                    // InitConnection succeeds. For example, "12345" is checked as is and then
                    // dialled as "12345;normalize=false".
                    var connectionServiceImpls = PluginManager.GetServices<ConnectionService>();
                    foreach (var connectionServiceImpl in connectionServiceImpls)
                    {
                        if((connectionServiceImpl.Id.Equals("Connection.Audio")) ||
                            (connectionServiceImpl.Id.Equals("ServletServicesAudioConnectionService")))
                        {
                            if(connectionServiceImpl.CanInitConnection(MediaTypes.AUDIO, e.ActionValue))
                            {
                                if (TraceActive) TW("CanInitConnection: Return = true - ConnectionServiceId = '" + connectionServiceImpl.Id + "'");
                                if(!ConnectionServiceManager.InitConnection(MediaTypes.AUDIO, e.ActionValue + ";normalize=false"))
                                {
                                    if (TraceActive) TW("Unable to initialize a call connection");
                                }
                                break;
                            }
                            else
                            {
                                if (TraceActive) TW("Found a service responsible Audio connection, but not able to init connections, " + connectionServiceImpl.Id);
                            }
                        }
                    }
                }
                // Same service search as Dial, also with MediaTypes.AUDIO, but the value is passed
                // to InitConnection without the ";normalize=false" suffix.
                if (e.Action == SearchAction.VideoCall)
                {
                    if (TraceActive) TW("Execute Video Call");
                    if (TraceActive) TW("Make Call Using ODC");
                    var connectionServiceImpls = PluginManager.GetServices<ConnectionService>();
                    foreach (var connectionServiceImpl in connectionServiceImpls)
                    {
                        if ((connectionServiceImpl.Id.Equals("Connection.Audio")) ||
                            (connectionServiceImpl.Id.Equals("ServletServicesAudioConnectionService")))
                        {
                            if (connectionServiceImpl.CanInitConnection(MediaTypes.AUDIO, e.ActionValue))
                            {
                                if (TraceActive) TW("CanInitConnection: Return = true - ConnectionServiceId = '" + connectionServiceImpl.Id + "'");
                                if (!ConnectionServiceManager.InitConnection(MediaTypes.AUDIO, e.ActionValue))
                                {
                                    if (TraceActive) TW("Unable to initialize a call connection");
                                }
                                break;
                            }
                            else
                            {
                                if (TraceActive) TW("Found a service responsible Video connection, but not able to init connections, " + connectionServiceImpl.Id);
                            }
                        }
                    }
                }

                if(e.Action == SearchAction.Chat)
                {
                    if (TraceActive) TW("Execute CHAT");

                    if (!String.IsNullOrEmpty(e.ActionValue))
                    {
                        // A registry value of 1 routes the chat through CircuitService. A missing
                        // value reads as 0, which falls back to the native chat created by
                        // ViewManager.
                        if (Siemens.OptiClient.Runtime.Registry.ReadInt32("CircuitIntegration", 0) == 1)
                        {
                            if (CircuitService != null)
                            {
                                if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("CircuitService is running", "CIRCU");
                                // find address
                                string imAddress = e.ActionValue;

                                if (!String.IsNullOrEmpty(imAddress))
                                {
                                    // send chat invitation to network address
                                    if (CircuitService.StartConversation(imAddress))
                                    {
                                        if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Started conversation successfully", "CIRCU");
                                    }
                                    else
                                    {
                                        if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Failed to start conversation", "CIRCU");
                                    }
                                }
                                else
                                {
                                    if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Failed to start conversation because im address is null", "CIRCU");
                                }
                            }
                            else
                            {
                                if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("CircuitService is not running", "CIRCU");
                            }
                        }
                        else
                        {
                            _viewManager.CreateChat(new string[] { e.ActionValue });
                        }
                    }
                    else
                    {
                        if (TraceActive) TW("Failed to create a chat using Native chat because im address is null");
                    }
                }

                if (e.Action == SearchAction.Mail)
                {
                    if (TraceActive) TW("Execute MAIL");

                    // Opens the mailto: URI through the shell, which hands it to the default mail
                    // handler. An empty address does nothing.
                    if (!String.IsNullOrEmpty(e.ActionValue))
                    {
                        Process.Start("mailto:" + e.ActionValue);
                    }
                }

                if (e.Action == SearchAction.Appsharing)
                {
                    if (TraceActive) TW("Execute APPSHARING");
                    // Passes a one-element array. The empty-number message in StartWebCollab only
                    // appears when the array itself is empty, which this path never produces.
                    StartWebCollab(new string[] { e.ActionValue });
                }

                if (e.Action == SearchAction.TellMeWhen)
                {
                    if (TraceActive) TW("Execute TMW");

                    // ShowDialog blocks this worker until the dialog closes. The search cleanup
                    // and hide below wait for it.
                    if (e.Contact != null)
                    {
                        TellMeWhen tmw = new TellMeWhen(e.Contact);
                        tmw.ShowDialog();
                    }
                }

                if (e.Action == SearchAction.ConferenceStart)
                {
                    if (TraceActive) TW("Execute Conference Start");
                    // The conference is dialled with every participant's selected phone number and
                    // the localized "Conference." text. Participants without a number are left out
                    // by GetPhonesArray.
                    CallControlService.MakeCall(GetPhonesArray(e.ConferenceSettingsParticipant), CONFERENCE_CALL, false);
                }

                if (e.Action == SearchAction.ConferenceCreate)
                {
                    if (TraceActive) TW("Execute Conference Create");
                    _viewManager.ShowFormConferenceSettings(e.ConferenceSettingsParticipant);
                }

                if (e.Action == SearchAction.MailGroup)
                {
                    if (TraceActive) TW("Execute mail group");
                     if(!String.IsNullOrEmpty(e.ActionValue))
                    {
						Process.Start("mailto:" + e.ActionValue);
                        
					}
                }

                if (e.Action == SearchAction.ChatGroup)
                {
                    if (TraceActive) TW("Execute chat Group");
                  
                    if (!String.IsNullOrEmpty(e.ActionValue))
                    {
                        if (e.ConferenceSettingsParticipant != null)
						{
						    if (TraceActive) TW("Execute Conference Create");
							// Exactly one participant with a chat address opens a one-to-one chat.
							// Any other case opens the group chat settings form at this form's X,
							// 10 pixels below its Y.
							if(e.ConferenceSettingsParticipant.Length ==1 && !String.IsNullOrEmpty(e.ConferenceSettingsParticipant[0].Participant.Chat))
                            {
                                if (TraceActive) TW("Detected 1-2-1 chat. Create single chat");
                                _viewManager.CreateChat(new string[] { e.ConferenceSettingsParticipant[0].Participant.Chat });
                            }
                            else
                                _viewManager.FormGroupChatSettings(e.ConferenceSettingsParticipant, this.Location.X, this.Location.Y + 10);
						}
                        else
                            if (TraceActive) TW("Failed to create a chat group using Native chat because chat list is null");
                    }
                    else
                    {
                        if (TraceActive) TW("Failed to create a chat group using Native chat because im address is null");
                    }
                }

                if (e.Action == SearchAction.AppsharingGroup)
                {
                    if (TraceActive) TW("Execute APPSHARING GROUP");
                    // If no participant has a selected number, the array is empty and
                    // StartWebCollab shows FAILED_START_APPSHARING.
                    StartWebCollab(GetPhonesArray(e.ConferenceSettingsParticipant));
                }
                
                //Action executed, clean up and hide.
                this.contactSearchControl.SearchCleanResult();
                
                // Hide must run on the UI thread, and this method normally runs on the worker.
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        this.Hide();
                    }));
                }
                else
                {
                    this.Hide();
                }

                if (TraceActive) TW("threadProcessEventStart ends normally");
            }
            catch (ThreadAbortException)
            {
                if (TraceActive) TW("threadProcessEventStart aborted");
            }
        }

        #endregion

        #region Handling of Search or dial

        /// <summary>
        /// Has no effect when no popup window exists. Popupwindow_WindowHide is subscribed to the
        /// popup's WindowHide event.
        /// </summary>
        internal void CloseDialog()
        {
            if (m_popupWindow != null)
            {
                m_popupWindow.Hide();
            }
        }

        /// <summary>
        /// Returns silently when the ProfessionalService or its AppShareService is missing or not
        /// Available. Only an empty number list produces the on-screen message. A session name that
        /// is null or empty is only traced.
        /// </summary>
        private void StartWebCollab(string[] phoneNumbers)
        {
            // AppShare
            Siemens.OptiClient.ProfessionalService.ProfessionalService professionalService = GetOSCServiceWhiteboard();

            if (professionalService != null)
            {
                Siemens.Symphonia.Services.AppShareService.IAppShareService appshareService = professionalService.AppShareService;

                if (appshareService != null && appshareService.Available)
                {
                    if (phoneNumbers.Length > 0)
                    {
                        string sSession = appshareService.NewSession(phoneNumbers, null);
                        if (!string.IsNullOrEmpty(sSession))
                        {
                            if (TraceActive) TW("Started web collaboration, app name: " + sSession);
                        }
                        else
                        {
                            if (TraceActive) TW("Failed to start web collaboration, app name is null");
                        }
                    }
                    else
                    {
                        if (TraceActive) TW("Failed to start web collaboration because no phone number available.");
                        ShowMessageText(FAILED_START_APPSHARING);
                    }
                }
            }
        }

        /// <summary>
        /// A null array gives an empty array. Participants whose SelectedPhoneNumber is null or
        /// empty are skipped. Example: three participants, one of them without a number, give a
        /// two-element array.
        /// </summary>
        private string[] GetPhonesArray(Siemens.OptiClient.PhoneControls.ConferenceSettingsParticipant[] conferenceSettingsParticipantArray)
        {
            if (conferenceSettingsParticipantArray == null)
                return new string[0];
            List<string> l_string = new List<string>(conferenceSettingsParticipantArray.Length);
            foreach (ConferenceSettingsParticipant participant in conferenceSettingsParticipantArray)
            {
                if (!String.IsNullOrEmpty(participant.SelectedPhoneNumber))
                {
                    l_string.Add(participant.SelectedPhoneNumber);
                }
            }
            return l_string.ToArray();
        }

        /// <summary>
        /// This property should be used by all methods that uses Circuit Service API.
        /// </summary>
        internal Siemens.Symphonia.Services.CircuitService.ICircuitService CircuitService
        {
            // Returns the cached value, which may be null when no circuit service is registered.
            get
            {
                if (_bExecutedGetCircuitService == false)
                {
                    _circuitService = PluginManager.GetService(typeof(Siemens.Symphonia.Services.CircuitService.ICircuitService)) as Siemens.Symphonia.Services.CircuitService.ICircuitService;
                }
                return _circuitService;
            }
        }

        #endregion

        /// <summary>
        /// Any close other than a Windows shutdown or an application shutdown is cancelled and
        /// turned into a hide. This keeps the singleton's controls alive for the next ShowPopup.
        /// </summary>
        private void SearchOrDialOutlook_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.WindowsShutDown && !Siemens.OptiClient.Runtime.Application.ShutingDown)
            {
                this.Hide();
                e.Cancel = true;
            }
        }

        #region Plugin Manager Delegates

        /// <summary>
        /// Convenience method to get the OSCServiceWhiteboard from the
        /// plugin manager.
        /// </summary>
        /// <returns>The OSCServiceWhiteboard service or null if the service
        /// is not available.</returns>
        public static Siemens.OptiClient.ProfessionalService.ProfessionalService GetOSCServiceWhiteboard()
        {
            Siemens.OptiClient.ProfessionalService.ProfessionalService sharingService = null;
            // Iterate the list of plug-ins to find the whiteboard service
            Siemens.OptiClient.Plugins.Services.Service plugIn = queryPridaLorService(typeof(Siemens.OptiClient.ProfessionalService.ProfessionalService));
            sharingService = plugIn as Siemens.OptiClient.ProfessionalService.ProfessionalService;
            return sharingService;
        }


        /// <summary>
        /// This method returns the plug-in service depending on the service passed in
        /// as argument
        /// </summary>
        /// <param name="serviceType">Service plug-in class to query</param>
        /// <returns>Service plug-in object</returns>
        /// <remarks>It is the callers responsibility to cast the returned service plug-in
        /// object to the service required</remarks>
        public static Siemens.OptiClient.Plugins.Services.Service queryPridaLorService(Type serviceType)
        {
            Siemens.OptiClient.Plugins.Services.Service serviceObject = null;
            // Get the service from the plug-in manager
            serviceObject = PluginManager.GetService(serviceType);
            return serviceObject;
        }
        #endregion
     
        #region PopupWindow
        /// <summary>
        /// Non-null while a popup exists. Popupwindow_WindowHide sets it back to null, and
        /// ShowPopup refuses to open a second popup while it is set.
        /// </summary>
        ShowPopupWindow m_popupWindow = null;

        /// <summary>
        /// Returns early while a popup already exists, or when owner or formParent is null.
        /// Otherwise it creates a popup that hides when its parent closes or it is deactivated,
        /// sets the form to the control's initial height, computes the position, and shows it.
        /// </summary>
        public void ShowPopup(Control owner, Form formParent, PopupFormStartPositon popupFormStartPosition, bool isBottom)
        {
           if(m_popupWindow != null)
            {
                // We must check this again, since the receiver of a connection finished event is not beeing 
                // synchronizing with windows message though BIAL but synchronizes with another InvokeRequired/Invoke
                // statement in MessageIndicator.loadPriority since the BIAL property "Custom" (SearchOrDial Value)
                // is not available at this time. Delegating this event occours first after procoessing got of that
                // Invoke statment. Once again at first glance this not a harming issue but it often casues freezes 
                // since to control visibility handling e|g PopupWindow are not in same order as there are not in same
                // thread.
                return;
            }
            if (owner == null)
            {
                // we don't have a owner, this should never happen
                return;
            }
            if (formParent == null)
            {
                // we don't have a owner, this should never happen
                return;
            }
            if (m_popupWindow == null)
            {
                m_popupWindow = new ShowPopupWindow(formParent);
                m_popupWindow.HideOption = ShowPopupWindow.HideOptions.HideOnParentClose | ShowPopupWindow.HideOptions.HideOnWindowDeactivate;
                m_popupWindow.WindowHide += new ShowPopupWindow.WindowHideHandler(Popupwindow_WindowHide);
            }
            if (m_popupWindow != null)
            {
                if (m_popupWindow.IsShown == false)
                {
                    if (Siemens.Diagnostics.Trace.Active)
                    {
                        TW("Parent Location: " + formParent.Location.ToString());
                    }

                    this.Height = contactSearchControl.getInitialHeight();

                    Point point = GetPopupWindowScreenLocation(owner, popupFormStartPosition);
                    // With isBottom, the control gets the form's bottom edge in screen
                    // coordinates. Example: point.Y 500 with a height of 444 gives fixBottomPos
                    // 944. Otherwise 0 is passed.
                    if(isBottom)
                    {
                         contactSearchControl.fixBottomPos = point.Y + this.Height;
                    }
                    else
                        contactSearchControl.fixBottomPos = 0;
                    
                    m_popupWindow.Show(owner, this.PointToScreen(formParent.Location), this, point);
                }
            }
        }

        public void SetSearch(string search)
        {
            contactSearchControl.SetSearch(search);
        }
        
        /// <summary>
        /// Middel centres the form on the owner's centre and returns at once, without the
        /// working-area checks. Down places it directly below the owner. Top places it at the
        /// owner's top minus the form height minus the owner height. Any other value leaves it at
        /// the owner's top-left.
        /// </summary>
        private Point GetPopupWindowScreenLocation(Control owner, PopupFormStartPositon popupFormStartPosition)
        {
            /*
                +-------+
                |  X,Y  |  <- owner.Location
                +-------+
                +--------------+
                |              |  <- this.Location
                +--------------+
            */

            Point location = owner.PointToScreen(new Point(0, 0));

            switch (popupFormStartPosition)
            {
                case PopupFormStartPositon.Middel:
                    return owner.PointToScreen(new Point(owner.Width / 2 - this.Width /2, owner.Height/2 - this.Height/2));


                case PopupFormStartPositon.Down:
                    {
                        location.Offset(0, owner.Height);
                        break;
                    }
                case PopupFormStartPositon.Top:
                    {
                        location.Offset(0, -this.Height);
                        location.Offset(0, -owner.Height);
                        break;
                    }
            }

            // Example: the owner is at screen Y 900 and is 30 high, the form is 444 high, the
            // position is Down, and the working area ends at 1040. Y becomes 930, and 930 + 444 >
            // 1040, so Y moves to 930 - 30 - 444 = 456.
            Screen screen = Screen.FromControl(owner);
            if (location.Y + this.Height > screen.WorkingArea.Bottom)
            {
                // SHOW POINT ABOVE CONTROL INSTEAD
                location.Offset(0, -owner.Height);
                // Also, deduct the height of us
                location.Offset(0, -this.Height);
            }
            // Example: X 1700, width 298, working-area right edge 1920. The form would end at
            // 1998, so it is shifted by 1920 - 1700 - 298 = -78 to X 1622. The following check
            // then keeps X from going past the left edge.
            if (location.X + this.Width > screen.WorkingArea.Right)
            {
                int x;
                x = screen.WorkingArea.Right - location.X - this.Width;
                location.Offset(x, 0);
            }
            if (location.X < screen.WorkingArea.Left)
            {
                location.X = screen.WorkingArea.Left;
            }
            return location;
        }

        /// <summary>
        /// Unsubscribing and clearing the field lets the next ShowPopup build a fresh popup. The
        /// Close call then goes through SearchOrDialOutlook_FormClosing, which turns it into a hide
        /// unless the system is shutting down.
        /// </summary>
        private void Popupwindow_WindowHide(System.Windows.Forms.Form window)
        {
            if(m_popupWindow != null)
            {
                m_popupWindow.WindowHide -= new ShowPopupWindow.WindowHideHandler(Popupwindow_WindowHide);
                m_popupWindow = null; // Memory and handles are released when closing.
            }

            if (Siemens.Diagnostics.Trace.Active)
            {
                TW("Popupwindow_WindowHide");
            }

            // We also need to close the form
            this.Close();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// messageText is added before contactSearchControl, which puts it above the docked control
        /// in the z-order. It can therefore overlay the results while it is visible. The form is
        /// borderless, topmost, left out of the taskbar, and limited to 298x50 through 400x2000.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchOrDialOutlook));
            this.contactSearchControl = new Siemens.OptiClient.PhoneControls.ContactSearchControl();
            this.messageText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // contactSearchControl
            // 
            this.contactSearchControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.contactSearchControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contactSearchControl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contactSearchControl.Location = new System.Drawing.Point(1, 1);
            this.contactSearchControl.Margin = new System.Windows.Forms.Padding(0);
            this.contactSearchControl.Name = "contactSearchControl";
            this.contactSearchControl.Size = new System.Drawing.Size(296, 443);
            this.contactSearchControl.TabIndex = 0;
            // 
            // messageText
            // 
            this.messageText.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.messageText.BackColor = System.Drawing.Color.WhiteSmoke;
            this.messageText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.messageText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.messageText.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.messageText.Location = new System.Drawing.Point(12, 76);
            this.messageText.Name = "messageText";
            this.messageText.Size = new System.Drawing.Size(258, 29);
            this.messageText.TabIndex = 1;
            this.messageText.Text = "Message Text";
            this.messageText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.messageText.Visible = false;
            // 
            // SearchOrDialOutlook
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(298, 445);
            this.Controls.Add(this.messageText);
            this.Controls.Add(this.contactSearchControl);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(400, 2000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(298, 50);
            this.Name = "SearchOrDialOutlook";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Contact List";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchOrDialOutlook_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
