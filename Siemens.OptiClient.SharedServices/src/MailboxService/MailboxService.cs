/*
 * Runs the mailbox service of the shared-services provider. It keeps the user's ANI phone-number
 * identifiers in step with the server and reports its state through an InfoItem in the provider's
 * maintenance list. When the user-device service connects, Start registers the item and starts a
 * background thread that runs StartService. When it disconnects, Stopp clears IsConnected, removes
 * the item and stops the thread. StartService waits for the needed services, builds the user
 * identity and requests the identifier list asynchronously, and the completion handler rebuilds
 * the manager's list. Add and remove requests from the manager are applied on the server first and
 * to the local list only after success.
 */
using System;
using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.UserWebService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;

using m4n=Siemens.OptiClient.MailboxService;
using Siemens.OptiClient.MailboxService;
using Siemens.OptiClient.Common.ComponentInfo;

namespace Siemens.OptiClient.SharedServices.MailboxService
	{
	public class MailboxService : m4n.MailboxService
		{
		internal MailboxService(SharedServicesProvider provider)
				: base((Plugin)provider, "MailboxService", new MailboxIdentifierManager())
			{
			TWE("Constructor - MailboxService", "ShardeServiceProvider = '" + provider.ToString() + "'");
			// basic initializiation
			m_provider = provider;
			
			// get pointer to identifier-manager
			m_managerMailboxIdentifier = base.MailboxIdentifierManager as MailboxIdentifierManager;
			// The manager is created inside the base constructor call, so it is fetched back from
			// the base and linked to this service. This lets its requests reach AddAniIdentifier
			// and RemoveAniIdentifier.
			m_managerMailboxIdentifier.MailboxService = this;

			// StartService does not run here; it runs on this thread each time Start starts it.
			m_StartDelegateThread = new StartDelegateThread("MailboxServiceStartDelegateThread", System.Threading.ThreadPriority.BelowNormal, 8000, new MethodDelegate(StartService), null);

			// register eventhandler
			if(provider.UserDeviceService != null)
				{
				// The handlers are registered only when a user-device service exists. Without one,
				// nothing in this class calls Start.
				provider.UserDeviceService.Connected += new EventHandler(Provider_Connected);
				provider.UserDeviceService.Disconnected += new EventHandler(Provider_Disconnected);
				}

			TWL("Constructor - MailboxService", true);
			}


		#region eventhandler


		private void Provider_Disconnected(object sender, EventArgs e)
			{
			TWE("Provider_Disconnected", "");
			Stopp();
			TWE("Provider_Disconnected", "");
			}

		private void Provider_Connected(object sender, EventArgs e)
			{
			TWE("Provider_Connected", "");
			// Each reconnect runs the full start sequence again.
			Start();
			TWL("Provider_Connected", "");
			}

		#endregion eventhandler

		// Thread - Stuff

		internal void Start()
			{
			TWE("Start", "");

			// place state entry into maintenance list
			m_provider.AddInfoItem(m_infoitem);

			// start StartDelegateThread
			m_StartDelegateThread.Start();

			TWL("Start", "");
			return;
			}

		/// <summary>
		/// Stops the MailboxService correctly
		/// </summary>
		internal void Stopp()
			{
			TWE("Stopp", "");

			// IsConnected is cleared before the item is removed and the thread is stopped.
			IsConnected = false;
			m_provider.RemoveInfoItem(m_infoitem);
			// stop StartDelegateThread
			m_StartDelegateThread.Stop();
			
			TWL("Stopp", "");
			return;
			}

		private void StartService()
			{
			try
				{
				TWE("StartService", "");

				// wait for other needed services
				while(!(m_provider.UserDeviceService.IsConnected) || !(m_provider.AddressTranslatorService.IsConnected))
					{
					// Polls once a second with no limit. The loop ends only when both services
					// report connected, or when the thread is aborted, which the
					// ThreadAbortException catch handles.
					TW("MailboxService - UserDeviceService or AddressTranslatorService are not connected, try again!");
					System.Threading.Thread.Sleep(1000);
					}

				// Add Eventhandler..
				m_provider.UserDeviceService.UserServiceManagement.ConnectedChanged += new EventHandler(UserServiceManagement_ConnectedChanged);

				// Establish Asynchronous Method..
				m_provider.UserDeviceService.UserServiceManagement.GetExternalIdentifiersCompleted += new getExternalIdentifiersCompletedEventHandler(UserServiceManagement_GetExternalIdentifiersCompleted);

				// create UserIdentityDTO
				m_userIdentityDto = new UserIdentityDTO();
				// The fully qualified id is the whole configured SymUserId.
				m_userIdentityDto.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
				// id is only the user-part of the fully distinguished name..
				int iAtPosition = m_provider.Parameters.Connection.SymUserId.IndexOf("@");
				// The short id is the part before the first "@". For example, "user@domain" gives
				// "user", and an id without "@" gives "".
				if(iAtPosition > -1)
					m_userIdentityDto.id = m_provider.Parameters.Connection.SymUserId.Substring(0, iAtPosition);
				else
					m_userIdentityDto.id = "";

				// and then finally start service..
				if(GetAniIdentiliers().Successful)
					{
					// reset information..
					IsConnected = true;
					// The identifier list itself arrives later, through the
					// GetExternalIdentifiersCompleted handler.
					m_infoitem.ChangeTo(Common.ComponentInfo.ComponentStates.Ok, l_sConnectedText);
					}
				else
					{
					TW("GetAniIdentifiers failed");

					IsConnected = false;
					// A failed request leaves the service disconnected, with a short-failure state
					// shown in the maintenance list.
					m_infoitem.ChangeTo(Common.ComponentInfo.ComponentStates.ShortFailure, l_sDisconnectedText);
					}
				}
			catch(System.Threading.ThreadAbortException)
				{
				TW("StartService - ThreadAbortException");
				}
			catch(Exception ex)
				{
				// Other exceptions are reported, and the leave trace below still runs.
				Failure.DoException(ex);
				}
			TWL("StartService", null);
			}

		// event overrides

		private void UserServiceManagement_ConnectedChanged(object sender, EventArgs e)
			{
			// The maintenance state follows every change of the management connection; a lost
			// connection is shown as a problem with a reconnect note.
			if(m_provider.UserDeviceService.UserServiceManagement.Connected)
				m_infoitem.ChangeTo(Common.ComponentInfo.ComponentStates.Ok);
			else
				m_infoitem.ChangeTo(Common.ComponentInfo.ComponentStates.Problem, l_sConnectionProblemText, l_sDisconnectSolutionText);
			}

		private void UserServiceManagement_GetExternalIdentifiersCompleted(object sender, getExternalIdentifiersCompletedEventArgs e)
			{
			try // "thread behaviour"
				{
				TWE("UserServiceManagement_GetExternalIdentifiersCompleted", "");

				// On an error the current list is left untouched.
				if(e.Error != null)
					{ TWL("Error by GetExternalIdentifiers Request: " + e.Error.Message, null); return; }

				// remove all current Identifier..
				m_managerMailboxIdentifier.ClearMailboxIdentifiers();

				// The list is cleared and rebuilt, so afterwards it holds exactly the server's ANI
				// entries. The kind check is case-insensitive through ToLower, so "ANI-Identifier"
				// also matches.
				foreach(ExternalIdentifierDTO externalIdentifierDto in e.Result.result)
					{
					// only collect ID with predefined outboundANIKindId
					if(externalIdentifierDto.externalSystemIdentity.id.ToLower() == "ani-identifier")
						{
						TW("externalIdentifierDto received - " + externalIdentifierDto.externalIdentifier);
						m_managerMailboxIdentifier.AddMailboxIdentifier(new MailboxIdentifier(m_provider, m_userIdentityDto, externalIdentifierDto));
						}
					}

				TWL("UserServiceManagement_GetExternalIdentifiersCompleted", null);
				}
			catch(Exception ex)
				{
				Failure.DoException(ex);
				}
			}


		#region public Variables and Methods of MailboxService

		internal m4n.MailboxIdentifierManager.MailboxIdentifierResultArgs AddAniIdentifier(string phoneNumber)
			{
			TWE("AddAniIdentifier", "Phonenumber = '" + phoneNumber + "'");

			// Adress translation for local and international numbers
 			Siemens.Runtime.UriResultArgs uraLocalActivationNumber = m_provider.AddressTranslatorService.ConvertToInternationalEx(phoneNumber);
			// A translation failure returns a result carrying the translator's problem and
			// solution texts, and the server is not called.
			if(!uraLocalActivationNumber.Successful)
				{
				m4n.MailboxIdentifierManager.MailboxIdentifierResultArgs miraLocal = new m4n.MailboxIdentifierManager.MailboxIdentifierResultArgs(uraLocalActivationNumber.ProblemText, uraLocalActivationNumber.SolutionText);
				TWL("AddAniIdentifier", miraLocal);
				return miraLocal;
				}

			// The server receives the international address, not the number as typed.
			Symphonia.Services.UserService.ExternalIdentifierDtoResultArgs edrares = m_provider.UserDeviceService.UserServiceManagement.AddANIIdentifier(uraLocalActivationNumber.Uri.Address, m_userIdentityDto);
			if (!edrares.Successful)
				{
				m4n.MailboxIdentifierManager.MailboxIdentifierResultArgs miraFalse = new m4n.MailboxIdentifierManager.MailboxIdentifierResultArgs("Add ANI-Identifier failed, phone number not added!", "");
				TWL("AddAniIdentifier", miraFalse);
				return miraFalse;
				}

			// create new mailbox-identifier
			m4n.MailboxIdentifierManager.MailboxIdentifierResultArgs miraTrue = new m4n.MailboxIdentifierManager.MailboxIdentifierResultArgs(new MailboxIdentifier(m_provider, m_userIdentityDto, edrares.ExternalIdentifierDto));
			// The local entry is built from the DTO the server returned, so its DTO is the one
			// later deletes need.
			m_managerMailboxIdentifier.AddMailboxIdentifier(miraTrue.MailboxIdentifier);

			TWL("AddAniIdentifier", miraTrue);
			return miraTrue;
			}

		internal ServiceResultArgs RemoveAniIdentifier(MailboxIdentifier mailboxidentifier)
			{
			TWE("RemoveAniIdentifier", "mailboxIdentifier = '" + mailboxidentifier.Identifier + "'");

			ServiceResultArgs ssrDelete = m_provider.UserDeviceService.UserServiceManagement.DeleteANIIdentifier(mailboxidentifier.ExternalIdentifierDto, m_userIdentityDto);
			// The local list changes only if the server delete succeeded; otherwise it still holds
			// the identifier.
			if(ssrDelete.Successful)
				{
				m_managerMailboxIdentifier.RemoveMailboxIdentifier(mailboxidentifier as MailboxIdentifier);
				}

			TWL("RemoveAniIdentifier", ssrDelete.Successful);
			return ssrDelete;
			}

		internal ServiceResultArgs GetAniIdentiliers()
			{
			TWE("GetAniIdentiliers", "");

			//Holen der kompletten MailboxIdentifier Liste vom Server...
			ServiceResultArgs srGetIdentifier = m_provider.UserDeviceService.UserServiceManagement.GetExternalIdentifiersAsync(m_userIdentityDto);

			TWL("GetAniIdentiliers", srGetIdentifier);
			return srGetIdentifier;
			}


		#endregion public Variables and Methods of MailboxService

		// helper

		private void TWE(string sName, string sParameters)
			{
			if(string.IsNullOrEmpty(sParameters))
				{ TW(sName + " (E)"); return; }
			TW(sName + " (E) - " + sParameters);
			}

		private void TWL(string sName, object oReturn)
			{
			if(oReturn == null)
				{ TW(sName + " (L)"); return; }
			TW(sName + " (L) - Return = " + oReturn.ToString());
			}

		private void TW(string sText)
			{
			if(!Trace.Active)
				return;
			Trace.WriteLine(sText, "SSMBS");
			}

		/// <summary>
		/// These texts are looked up once per type through Lng.GetString by section and key, with
		/// the third argument giving the English text.
		/// </summary>
		static private readonly string l_sConnectedText = Lng.GetString("MailboxService", "Connected.Text", "Mailbox service is connected.");
		static private readonly string l_sDisconnectedText = Lng.GetString("MailboxService", "Disconnected.Text", "Mailbox service is not connected.");
		static private readonly string l_sDisconnectSolutionText = Lng.GetString("MailboxService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
		static private readonly string l_sConnectionProblemText = Lng.GetString("MailboxService", "ConnectionProblemText.Text", "MailboxService service has lost the connection to the PridaLor server.");

		// member variable

		private SharedServicesProvider m_provider;
		/// <summary>
		/// This is the same object as base.MailboxIdentifierManager, kept with its concrete type
		/// for the internal list methods.
		/// </summary>
		private MailboxIdentifierManager m_managerMailboxIdentifier;

		/// <summary>
		/// It is created once in the constructor and started and stopped by Start and Stopp.
		/// </summary>
		private StartDelegateThread m_StartDelegateThread;

		/// <summary>
		/// It stays null until StartService builds it, so server calls made before that pass a null
		/// identity.
		/// </summary>
		private UserIdentityDTO m_userIdentityDto;

		/// <summary>
		/// The item starts as Ok with empty texts. Start adds it to the provider's list and Stopp
		/// removes it.
		/// </summary>
		private InfoItem m_infoitem = new InfoItem("MailboxService", Common.ComponentInfo.ComponentStates.Ok, "", "");
		}
	}
