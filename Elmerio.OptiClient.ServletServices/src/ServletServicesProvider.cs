/*
 * Builds and runs a plugin provider. It turns the configured server settings into one set of logon
 * parameters, creates the server connector and every service that depends on it, and reports its
 * health through a single status info item. The constructor reconciles the connection and
 * credentials objects inside m_param, checks that a server and port exist, and then creates the
 * services in dependency order. Later, a start delegate thread calls StartServiceTask, which
 * starts the connector and wires up its Connected and Disconnected events. Power-mode and
 * network-availability handlers share the m_bIsSuspended flag, and both drop the provider into the
 * disconnected state. A separate path posts JSON to a login endpoint to test credentials or change
 * the password.
 */
using System;
using Siemens.Runtime;
using Siemens.OptiClient.Base;
using Siemens.Collections.Generic;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Base.Contacts;
using Siemens.Runtime.Threading;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.SharedServices;
using Siemens.OptiClient.SharedServices.Options;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Common.UserInfo;
using Siemens.OptiClient.Common.ComponentInfo;
using Elmerio.OptiClient.ServletServices.CallControl;
using Elmerio.OptiClient.ServletServices.AppShareService;
using Elmerio.OptiClient.ServletServices.EventBrokerService;
using Elmerio.OptiClient.ServletServices.RulesService;
using Elmerio.OptiClient.ServletServices.ContactService;
using Elmerio.OptiClient.ServletServices.UserService;
using Elmerio.OptiClient.ServletServices.ProfessionalService;
using Elmerio.OptiClient.ServletServices.PresenceService;
using Elmerio.OptiClient.ServletServices.CredentialsService;
using Elmerio.OptiClient.ServletServices.TellMeWhenService;
using Elmerio.OptiClient.ServletServices.ServletConnector;
using System.Threading;
using System.Net;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Elmerio.Platform.Licensing;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Runtime;
using Siemens.Symphonia.Services.AppShareService;
using Elmerio.OptiClient.ServletServices.Provider;
using Siemens.Symphonia.Services.CallControl;
using Elmerio.OptiClient.ServletServices.InstantMessageService;
using Siemens.Symphonia.Services;
using Elmerio.OptiClient.ServletServices.MailBoxService;
using Elmerio.OptiClient.ServletServices.JournalService;
using Elmerio.OptiClient.ServletServices.AudioConnectionService;
using PowerMode = Microsoft.Win32.PowerModes;
using PowerModeChangedEventArgs = Microsoft.Win32.PowerModeChangedEventArgs;
using UserDeviceService = Elmerio.OptiClient.ServletServices.UserService.UserDeviceService;
using ContactDirectoryService = Elmerio.OptiClient.ServletServices.ContactService.ContactDirectoryService;
using Uri = System.Uri;

namespace Elmerio.OptiClient.ServletServices
{
    /// <summary>
    /// Configuration parameters for the service servlet plugin provider.
    /// </summary>
    [Parameter(typeof(SharedServicesParameters))]
    [ServletServicesProviderDescriptionAttribute()]
	public class ServletServicesProvider : Siemens.OptiClient.Plugins.Providers.Provider
	{
		#region attributes


		#region -- Public constants

		/// <summary>
		/// The lowercase constants below hold each of these words in lowercase (Business and
		/// business, BusinessFax and businessfax), so either spelling of the same attribute key can
		/// be matched.
		/// </summary>
		internal const string _sPhoneBusiness = "Business";		// = OptiClient.ContactPhoneAttribute.PhoneBusiness;
		internal const string _sPhoneBusiness2 = "Business2";		// = OptiClient.ContactPhoneAttribute.PhoneBusiness2;
		internal const string _sPhoneHome = "Home";			// = OptiClient.ContactPhoneAttribute.PhoneHome;
		internal const string _sPhoneMobile = "Mobile";		// = OptiClient.ContactPhoneAttribute.PhoneMobile;
		internal const string _sPhoneVideo = "Video";			// = OptiClient.ContactPhoneAttribute.PhoneVideo;
		internal const string _sEmail1 = "Email";				// = OptiClient.ContactPhoneAttribute.Email1;
		internal const string _sEmail2 = "Email2";				// = OptiClient.ContactPhoneAttribute.Email2;
		internal const string _sSip = "Sip";		// = OptiClient.ContactPhoneAttribute.Fax2;
		internal const string _sFax = "BusinessFax";			// = OptiClient.ContactPhoneAttribute.Fax1

		// lowercase Flags
		internal const string _sPhoneBusinessLower = "business";		// = OptiClient.ContactPhoneAttribute.PhoneBusiness;
		internal const string _sPhoneBusiness2Lower = "business2";		// = OptiClient.ContactPhoneAttribute.PhoneBusiness2;
		internal const string _sPhoneHomeLower = "home";				// = OptiClient.ContactPhoneAttribute.PhoneHome;
		internal const string _sPhoneMobileLower = "mobile";			// = OptiClient.ContactPhoneAttribute.PhoneMobile;
		internal const string _sPhoneVideoLower = "video";				// = OptiClient.ContactPhoneAttribute.PhoneVideo;
		internal const string _sEmail1Lower = "email";					// = OptiClient.ContactPhoneAttribute.Email1;
		internal const string _sEmail2Lower = "email2";					// = OptiClient.ContactPhoneAttribute.Email2;
		internal const string _sSipLower = "sip";				// = OptiClient.ContactPhoneAttribute.Fax2;
		internal const string _sFaxLower = "businessfax";				// = OptiClient.ContactPhoneAttribute.Fax1

		// live OS UserService Flags
		internal const string _SVC_GLOBALCONTACTLIST = "svc-globalcontactlist";
		internal const string _SVC_CONTACTLIST = "svc-contactlist";
		internal const string _IMADDRESS = "ImAddress";
		internal const string _NOTICE = "Notice";
		internal const string _APP_SPECIFIC_PRESENCE_INFO = "AppSpecificPresenceInfo";

		// from MailBoxLiveService
		internal const string _PICTURE = "picture";
		internal const string _PRIDALOR = "pridalor";
		internal const string _USER_PRESENCE = "PridaLor-UserPresence";
		internal const string _MEDIA_PRESENCE = "PridaLor-MediaPresence";
		internal const string _IM_PRESENCE = "PridaLor-ImPresence";
		internal const string _SYM_USERID = "SymUserId";

		// format Prefixes
		internal const string _TEL_FORMAT = "tel";
		internal const string _EMAIL_FORMAT = "mailto";
		internal const string _FAX_FORMAT = "fax";
		internal const string _PRESENCE_FORMAT = "presence";
		internal const string _IM_PRESENCE_FORMAT = "impresence";
		internal const string _XMP_FORMAT = "xmp";
		internal const string _OCS_FORMAT = "ocs";
		internal const string _MEDIA_PRESENCE_FORMAT = "mediapresence";

		#endregion


		/// <summary>
		/// Shared parameter object handed in by the host. The constructor rewrites its Connection
		/// and Credentials parts in place, and EnableSSL, UpdateUCCredentials and the
		/// password-change handler change it later, so SaveConfig persists whatever those calls
		/// left.
		/// </summary>
		private SharedServicesParameters m_param;

		/// <summary>
		/// parameters overtook from Siemens.Symphonia.Services.Fusion.ParamCredFus
		/// </summary>
		private Siemens.Symphonia.Services.LogonParameters m_LogonParameters;
		private Elmerio.OptiClient.ServletServices.CredentialsService.CredentialsService m_serviceCredentials;
		private UserStatusService m_serviceUserStatus;
		private Elmerio.OptiClient.ServletServices.ProfessionalService.ProfessionalService m_serviceProfessional;
		private UserPresenceService m_serviceUserPresence;
		private Elmerio.OptiClient.ServletServices.RulesService.RulesService m_serviceRules;
		private UserDeviceService m_serviceUserDevice;
		private Elmerio.OptiClient.ServletServices.TellMeWhenService.TellMeWhenService m_serviceTellMeWhen;
		private ServletConnectorService _serviceServletConnector;

		/// <summary>
		/// Instance tracer used by Start and StartServiceTask. The TW helpers at the bottom write
		/// through the static trace under the category SRVLT instead, so this provider's entries
		/// appear under two tags.
		/// </summary>
		private Provider.Trace Trace = new Provider.Trace("SVLPR");
		/// <summary>
		/// Stays null when the constructor returns early after CheckParameters fails, which is why
		/// Start checks it before starting it.
		/// </summary>
		private StartDelegateThread m_StartDelegateThread = null;

		/// <summary>
		/// The provider's single status item. The constructor, CheckParameters, the connector
		/// events, the network handler and SetDisconnected all report through it, and
		/// SetDisconnected adds it back after clearing the list.
		/// </summary>
		private InfoItem m_infoitemMain = new InfoItem("ServletServicesProvider", ComponentStates.ok, "", "");

		private Dictionary<string, Contact> m_dictionarySymContacts = new Dictionary<string, Contact>();
		private object m_locker = new object();
		private Contact m_contactFound = null;

		private EventWaitHandle m_eventwaithandleThreadMain = null;
		private volatile bool m_bKeepConnected = true;

		/// <summary>
		/// Background thread that runs InitializeAfterPowerMode after a resume; it is recreated
		/// only when no earlier one is still alive.
		/// </summary>
		private Thread m_threadInitializeAfterPowerMode = null;
		/// <summary>
		/// Set on suspend and cleared at the end of InitializeAfterPowerMode. It is volatile
		/// because the power handler, the reinit thread and the network handler touch it from
		/// different threads; while it is true, network-availability events are ignored.
		/// </summary>
		private volatile bool m_bIsSuspended = false;

		private ContactDirectoryService m_serviceContactDirectory = null;

		private CallControlService m_serviceCallControl = null;

		private Elmerio.OptiClient.ServletServices.AppShareService.AppShareService m_serviceAppShare = null;

		private Elmerio.OptiClient.ServletServices.InstantMessageService.InstantMessageService m_serviceInstantMessage = null;

		private Elmerio.OptiClient.ServletServices.MailBoxService.MailBoxService m_serviceMailbox = null;
		private Elmerio.OptiClient.ServletServices.JournalService.JournalService m_serviceJournal = null;
		private Elmerio.OptiClient.ServletServices.EventBrokerService.EventBrokerService _serviceEventBroker = null;
		private Elmerio.OptiClient.ServletServices.AudioConnectionService.AudioConnectionService m_serviceAudioConnection = null;
		/// <summary>
		/// Guids of the voice connections currently counted for the busy-when-in-call feature. The
		/// list is also its own lock object, and its count going from 0 to 1 or from 1 to 0
		/// triggers the status switch.
		/// </summary>
		private readonly System.Collections.Generic.List<Guid> m_callConnectionList = new System.Collections.Generic.List<Guid>();


		/// <summary>
		/// Looked up once during static initialization, so a language change after the class is
		/// loaded does not reach these texts.
		/// </summary>
		private static readonly string l_sErrorServiceCreationError = Lng.GetString("Servletservices", "errorServiceCreation.Text", "Die Diensterzeugung war fehlerhaft.");
		private static readonly string l_sErrorAdminSolution = Lng.GetString("Servletservices", "errorAdminSolution.Solution", "Benachrichtigen Sie die Systemadministration.");

		private static readonly String l_sErrorParamServer = Lng.GetString("Servletservices", "errorParamServer.Text", "Server");
		private static readonly String l_sErrorParamPort = Lng.GetString("Servletservices", "errorParamPort.Text", "Port");
		internal static readonly String l_sErrorParamUserId = Lng.GetString("Servletservices", "errorParamUserId.Text", "Kennung");
		internal static readonly String l_sErrorParamPassword = Lng.GetString("Servletservices", "errorParamPassword.Text", "Kennwort");
		internal static readonly string l_sErrorParamText = Lng.GetString("Servletservices", "errorParam.Text", "Folgende Eingaben wurden in der Konfiguration nicht durchgeführt:");
		internal static readonly string l_sErrorParamSolution = Lng.GetString("Servletservices", "errorParam.Solution", "Berichtigen Sie die Eingaben und starten das Programm neu.");

		private static readonly string l_sErrorLostServer = Lng.GetString("Servletservices", "errorLostServer.Text", "Die Verbindung zum Server ist unterbrochen.");
		private static readonly string l_sErrorLostServerSolution = Lng.GetString("Servletservices", "errorLostServer.Solution", "Überprüfen Sie die Netzwerkkonfiguration bzw. die Erreichbarkeit des Servers.");

		private static readonly string l_sTestLogonError = Lng.GetString("Servletservices", "TestLogon.Error", "Logon to the server failed.");

        private static readonly string l_sTestLogonSolution = Lng.GetString("Servletservices", "TestLogon.Solution", "Please check if the Logon service or the dependencies are available. - New attempt is started.");

		private static readonly string l_sServerConnectionError = Lng.GetString("Servletservices", "ServerConnectionError.Text", "The PridaLor server is not accessible.");
		private static readonly string l_sServerConnectionSolution = Lng.GetString("Servletservices", "ServerConnectionSolutionError.Text", "Please check your network / VPN configuration and check if the server and services are running - new attempt started.");

		#endregion


		#region construction, initialisation


		/// <summary>
		/// The constructor
		/// </summary>
		public ServletServicesProvider(SharedServicesParameters param) : base(param)
		{
			// Everything up to the last service creation sits in one try. An exception marks the
			// main item as a creation error, but construction then continues and still creates the
			// start delegate thread below.
			try
			{
				// Log Begin
				if (TraceActive)
					TWE("ServletServicesProvider.Constructor", null);
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("ServletServicesProvider constructor");

				m_param = param;

				// overtake UC server name and port out of given URL from -u command line argument or out of provisioning file
				if (!string.IsNullOrEmpty(Siemens.OptiClient.Runtime.StartupParameter.UcUrl))
				{
					// An explicit UC URL wins over every other source: its scheme, host and port
					// overwrite both the connection and the credentials objects.
					try
					{
						string sSchemeAndAuthority = string.Empty;
						string sUri = Siemens.OptiClient.Runtime.StartupParameter.UcUrl;

						//
						// check scheme
						//
						int nIndex = sUri.IndexOf("://");
						// Only a scheme before :// is read. Without ://, the whole value is
						// treated as host, port and path, UseHttps keeps its configured value, and
						// RulesView later gets the bare host with no scheme.
						if (nIndex > 0)
						{
							string sScheme = sUri.Substring(0, nIndex).ToLowerInvariant();
							bool bIsHttps = (sScheme == "https");
							m_param.Connection.UseHttps = bIsHttps;
							m_param.Credentials.UseHttps = bIsHttps;
							

							nIndex = nIndex + 3;
							sSchemeAndAuthority = sUri.Substring(0, nIndex);
							
							sUri = sUri.Substring(nIndex);
						}

						//
						// check port
						//
						int nPartIndex = sUri.IndexOf('/');
						// Drops any path, so host:8443/p becomes host:8443. A slash at position 0
						// is not treated as the start of a path.
						if (nPartIndex > 0)
						{
							sUri = sUri.Substring(0, nPartIndex);
						}

						string sPort;
						nPartIndex = sUri.IndexOf(':');
						// For host:8443 the port text is 8443 and sUri becomes host. With no
						// colon, the port falls back to 443 for HTTPS and 80 otherwise, using
						// UseHttps as just set or as configured.
						if (nPartIndex > 0)
						{
							sPort = sUri.Substring(nPartIndex + 1);
							sUri = sUri.Substring(0, nPartIndex);
						}
						else
						{
							sPort = (m_param.Connection.UseHttps) ? "443" : "80";
						}

						sSchemeAndAuthority = sSchemeAndAuthority + sUri;
						m_param.Credentials.RulesView = sSchemeAndAuthority;
						m_param.Credentials.RulesPort = sPort;

						m_param.Connection.Server = sUri;
						// int.Parse throws on a non-numeric port. The catch below only logs it, so
						// Server and both credentials fields are already overwritten while Port
						// keeps its old value.
						m_param.Connection.Port = int.Parse(sPort);
					}
					catch (Exception ex)
					{
						if (TraceActive)
							TW("Error parsing the UC URL:");
						Siemens.Diagnostics.Failure.DoException(ex);
					}
				}
				else
				{
					// Check the following cases. Connection and credentials have to be updated

					// case 1: m_param.Credentials.rulesview is set (OptiClient/VBClient & OPTIUSER.INI)
					// case 2: m_param.Connection.Server is set (Fusion/ServletServices.dll.config & OPTIUSER.INI)
					// case 3: m_param.Credentials.RulesView & m_param.Credentials.RulesPort not complete
					// case 4: no UC defined => we'll not give up here

					// case 1: m_param.Credentials.rulesview is set (OptiClient/VBClient & OPTIUSER.INI)
					Match match = Regex.Match(m_param.Credentials.RulesView.ToLowerInvariant(), @"(http(?:s|))://(.+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
					// Group 1 is http or https and group 2 is the rest after ://. The input is
					// lowercased first, so the comparisons with lowercase https below hold for any
					// casing. A RulesView without a scheme fails the match and goes to the else
					// branch.
					if (match.Success)
					{
						// case 1.a: check, if m_param.Connection.Server is still present AND not equal to m_param.Credentials.rulesview

						if (m_param.Credentials.UseDefaultServer && !string.IsNullOrEmpty(m_param.Connection.Server.Trim()) && !m_param.Connection.Server.Trim().Equals(match.Groups[2].ToString().Trim(' ', '/')))
						{
							// Reached when UseDefaultServer is set and Connection.Server names a
							// different host than RulesView, compared after trimming spaces and
							// slashes. Here the connection server is kept and RulesView is rebuilt
							// from it.
							if (TraceActive)
								TW("UseDefaultServer is true, connection object has information -> updating credentials object");

							// 1.a.1 update credentials object

							//Port
							try
							{
								// On success the credentials port wins. On a parse failure the
								// connection port is kept, except that 4709 and 4708 are replaced
								// by 8443 for HTTPS or 7789 otherwise, and RulesPort is written
								// back from it so both objects agree.
								m_param.Connection.Port = int.Parse(m_param.Credentials.RulesPort);
							}
							catch
							{
								// legacy connection which got an actually wrong port from VBClient (OPTIFILE.INI)
								if (m_param.Connection.Port.Equals(4709) || m_param.Connection.Port.Equals(4708))
								{
									m_param.Connection.Port = (m_param.Connection.UseHttps) ? 8443 : 7789;
								}

								m_param.Credentials.RulesPort = m_param.Connection.Port.ToString();
							}

							if (!string.IsNullOrEmpty(m_param.Credentials.RulesView.Trim()))
							{
								// Attention !!! tried to fix an inconsistency
								// m_param.Connection.UseHttps and m_param.Connection.Server are getting from m_param.Credentials.RulesPort and m_param.Credentials.RulesView
								// for real, somebody made it the wrong way around and overwrites the credentials information from connection params

								// HTTPS
								// correct it, update connection parameters from credentials parameters
								if (match.Groups[1].ToString().Equals("https"))
								{
									m_param.Credentials.UseHttps = m_param.Connection.UseHttps = true;
								}
								else
								{
									m_param.Credentials.UseHttps = m_param.Connection.UseHttps = false;
								}
							}
							else
							{
								// RulesView not set
								m_param.Credentials.UseHttps = m_param.Connection.UseHttps;
							}

							// IP
							m_param.Credentials.RulesView = ((m_param.Connection.UseHttps) ? "https" : "http") + "://" + m_param.Connection.Server;
						}
						else
						{
							// case 1.b: ignore m_param.Connection.Server. It has maybe the value of "pridalorvoice.fqdn"

							// 1.b.1 update information in connection object

							if (TraceActive)
								TW("have credentials URL and Port -> updating connection object");

							//https
							if (match.Groups[1].ToString().Equals("https"))
							{
								m_param.Connection.UseHttps = m_param.Credentials.UseHttps = true;
							}
							else
							{
								m_param.Connection.UseHttps = m_param.Credentials.UseHttps = false;
							}

							// ip
							m_param.Connection.Server = match.Groups[2].ToString().Trim(' ', '/');

							//Port
							try
							{
								// A missing or non-numeric RulesPort falls back to 8443 for HTTPS
								// and 7789 otherwise. Unlike the branch above, RulesPort itself is
								// not rewritten.
								m_param.Connection.Port = int.Parse(m_param.Credentials.RulesPort);
							}
							catch
							{
								m_param.Connection.Port = (m_param.Credentials.UseHttps) ? 8443 : 7789;
							}
						}
					}
					else
					{
						// case 2: m_param.Credentials.RulesView & m_param.Credentials.RulesPort not complete

						if (!string.IsNullOrEmpty(m_param.Credentials.RulesView.Trim()) && !string.IsNullOrEmpty(m_param.Credentials.RulesPort) && (!m_param.Credentials.RulesView.Contains(":/")))
						{
							if (TraceActive)
								TW("have partial credentials URL and Port -> updating connection object");

							if (m_param.Credentials.RulesPort.Trim().Equals("8443") || m_param.Credentials.RulesPort.Trim().Equals("443"))
							{
								m_param.Credentials.UseHttps = m_param.Connection.UseHttps = true;
							}
							else
							{
								m_param.Credentials.UseHttps = m_param.Connection.UseHttps = false;
							}

							m_param.Connection.Server = m_param.Credentials.RulesView;
							m_param.Credentials.RulesView = ((m_param.Connection.UseHttps) ? "https" : "http") + "://" + m_param.Credentials.RulesView;

							try
							{
								m_param.Connection.Port = int.Parse(m_param.Credentials.RulesPort);
							}
							catch
							{
								// RulesPort was non-empty but can still fail int.Parse. In that
								// case the port follows the scheme chosen above, which is plain
								// HTTP here, giving 7789.
								m_param.Connection.Port = (m_param.Credentials.UseHttps) ? 8443 : 7789;
							}

						}
						else
						{

							// case 3: no UC defined => we'll not give up here

							// check if m_param.Connection.Server is defined => just update credentials object
							if (!string.IsNullOrEmpty(m_param.Connection.Server.Trim()))
							{

								// Only Connection.Server is usable. It is kept, and the
								// credentials side is rebuilt from it the same way as in the
								// UseDefaultServer branch above.
								if (TraceActive)
									TW("have connection object -> updating credentials object");

								// Port
								try
								{
									m_param.Connection.Port = int.Parse(m_param.Credentials.RulesPort);
								}
								catch
								{
									// legacy connection which got an actually wrong port from VBClient (OPTIFILE.INI)
									if (m_param.Connection.Port.Equals(4709) || m_param.Connection.Port.Equals(4708))
									{
										m_param.Connection.Port = (m_param.Connection.UseHttps) ? 8443 : 7789;
									}

									m_param.Credentials.RulesPort = m_param.Connection.Port.ToString();
								}

								if (!string.IsNullOrEmpty(m_param.Credentials.RulesView.Trim()))
								{
									// HTTPS
									if (m_param.Credentials.RulesView.Trim().Equals("https://"))
									{
										m_param.Credentials.UseHttps = m_param.Connection.UseHttps = true;
									}
									else if (m_param.Credentials.RulesView.Trim().Equals("http://"))
									{
										m_param.Credentials.UseHttps = m_param.Connection.UseHttps = false;
									}
									else
									{
										// no change
										m_param.Credentials.UseHttps = m_param.Connection.UseHttps;
									}
								}
								else
								{
									m_param.Credentials.UseHttps = m_param.Connection.UseHttps;
								}

								m_param.Credentials.RulesView = ((m_param.Connection.UseHttps) ? "https" : "http") + "://" + m_param.Connection.Server;
							}
							else
							{
								// this should not happen, because on later stages connection parameters we should be set so
								// code this here only for completeness

								if (TraceActive)
									TW("don't have complete information on both connection and credentials -> connection to UC will probably fail");
							}
						}
					}
				}

				// Add Info
				this.InfoItems.Add(m_infoitemMain);
				// set Event for listing to PowerModeChange
				PowerEvents.PowerModeChanged += PowerEvents_PowerModeChanged;

				// Network event set up
				Microsoft.VisualBasic.Devices.Network network = new Microsoft.VisualBasic.Devices.Network();
				// Both handlers are attached before the parameter check, so they stay registered
				// even when construction stops at CheckParameters.
				network.NetworkAvailabilityChanged += Network_NetworkAvailabilityChanged;

				// A missing server or port leaves the main item in error and returns before any
				// service exists. This also skips creating the start delegate thread, so every
				// service field stays null and GetServices yields nothing.
				if (CheckParameters() == false)
				{
					// Log End
					if (TraceActive)
						TWL("ServletServicesProvider.Constructor", "Parameters wrong");
					return;
				}

				/// overtake SharedService parameters to authentication service parameters
				m_param.Connection.SymUserId = m_param.Connection.Userid;
				// Logon parameters are copied field by field from the normalized connection
				// object. Later changes to m_param reach the logon side only through
				// UpdateUCCredentials or the password-change handler.
				m_LogonParameters = new Siemens.Symphonia.Services.LogonParameters();
				m_LogonParameters.UserId = m_param.Connection.Userid;
				m_LogonParameters.SymUserId = m_param.Connection.SymUserId;
				m_LogonParameters.Password = m_param.Connection.Password;
				m_LogonParameters.UseStandardProxy = m_param.Connection.UseStandardProxy;
				m_LogonParameters.SingleSignOn = m_param.Connection.SingleSignOn;
				m_LogonParameters.UserId = m_param.Connection.Userid;
				m_LogonParameters.UseWinAuth = m_param.Connection.WinAuth;
				m_LogonParameters.Server = m_param.Connection.Server;
				m_LogonParameters.Port = m_param.Connection.Port;
				m_LogonParameters.UseHttps = m_param.Connection.UseHttps;
				m_LogonParameters.AllowedToSaveCredentials = m_param.Connection.AllowedToSaveCredentials;
				m_LogonParameters.AllowedToShowCredentialsDialog = m_param.Connection.AllowedToShowCredentialsDialog;

                // The license provider receives the logon parameters before the connector exists;
                // its connector is assigned right after the connector is built.
                InitLicenseServiceProvider(m_LogonParameters);

				// Create Proxy for Connector
				_serviceServletConnector = new ServletConnectorService(this, m_LogonParameters);
                LicenseServiceProvider.ServletConnectorService = _serviceServletConnector;

				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("ServletConnectorService created");

                // The event broker is created before the services that take it as an argument:
                // user presence, user device and tell-me-when.
                _serviceEventBroker = new Elmerio.OptiClient.ServletServices.EventBrokerService.EventBrokerService(this, _serviceServletConnector);
                Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("EventBrokerService created");

				// the order of service creation is important !!!
				//
				// UserPresenceService needs to be before UserStatusService, because of 
				// the supplied object (PresenceManagement31) in UserStatusService constructor call


				// Create UserPresence service
				m_serviceUserPresence = new UserPresenceService(this, _serviceServletConnector, _serviceEventBroker);
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("UserPresenceService created");

				// Create UserDeviceService service
				m_serviceUserDevice = new UserDeviceService(this, _serviceServletConnector, _serviceEventBroker);
				// UserDeviceService must exist before CallControlService, which receives it in its
				// constructor.
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("UserDeviceService created");

				// Create UserStatusService service
				m_serviceUserStatus = new UserStatusService(this, _serviceServletConnector, m_serviceUserPresence.PresenceManagement as PresenceManagement31);
				// UserStatusService receives the presence management object cast with as, so if
				// that object is not a PresenceManagement31, the service gets null.
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("UserStatusService created");
				
				// Get Contact Directory service
				m_serviceContactDirectory = new ContactDirectoryService(this, _serviceServletConnector);
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("ContactDirectoryService created");

				// Start CallControl service
				m_serviceCallControl = new CallControlService(this, _serviceServletConnector, m_serviceUserDevice);
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("CallControlService created");

                // Create Journal service
                m_serviceJournal = new Elmerio.OptiClient.ServletServices.JournalService.JournalService(this, _serviceServletConnector);
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("JournalService created");

				// Create Credentials service
				m_serviceCredentials = new Elmerio.OptiClient.ServletServices.CredentialsService.CredentialsService(this, _serviceServletConnector);
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("CredentialsService created");

				// Create Rules service
				m_serviceRules = new Elmerio.OptiClient.ServletServices.RulesService.RulesService(this, _serviceServletConnector);
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("RulesService created");

				// Create Professional service
				m_serviceProfessional = new Elmerio.OptiClient.ServletServices.ProfessionalService.ProfessionalService(this, _serviceServletConnector, m_LogonParameters);
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("ProfessionalService created");

				// Create Tell me when service
				m_serviceTellMeWhen = new Elmerio.OptiClient.ServletServices.TellMeWhenService.TellMeWhenService(this, _serviceServletConnector, _serviceEventBroker);
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("TellMeWhenService created");

				// Create MailBox Client service
				m_serviceMailbox = new Elmerio.OptiClient.ServletServices.MailBoxService.MailBoxService(this, _serviceServletConnector);
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("MailboxService created");

				// Create Instant Message service
				m_serviceInstantMessage = new Elmerio.OptiClient.ServletServices.InstantMessageService.InstantMessageService(this, _serviceServletConnector);
				Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("InstantMessageService created");

                // The edition chooses between the two media services. The REST edition creates
                // only the audio connection service, built on call control; every other edition
                // creates only the app-share service, which StartServiceTask initializes later.
                if (Application.CurrentEdition == EditionType.REST)
                {
                    m_serviceAudioConnection = new Elmerio.OptiClient.ServletServices.AudioConnectionService.AudioConnectionService(this, m_serviceCallControl);
                    Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("AudioConnectionService created");
                }
                else
                {
                    // Start AppShare service
                    m_serviceAppShare = new Elmerio.OptiClient.ServletServices.AppShareService.AppShareService(_serviceServletConnector, m_LogonParameters.UseHttps, m_LogonParameters.Server, m_LogonParameters.Port);
                    Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("AppShareService created");
                }

                // Send ok Info
                m_infoitemMain.ChangeTo(ComponentStates.ok);
			}
			catch (Exception ex)
			{
				Siemens.Diagnostics.Failure.DoException(ex);

				// Services created before the exception stay assigned and are still listed by
				// GetServices; the rest remain null.
				m_infoitemMain.ChangeTo(ComponentStates.error, l_sErrorServiceCreationError, l_sErrorAdminSolution);
			}

			// Created even after a creation error. The thread is handed StartServiceTask as its
			// work and starts only when Start is called.
			m_StartDelegateThread = new StartDelegateThread("ServletServiceProviderStartDelegateThread", System.Threading.ThreadPriority.BelowNormal, 500, new MethodDelegate(StartServiceTask), null);

			// Log End
            Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("ServletServicesProvider constructor finished");
			if (TraceActive)
                TWL("ServletServicesProvider.Constructor", null);
		}

        /// <summary>
        /// Hands the logon parameters to the static LicenseServiceProvider. A failure in that
        /// setter is reported and swallowed, so provider construction goes on.
        /// </summary>
        void InitLicenseServiceProvider(Siemens.Symphonia.Services.LogonParameters parameters)
        {
            if (TraceActive)
                TWE("InitLicenseServiceProvider", "");

            try
            {
                LicenseServiceProvider.LogonParameters = parameters;
            }
            catch (Exception ex)
            {
                Siemens.Diagnostics.Failure.DoException(ex);
            }

            if (TraceActive)
                TWL("InitLicenseServiceProvider", null);
        }

		#endregion


		#region Properties


		/// <summary>
		/// gets service parameters
		/// </summary>
		public SharedServicesParameters Parameters
		{
			get { return m_param; }
		}

		/// <summary>
		/// gets the Keep connected option.
		/// </summary>
		public bool KeepConnected
		{
			get { return m_bKeepConnected; }
		}

		internal bool IsSuspended
		{
			// True between a suspend notification and the end of the post-resume reinitialization.
			get { return m_bIsSuspended; }
		}



		internal UserPresenceService UserPresenceService
		{
			get { return m_serviceUserPresence; }
		}

		internal Elmerio.OptiClient.ServletServices.RulesService.RulesService RulesService
		{
			get { return m_serviceRules; }
		}

		internal Elmerio.OptiClient.ServletServices.TellMeWhenService.TellMeWhenService TellMeWhenService
		{
			get { return m_serviceTellMeWhen; }
		}

		internal UserDeviceService UserDeviceService
		{
			get { return m_serviceUserDevice; }
		}

		/// <summary>
		/// Null in the REST edition and whenever construction stopped before the media services
		/// were created.
		/// </summary>
		internal IAppShareService AppShareService
		{
			get { return m_serviceAppShare; }
		}

		internal ContactDirectoryService ContactDirectoryService
		{
			get { return m_serviceContactDirectory; }
		}

		internal Elmerio.OptiClient.ServletServices.EventBrokerService.EventBrokerService EventBrokerService
		{
			get { return _serviceEventBroker; }
		}

        #endregion

        #region Provider interface methods


        /// <summary>
        /// Starts threads and services.
        /// </summary>
        public override void Start()
		{
			if (Trace.Active)
				Trace.TWE("Start", (string)null);

			// Null when the constructor stopped at the parameter check; the base start still runs
			// either way.
			if (m_StartDelegateThread != null)
			{
				m_StartDelegateThread.Start();
			}

			base.Start();

			if (Trace.Active)
				Trace.TWL("Start", (string)null);
		}


		/// <summary>
		/// Stops the provider.
		/// </summary>
		/// <remarks>
		/// Stops threads and clean up.
		/// </remarks>
		public override void Stopp()
		{
			if( _serviceServletConnector != null )
            {
				// Only the connector is stopped here, before the base class stops the provider.
				_serviceServletConnector.Stop();
            }

			base.Stopp();
		}


		private void StartServiceTask()
		{
			if (Trace.Active)
				Trace.TWE("StartServiceTask");

			try
			{
				// IsConnected reflects the first connect attempt. Busy-on-call wiring happens here
				// only when that attempt succeeded; otherwise ServiceServletConnector_Connected
				// does it later.
				if (_serviceServletConnector != null)
				{
					IsConnected = _serviceServletConnector.Start();
				}

				if (IsConnected)
				{
					StartBusyWhenInCallMechanism();
				}

				// Subscribed after the first start, so a connect that completes inside Start is
				// handled by the IsConnected check above and not by this event.
				_serviceServletConnector.Connected += ServiceServletConnector_Connected;
				_serviceServletConnector.Disconnected += ServiceServletConnector_Disconnected;

				// Only the non-REST edition has an app-share service, and it needs the parameters
				// and the call control service, both of which exist by now.
				if( m_serviceAppShare != null )
				{
					m_serviceAppShare.Init(m_param, m_serviceCallControl);
				}
			}
			catch (Exception exc)
			{
				if (Trace.Active)
					Trace.DoException(exc);
			}

			if (Trace.Active)
				Trace.TWL("StartServiceTask");
		}


		/// <summary>
		/// Marks the provider connected, clears the main item's texts and subscribes the
		/// busy-on-call handlers again, which the Disconnected handler removed.
		/// </summary>
		private void ServiceServletConnector_Connected(object sender, EventArgs e)
		{
			if (Trace.Active)
				Trace.TWE("ServiceServletConnector_Connected");

			try
			{
				IsConnected = true;

				m_infoitemMain.ChangeTo(ComponentStates.ok, "", "");

                StartBusyWhenInCallMechanism();
			}
			catch (Exception exc)
			{
				if (Trace.Active)
					Trace.DoException(exc);
			}

			if (Trace.Active)
				Trace.TWL("ServiceServletConnector_Connected");
		}


		private void ServiceServletConnector_Disconnected(object sender, EventArgs e)
		{
			
			if (Trace.Active)
				Trace.TWE("ServiceServletConnector_Disconnected");

			// State is updated first. The busy-on-call handlers are then detached, so connection
			// events no longer switch the user status while the server is gone.
			SetDisconnected();

            Siemens.OptiClient.Base.ConnectionManager.ConnectionAdded -= new ConnectionEventHandler(ConnectionManager_ConnectionAdded);
            Siemens.OptiClient.Base.ConnectionManager.ConnectionRemoved -= new ConnectionEventHandler(ConnectionManager_ConnectionRemoved);

			if (Trace.Active)
                Trace.TWL("ServiceServletConnector_Disconnected");
		}

        /// <summary>
        /// A registry value of 1 always enables the feature. A value of -1 enables it unless the
        /// user status service runs in OFFICE deployment mode. Any other value, including the 0
        /// passed to ReadInt32 as its fallback, leaves it off.
        /// </summary>
        private void StartBusyWhenInCallMechanism()
        {
            int setting = Siemens.OptiClient.Runtime.Registry.ReadInt32("SharedServicesProvider.ChangeToBusyWhenInCall", 0);

            if (setting == 1 || (setting == -1 && m_serviceUserStatus.DeploymentMode != Siemens.Symphonia.Services.PresenceService.PresenceManagement31.DeploymentMode.OFFICE))
            {
                ConnectionManager.ConnectionAdded += new ConnectionEventHandler(ConnectionManager_ConnectionAdded);
                ConnectionManager.ConnectionRemoved += new ConnectionEventHandler(ConnectionManager_ConnectionRemoved);
            }
        }

        /// <summary>
        /// Counts voice connections by Guid, skipping any whose command set has a TeamPickUp entry,
        /// and the first counted call switches the user to busy. For example, when calls A and B
        /// arrive, A switches to busy at count 1 and B only raises the count to 2.
        /// </summary>
        private void ConnectionManager_ConnectionAdded(object sender, ConnectionEventArgs e)
        {
            if (TraceActive) TW("ConnectionManager_ConnectionAdded " + e.Connection.State.ToString());

            // only a voice call executes the busy mechanism
            if (e.Connection != null &&
                    ((e.Connection.MediaType & Siemens.OptiClient.Base.MediaTypes.Voice) == Siemens.OptiClient.Base.MediaTypes.Voice) &&
                    !e.Connection.CommandManager.ContainsKey("TeamPickUp"))
            {
                // The lock keeps the contains, add and count steps together against
                // ConnectionRemoved, so the 0-to-1 transition is acted on exactly once.
                lock (m_callConnectionList)
                {
                    // not already in the list
                    if (!m_callConnectionList.Contains(e.Connection.Guid))
                    {
                        m_callConnectionList.Add(e.Connection.Guid);
                        // first conversation, set user status to busy
                        if (m_callConnectionList.Count == 1)
                        {
                            m_serviceUserStatus.SwitchToBusyStatus();
                            if (TraceActive) TW("ServletServicesProvider.ConnectionManager_ConnectionAdded - SwitchToBusyStatus");
                        }

                        if (TraceActive) TW("ServletServicesProvider.ConnectionManager_ConnectionAdded - Connection count: " + m_callConnectionList.Count.ToString());
                    }
                }
            } 
        }

        /// <summary>
        /// Only Guids counted by ConnectionAdded matter, so non-voice or TeamPickUp connections
        /// fall through the Contains check. Continuing the example, A leaving drops the count to 1,
        /// and B leaving drops it to 0 and switches back from busy.
        /// </summary>
        private void ConnectionManager_ConnectionRemoved(object sender, ConnectionEventArgs e)
        {
            if (e.Connection != null)
            {
                lock (m_callConnectionList)
                {
                    // still in the list ?
                    if (m_callConnectionList.Contains(e.Connection.Guid))
                    {
                        m_callConnectionList.Remove(e.Connection.Guid);
                        // last conversation, restore the old user status
                        if (m_callConnectionList.Count == 0)
                        {
                            m_serviceUserStatus.SwitchBackFromBusyStatus();
                            if (TraceActive) TW("ServletServicesProvider.ConnectionManager_ConnectionRemoved - SwitchBackFromBusyStatus");
                        }

                        if (TraceActive) TW("ServletServicesProvider.ConnectionManager_ConnectionRemoved - Connection count: " + m_callConnectionList.Count.ToString());
                    }
                }
            } 
        }

        #endregion

        #region Provider methods methods

        /// <summary>
        /// Enumerate (yield) all services that belongs to this provider
        /// </summary>
        public override IEnumerable<Siemens.OptiClient.Plugins.Services.Service> GetServices()
		{
			// Lazy iterator: the null checks run when the caller enumerates, so the result
			// reflects which services exist at that moment, in this fixed order with the connector
			// first.
			if (_serviceServletConnector != null ) { yield return _serviceServletConnector; }
			if (m_serviceCredentials != null) { yield return m_serviceCredentials; }
			if (m_serviceUserStatus != null) { yield return m_serviceUserStatus; }
			if (m_serviceProfessional != null) { yield return m_serviceProfessional; }
			if (_serviceEventBroker != null) { yield return _serviceEventBroker; }
			if (m_serviceContactDirectory != null) { yield return m_serviceContactDirectory; }
			if (m_serviceCallControl != null ) { yield return m_serviceCallControl; ; }
			if (m_serviceUserPresence != null) { yield return m_serviceUserPresence; }
			if (m_serviceJournal != null) { yield return m_serviceJournal; }
			if (m_serviceUserDevice != null) { yield return m_serviceUserDevice; }
			if (m_serviceUserStatus != null) { yield return m_serviceUserStatus; }
			if (m_serviceTellMeWhen != null) { yield return m_serviceTellMeWhen; }
			if (m_serviceCredentials != null) { yield return m_serviceCredentials; }
			if (m_serviceRules != null) { yield return m_serviceRules; }
			if (m_serviceMailbox != null) { yield return m_serviceMailbox; }
			if (m_serviceInstantMessage != null) { yield return m_serviceInstantMessage; }
            if (m_serviceAudioConnection != null) { yield return m_serviceAudioConnection; }
		}
		
		#endregion


		#region methods

		#region interfaces

		/// <summary>
		/// Adds a user item to the user information server...
		/// </summary>
		internal void AddUserItem(Siemens.OptiClient.Common.UserInfo.UserInfoItem.InfoStates State, String Caption, String Text)
		{
			// UserInfo no necessary in fusion client
			if (!Application.IsFusionClient)
			{
				// Fusion clients get no user info entries; all other clients pass the state,
				// caption and text straight to UserInfoManager.
				UserInfoManager.Add(new Siemens.OptiClient.Common.UserInfo.UserInfoItem(State, Caption, Text));
			}
		}

		/// <summary>
		/// Adds an info item to this provider info items.
		/// </summary>
		/// <param name="infoitem">The info item.</param>
		internal void AddInfoItem(Siemens.OptiClient.Common.ComponentInfo.InfoItem infoitem)
		{
			this.InfoItems.Add(infoitem);
		}


		/// <summary>
		/// Removes an info item from this provider info items.
		/// </summary>
		/// <param name="infoitem">The info item.</param>
		internal void RemoveInfoItem(Siemens.OptiClient.Common.ComponentInfo.InfoItem infoitem)
		{
			this.InfoItems.Remove(infoitem);
		}

		internal void EnableSSL()
        {
			// change UC connection params
			m_param.Connection.UseHttps = true;
			m_param.Credentials.UseHttps = true;

			// change REST API connection params
			m_param.Credentials.RulesView = m_param.Credentials.RulesView.Replace(Uri.UriSchemeHttp + Uri.SchemeDelimiter, Uri.UriSchemeHttps + Uri.SchemeDelimiter);
		}


		/// <summary>
		/// Writes the provider configuration.
		/// </summary>
		internal void SaveConfig()
		{
			m_param.Write();
			Siemens.OptiClient.Config.Config.Save();
		}

        /// <summary>
        /// Persisted parameters change only when saving is both allowed and requested. The logon
        /// parameters always get the new user and password, so the running session uses them either
        /// way.
        /// </summary>
        public void UpdateUCCredentials(string sUCUser, string sUCPassword, bool saveCredentials)
        {
            if (m_param.Connection.AllowedToSaveCredentials && saveCredentials)
            {
                m_param.Connection.SymUserId = sUCUser;
                m_param.Connection.Userid = sUCUser;
                m_param.Connection.Password = sUCPassword;
            }

            m_LogonParameters.SymUserId = sUCUser;
            m_LogonParameters.UserId = sUCUser;
            m_LogonParameters.Password = sUCPassword;
        }

        public void TestUCCredentials(string sUCUser, string sUCPassword)
        {
			// Backslashes are doubled before quotes are escaped, so a user name a"b becomes a\"b
			// inside the JSON string. Escaping quotes first would turn it into a\\"b, which closes
			// the JSON string early.
			sUCUser = sUCUser.Replace("\\", "\\\\").Replace("\"", "\\\"");
			// The endpoint is built from the current connection scheme, server and port, so the
			// constructor's normalization and EnableSSL decide where the request goes.
			string sUrl = ((m_param.Connection.UseHttps) ? Uri.UriSchemeHttps : Uri.UriSchemeHttp) + Uri.SchemeDelimiter + m_param.Connection.Server + ":" + m_param.Connection.Port.ToString() + "/ixdefen-servlets/login";
			// Only the password goes through ToBase64; the user name is inserted as escaped plain
			// text.
			string sPostData = "{\"userId\":\"" + sUCUser + "\",\"password\":\"" + Siemens.Runtime.Convert.ToBase64(sUCPassword) + "\"}";

			// Returns normally on success. A rejected login surfaces as a LoginException carrying
			// the server's response body.
			ExecuteHttpWebRequest(sUrl, sPostData);
        }

		/// <summary>
		/// Uses the same endpoint and user escaping as TestUCCredentials, and adds the new password
		/// as a third field encoded like the current one.
		/// </summary>
		public void ChangeUCPassword(string sUCUser, string sUCPassword, string sNewPassword)
		{
			sUCUser = sUCUser.Replace("\\", "\\\\").Replace("\"", "\\\"");
			string sUrl = ((m_param.Connection.UseHttps) ? Uri.UriSchemeHttps : Uri.UriSchemeHttp) + Uri.SchemeDelimiter + m_param.Connection.Server + ":" + m_param.Connection.Port.ToString() + "/ixdefen-servlets/login";
			string sPostData = "{\"userId\":\"" + sUCUser + "\",\"password\":\"" + Siemens.Runtime.Convert.ToBase64(sUCPassword) + "\",\"newPassword\":\"" + Siemens.Runtime.Convert.ToBase64(sNewPassword) + "\"}";

			ExecuteHttpWebRequest(sUrl, sPostData);
		}

		/// <summary>
		/// Success is simply the absence of an exception, and the response is closed unread.
		/// HttpWebRequest throws WebException for error status codes: those with a response become
		/// a LoginException, while failures without a response are rethrown.
		/// </summary>
		private void ExecuteHttpWebRequest(string url, string sPostData)
		{
			HttpWebRequest request = null;
			// ContentLength uses the byte count of the UTF-8 encoding, not the string length, so a
			// user name containing ä adds two bytes for that one character.
			byte[] bPostData = Encoding.UTF8.GetBytes(sPostData);

			try
			{
				// Create and initialize the web request
				request = WebRequest.Create(url) as HttpWebRequest;
				request.Method = "POST";
				request.ContentType = "application/json; charset=utf-8";
				request.ContentLength = bPostData.Length;
				// The timeout is in milliseconds, so a server that does not answer within 10
				// seconds raises a WebException without a response, which is rethrown.
				request.Timeout = 10000;
				request.UserAgent = UserAgent.GetUserAgent();

				// Write the POST data
				Stream dataStream = request.GetRequestStream();
				dataStream.Write(bPostData, 0, bPostData.Length);
				dataStream.Flush();
				dataStream.Close();

				// Get the web response
				WebResponse response = request.GetResponse();
				response.Close();
			}
			catch (WebException ex)
			{
				if (ex.Response != null)
				{
					// The whole error body is read as text and handed over unparsed, so callers
					// receive whatever format the server sent.
					Stream streamResult = ex.Response.GetResponseStream();
					StreamReader responseReader = new StreamReader(streamResult);
					string sResult = responseReader.ReadToEnd();

					throw new LoginException(sResult);
				}
				else
					throw ex;
			}
		}

		/// <summary>
		/// Checks the availablity of configured server
		/// </summary>
		/// <returns></returns>
		private bool CheckParameters()
		{
			if (TraceActive)
				TWE("CheckParameters", null);
			Boolean bOk = true;
			String sParamChecks = String.Empty;

			if (string.IsNullOrEmpty(Parameters.Connection.Server))
			{
				sParamChecks += ", " + l_sErrorParamServer;
				if (TraceActive)
					TW("No Server configured");
			}

			// Port 0 counts as missing; any other value passes this check.
			if (Parameters.Connection.Port == 0)
			{
				sParamChecks += ", " + l_sErrorParamPort;
				if (TraceActive)
					TW("No Port configured");
			}
			// Each missing item is appended with a leading comma and space, which Remove(0, 2)
			// strips, so ", A, B" becomes "A, B". The result is shown on a new line under the
			// localized intro text.
			if (sParamChecks.Length > 0)
			{
				sParamChecks = sParamChecks.Remove(0, 2);
				String sText = l_sErrorParamText + System.Environment.NewLine + sParamChecks;

				m_infoitemMain.ChangeTo(ComponentStates.error, sText, l_sErrorParamSolution);

				bOk = false;
			}

			if (TraceActive)
				TWL("CheckParameters", bOk);
			return bOk;
		}

		internal void SetDisconnected()
		{
			if (TraceActive)
				TWE("SetDisconnected", null);

			// A second call while already disconnected returns before touching the info items, so
			// a text the caller set just before, such as the network handler's lost-server
			// message, then stays.
			if (State == Plugin.States.Disconnected)
			{
				// do nothing because we are already disconnected
				if (TraceActive)
					TWL("SetDisconnected", "provider is already Disconnected");
				return;
			}

			IsConnected = false;
			State = Plugin.States.Disconnected;

			if (TraceActive)
				TW("set provider state to Disconnected");

			// Clearing drops every info item that services added through AddInfoItem; only the
			// main item, now showing the server connection error, is put back.
			this.InfoItems.Clear();

			m_infoitemMain.ChangeTo(ComponentStates.error, l_sServerConnectionError, l_sServerConnectionSolution);

			this.InfoItems.Add(m_infoitemMain);

			if (TraceActive)
				TWL("SetDisconnected", "provider is Disconnected");
		}

		/// <summary>
		/// Set an event handler for the PowerEvents.PowerModeChanged event
		/// </summary>
		/// <param name="e"></param>
		private void PowerEvents_PowerModeChanged(PowerModeChangedEventArgs e)
		{
			if (TraceActive)
				TWE("***** PowerEvents_PowerModeChanged", "PowerMode = " + e.Mode.ToString());
			switch (e.Mode)
			{
				case PowerMode.Suspend:
					if (TraceActive)
						TW("PowerEvents_PowerModeChanged - system is going to the suspend mode");

					// While this flag is set, network-availability changes are ignored, so a
					// network drop during suspend does not run its own disconnect handling.
					m_bIsSuspended = true;

					if (m_serviceUserStatus.SyncLyncStatus)
					{
						m_serviceUserStatus.SyncLyncStatusAfterResume = true;
					}

					// A reinitialization still running from an earlier resume is aborted, so it
					// cannot clear m_bIsSuspended after this suspend has set it.
					if (m_threadInitializeAfterPowerMode != null && m_threadInitializeAfterPowerMode.ThreadState == System.Threading.ThreadState.Running)
					{
						m_threadInitializeAfterPowerMode.Abort();
					}
					break;

				case PowerMode.Resume:
					if (TraceActive)
						TW("PowerEvents_PowerModeChanged - system is resuming from the suspend mode");

					// At most one reinit thread runs at a time; a second resume while one is alive
					// is only traced.
					if (m_threadInitializeAfterPowerMode == null || !m_threadInitializeAfterPowerMode.IsAlive)
					{
						// create the m_threadInitializeAfterPowerMode thread
						m_threadInitializeAfterPowerMode = new Thread(new ThreadStart(InitializeAfterPowerMode));
						m_threadInitializeAfterPowerMode.Name = "InitializeAfterPowerMode";
						m_threadInitializeAfterPowerMode.IsBackground = true;
						// A background thread does not keep the process alive at exit, and the
						// apartment state is set before Start because SetApartmentState must be
						// called before the thread starts.
						m_threadInitializeAfterPowerMode.SetApartmentState(ApartmentState.STA);

						m_threadInitializeAfterPowerMode.Start();
					}
					else
					{
						// SHOULD NOT HAPPEN; no reinit if there is an initialization still pending
						if (TraceActive)
							TW("PowerEvents_PowerModeChanged - skipping InitializeAfterPowerMode as there is already a thread running");
					}
					break;
			}
			if (TraceActive)
				TWL("***** PowerEvents_PowerModeChanged", null);
		}

		/// <summary>
		/// Event management function (executed by m_threadInitializeAfterPowerMode thread after the system has resumed from the Suspend mode)
		/// </summary>
		[STAThread]
		private void InitializeAfterPowerMode()
		{
			if (TraceActive)
				TWE("InitializeAfterPowerMode", null);

			// do not create any network request before the network is effective
			Siemens.Symphonia.Services.Service.NewLoginAllowed = false;
			// Cached authentication is dropped. NewLoginAllowed stays false until the network
			// handler sees the network available again, so no login is attempted in between.
			Siemens.Symphonia.Services.Service.ClearDictionaryAuthentication();

			// The provider is marked disconnected before the suspended flag is cleared, so network
			// events arriving afterwards find the disconnected state already in place.
			SetDisconnected();

			m_bIsSuspended = false;
			if (TraceActive)
				TWL("InitializeAfterPowerMode", null);
		}

		/// <summary>
		///  Event management function that occurs when network availability changes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Network_NetworkAvailabilityChanged(object sender, Microsoft.VisualBasic.Devices.NetworkAvailableEventArgs e)
		{
			if (m_bIsSuspended == true)
			{
				// the suspend mode is used for the NetworkAvailabilityChanged
				if (TraceActive)
					TW("***** NetworkAvailabilityChanged - ignoring as the system is suspended");
				return;
			}

			if (TraceActive)
				TWE("***** NetworkAvailabilityChanged", "IsNetworkAvailable = " + e.IsNetworkAvailable.ToString());
			// Losing the network sets the lost-server text, but SetDisconnected then replaces it
			// with the server connection error unless the provider was already disconnected.
			if (e.IsNetworkAvailable == false)
			{
				// send error
				m_infoitemMain.ChangeTo(ComponentStates.error, l_sErrorLostServer, l_sErrorLostServerSolution + " " + l_sTestLogonSolution);

				SetDisconnected();
			}
			else
			{
				if (TraceActive)
					TW("Network_NetworkAvailabilityChanged - allow new login on Symphonia Services");

				// This re-enables the logins that InitializeAfterPowerMode blocked; this handler
				// does not reconnect by itself.
				Siemens.Symphonia.Services.Service.NewLoginAllowed = true;
			}

			if (TraceActive)
				TWL("***** NetworkAvailabilityChanged", null);
		}


		#endregion


		#region custom event handler

		/// <summary>
		/// Subscribed to the restart topic and run on the UI thread. The new password is passed
		/// through StringCipher.Encrypt and Convert.ToBase64 and stored in that form in both
		/// m_param and the logon parameters, then Stopp and Start run in that order.
		/// </summary>
		[EventSubscription("sharedservices://Provider/Restart", ThreadOption.UserInterface)]
		public void onSharedServicesProviderPasswordChanged(object sender, EventArgs e)
		{
			ChangePasswordEventArgs eventargs = (e as ChangePasswordEventArgs);

			m_param.Connection.Userid = eventargs.User;
			m_param.Connection.Password = Siemens.Runtime.Convert.ToBase64(StringCipher.Encrypt(eventargs.Password));

			m_LogonParameters.UserId = m_param.Connection.Userid;
			m_LogonParameters.Password = m_param.Connection.Password;

			this.Stopp();
			this.Start();
		}

		#endregion


		#region trace

		/// <summary>
		/// Entry lines get (E), followed by the parameters after a dash when there are any, so
		/// TWE("Start", "x") writes Start (E) - x.
		/// </summary>
		private void TWE(String sName, String sParameters)
		{
			if (String.IsNullOrEmpty(sParameters))
			{
				TW(sName + " (E)");
			}
			else
			{
				TW(sName + " (E) - " + sParameters);
			}
		}

		/// <summary>
		/// Exit lines get (L) plus any non-null return value, so TWL("CheckParameters", false)
		/// writes CheckParameters (L) - Return = False.
		/// </summary>
		private void TWL(String sName, Object oReturn)
		{
			if (oReturn == null)
			{
				TW(sName + " (L)");
			}
			else
			{
				TW(sName + " (L) - Return = " + oReturn.ToString());
			}
		}

		/// <summary>
		/// Checks the trace switch again, so the callers' TraceActive checks only save building the
		/// strings.
		/// </summary>
		private void TW(String sText)
		{
			if (!Siemens.Diagnostics.Trace.Active)
				return;

			Siemens.Diagnostics.Trace.WriteLine(sText, "SRVLT");
		}

		/// <summary>
		/// Gets the current state of the remote trace.
		/// </summary>
		/// <value>
		/// <c>true</c>, if active; otherwise, <c>false</c>.
		/// </value>
		private bool TraceActive
		{
			get { return Siemens.Diagnostics.Trace.Active; }
		}

		#endregion


		#region helper

		/// <summary>
		/// Carries the raw response body from a failed login request in LoginError; the base
		/// exception message is left at its default.
		/// </summary>
		internal class LoginException : Exception
		{
			private string m_sLoginError;

			public LoginException(string loginError)
			{
				m_sLoginError = loginError;
			}

			public string LoginError
			{
				get { return m_sLoginError; }
			}
		}

		#endregion

		#endregion
	}
}
