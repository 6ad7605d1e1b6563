/*
 * Keeps a list of rule-set commands in step with a remote rules server for the current user. When
 * the event broker reports Connected, Start shows a status item and runs StartServiceTask on a
 * background thread. That task retries the rules connection with a growing random delay, then
 * subscribes to rule-set events for this user, adds the deactivate-all command, reads the license
 * and sets IsConnected. OnConnected loads every rule set as a command and applies the active one.
 * Broker events then rebuild the list or move the checked mark, and invoking a command sends its
 * id to the server as the active rule set.
 */
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.RulesService;
using Siemens.Platform.Licensing;
using Siemens.Platform.Services;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services;
using Service = Siemens.Platform.Services.Service;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.Symphonia.Services.EventBrokerWebService;
using Siemens.Symphonia.Services.RulesService;
using Siemens.Symphonia.Services.RulesWebService;
using System;
using System.Collections.Generic;
using System.Threading;
using RuleSetRefRC = Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC;

namespace Siemens.OptiClient.SharedServices.RulesService
{
	public class RulesService : Siemens.OptiClient.RulesService.RulesService
	{
		/// <summary>
		/// Display texts, read once through Lng from the "RulesService" section, for the status
		/// item and the two fixed command texts.
		/// </summary>
		private static readonly string l_sDisconnectText =
			Lng.GetString("RulesService",
				"DisconnectText.Text", "RulesService is not connected");


		private static readonly string l_sDisconnectSolutionText =
			Lng.GetString(
				"RulesService", "DisconnectSolutionText.Text",
				"Reconnect for this service is started");

		private static readonly string l_sCommandDeactivateAll =
			Lng.GetString(
				"RulesService", "Command.DeactivateAll.Text",
				"Deactivate rule profile");

		private static readonly string l_sCommandDeactivateAllTooltipText
			=
			Lng.
			GetString("RulesService",
				"Command.DeactivateAll.TooltipText",
				"Deactivates the usage of rules.");

		private static readonly string l_sStandardRuleProfileText =
			Lng.GetString(
				"RulesService", "Command.StandardProfile.Text",
				"Standard Profile");

		private static readonly string l_sConnectionProblemText =
			Lng.GetString(
				"RulesService", "ConnectionProblemText.Text",
				"RulesService service has lost the connection to the PridaLor server.");

		/// <summary>
		/// Holds one RuleCommand per rule set plus the deactivate-all command;
		/// EventBroker_RulesSetChanged looks commands up by rule-set id.
		/// </summary>
		private RulesCommandManager m_commandmanagerRules = new RulesCommandManager();

		/// <summary>
		/// Client for the rules server; null until the first attempt, then replaced on every
		/// connection attempt in StartServiceTask.
		/// </summary>
		private Symphonia.Services.RulesService.RulesManagement m_managementRules;

		/// <summary>
		/// Identifies the user in every rules call; rebuilt with the current SymUserId after each
		/// successful start.
		/// </summary>
		private RulesUserRC m_rulesuser = new RulesUserRC();

		private EventBrokerService m_serviceEventBroker;

		private SharedServicesProvider m_provider;

		/// <summary>
		/// Status entry registered with the provider: Active while connected, Warning with problem
		/// and solution texts while reconnecting or after the connection drops.
		/// </summary>
		private InfoItem m_infoitemMain = new InfoItem("RulesService", ComponentStates.Active, "", "");

		/// <summary>
		/// Command with id "null"; SetActiveRule passes that id to the server unchanged when it is
		/// invoked.
		/// </summary>
		private RuleCommand m_commandDeactivateAll = new RuleCommand("null", 0, l_sCommandDeactivateAll, l_sCommandDeactivateAllTooltipText);

		private EventHandler<EventBrokerEventArgs> m_eventhandlerEventBroker;

		private StartDelegateThread m_StartDelegateThread;

		/// <summary>
		/// Last event that checked a known command; used to uncheck that command when a later event
		/// carries an empty rule-set id.
		/// </summary>
		private ActiveRuleSetChangedEvent m_lastActiveRuleSetChangedEvent;

		/// <summary>
		/// Only hooks the broker's Connected and Disconnected events; nothing talks to the rules
		/// server until the broker reports Connected.
		/// </summary>
		internal RulesService(SharedServicesProvider provider, EventBrokerService serviceEventBroker) : base(provider)
		{
			m_provider = provider;
			m_serviceEventBroker =	serviceEventBroker;

			m_StartDelegateThread = new StartDelegateThread("RulesServiceStartDelegateThread", ThreadPriority.BelowNormal, 6000,
				new MethodDelegate(StartServiceTask));


			m_serviceEventBroker.Connected += Provider_Connected;
			m_serviceEventBroker.Disconnected += Provider_Disconnected;
		}

		/// <summary>
		/// Adds the status item before starting the thread, so it is visible while StartServiceTask
		/// retries; other exceptions are reported, not rethrown.
		/// </summary>
		private void Start()
		{
			try
			{
				TWE("Start", null);

				m_provider.AddInfoItem(m_infoitemMain);
				m_StartDelegateThread.Start();

				TWL("Start", null);
			}
			catch (ThreadAbortException)
			{
				// normal error
			}
			catch (Exception exception)
			{
				Diagnostics.Failure.DoDevelopmentRequest(exception);
			}
		}

		/// <summary>
		/// Undoes Start in the same order; the rules client and the broker subscription are left as
		/// they are.
		/// </summary>
		private void Stopp()
		{
			TWE("Stopp", null);
			m_provider.RemoveInfoItem(m_infoitemMain);
			m_StartDelegateThread.Stop();
			TWL("Stopp", null);
		}

		/// <summary>
		/// Loops until the rules client starts or the provider no longer asks to stay connected.
		/// The n-th failed attempt waits reconnect * 3000 * a random factor in [0, 1): the third
		/// may wait up to 8999, and the 60000 cap can first apply on attempt 21 (21 * 3000 =
		/// 63000). Only on success does it wire events, commands, license and IsConnected.
		/// </summary>
		private void StartServiceTask()
		{
			TWE("StartServiceTask", null);
			try
			{
				int reconnect = 1;
				int reconnectdelay = 3000;
				int maxdelay = 60000;
				ServiceResultArgs serviceresultargs;
				Random random = new Random();

				do
				{
					// The previous attempt's client is unhooked and cleaned up first, so an
					// abandoned client cannot raise ConnectedChanged into this service.
					if (m_managementRules != null)
					{
						m_managementRules.ConnectedChanged -= m_managementRulesService_ConnectedChanged;
						m_managementRules.CleanUp();
						m_managementRules = null;
					}

					m_managementRules = new Symphonia.Services.RulesService.RulesManagement();

					// Connection parameters are read again on each attempt, so changes made
					// between attempts take effect.
					serviceresultargs = m_managementRules.Start(m_provider.Parameters.Connection.Server,
						m_provider.Parameters.Connection.Port, m_provider.Parameters.Connection.Userid,
						m_provider.Parameters.Connection.PasswordDecrypt, m_provider.Parameters.Connection.UseHttps,
						m_provider.Parameters.Connection.UseStandardProxy, m_provider.Parameters.Connection.SingleSignOn);


					if (serviceresultargs.Successful == false)
					{
						// Leaving here ends the loop with Successful false, so the success block
						// is skipped and IsConnected and the status item stay unchanged.
						if (m_provider.KeepConnected == false)
						{
							break;
						}

						m_infoitemMain.ChangeTo(ComponentStates.Warning, l_sDisconnectText,
							l_sDisconnectSolutionText);

						// Post-increment: the first failure multiplies by 1, the next by 2, and so
						// on.
						int nextdelay = (int)(reconnect++ * reconnectdelay * random.NextDouble());

						if (nextdelay > maxdelay)
						{
							nextdelay = maxdelay;
						}

						TW("delayTime for reconnect = " + nextdelay);

						// Only a tenth of the computed delay is handed over, e.g. 9000 becomes
						// 900.
						int tenthdelay = nextdelay / 10;

						m_managementRules.WaitingForReconnect(tenthdelay);
					}
				}
				while (serviceresultargs.Successful == false);
				// in case of service can't reconnect due to any wrongness. or DCM disconnect it.

				if (serviceresultargs.Successful)
				{
					// ConnectedChanged is hooked only after the loop, so only the client that
					// actually started updates the status item.
					m_managementRules.ConnectedChanged += m_managementRulesService_ConnectedChanged;

					// Limits broker events to this user; SymUserId is placed between the quotes as
					// it stands.
					string sFilter = "userId = ('" + m_provider.Parameters.Connection.SymUserId + "')";

					m_eventhandlerEventBroker = RulesService_RulesEvent;

					m_serviceEventBroker.Subscribe("com.siemens.symphonia.rulescmp.RuleSetEvents",
						sFilter, m_eventhandlerEventBroker);

					m_infoitemMain.ChangeTo(ComponentStates.Active);

					m_managementRules.Connected = true;

					// A new user object is built so later rules calls carry the user id of the
					// current connection.
					m_rulesuser = new RulesUserRC();

					m_rulesuser.userId = m_provider.Parameters.Connection.SymUserId;

					// Deactivate-all is added once per successful start, before any profile
					// commands arrive; the handler of an earlier start is removed first, so a
					// click is handled once.
					m_commandmanagerRules.Add(m_commandDeactivateAll);
					// Removing before adding keeps exactly one handler, even though this block
					// runs again after each reconnect.
					m_commandDeactivateAll.Invoked -= RuleCommand_Invoked;
					m_commandDeactivateAll.Invoked += RuleCommand_Invoked;

					// LicenseRules is assigned only when a license is returned; a missing license
					// service or license leaves it unchanged and is only traced.
					ILicenseService licenseService = Service.GetService(typeof(ILicenseService)) as ILicenseService;

					if (licenseService == null)
					{
						if (Diagnostics.Trace.Active)
						{
							TW("RulesService.StartServiceTask.RequestLicencse (L) - could't find license service");
						}
					}
					else
					{
						License license = licenseService.RequestLicense("Siemens.OptiClient.Rules");

						if (license == null)
						{
							if (Diagnostics.Trace.Active)
							{
								TW("RulesService.StartServiceTask.RequestLicencse (L) - _license(Siemens.OptiClient.ConferenceService.Rules) == null");
							}
						}
						else
						{
							LicenseRules = (license.State == LicenseState.Ok);
						}
					}
					// Set last, once the subscription, deactivate-all command and license state
					// are in place.
					IsConnected = true;
				}
			}
			catch (ThreadAbortException)
			{
				// An abort ends the task with a trace only; the memory log below still runs.
				TW("StartServiceTask Thread Abort");
			}
			catch (Exception exception)
			{
				Diagnostics.Failure.DoDevelopmentRequest(exception);
			}
			// Logged on every exit path, including failed or aborted starts.
			Diagnostics.SystemInfo3.LogMemoryUsage("RulesService started");

			TWL("StartServiceTask", null);
		}

		/// <summary>
		/// Mirrors the client's Connected flag into the status item each time it changes.
		/// </summary>
		private void m_managementRulesService_ConnectedChanged(object sender, System.EventArgs e)
		{
			if (m_managementRules.Connected)
			{
				m_infoitemMain.ChangeTo(ComponentStates.Active);
			}
			else
			{
				m_infoitemMain.ChangeTo(ComponentStates.Warning, l_sConnectionProblemText, l_sDisconnectSolutionText);
			}
		}

		/// <summary>
		/// Commands are created first so the loop below can find the active rule set. The active id
		/// read from the server is also sent back through SetActiveRule. ActiveRule is set only if
		/// a command has exactly that id, case-sensitive, and base.OnConnected runs only when the
		/// read succeeded.
		/// </summary>
		protected override void OnConnected()
		{

			InitializeRulesManager();

			GetActiveRuleSetResultArgs oRuleResult = m_managementRules.GetActiveRuleSetEx(m_rulesuser);

			if (oRuleResult.Successful)
			{
				RuleSetRefRC oRuleSetRefRC = oRuleResult.RuleSetRefRC;

				if (oRuleSetRefRC != null && string.IsNullOrEmpty(oRuleSetRefRC.id) == false)
				{
					SetActiveRule(oRuleSetRefRC.id);

					foreach (RuleCommand oRuleCommand in m_commandmanagerRules.Items)
					{
						if (oRuleCommand.Id.Equals(oRuleSetRefRC.id))
						{
							ActiveRule = oRuleSetRefRC.id;
						}
					}
				}
				base.OnConnected();
			}
			else
			{
				Diagnostics.Failure.DoDevelopmentRequest(oRuleResult.Exception, "GetActiveRuleSet failed!");

			}

		}

		/// <summary>
		/// Adds a command for each returned set whose display name is not already a key in
		/// RulesManager; a null or empty array leaves the list unchanged, and a failed call is
		/// reported.
		/// </summary>
		private void InitializeRulesManager()
		{
			GetAllRuleSetResultArgs oRuleResult = m_managementRules.GetAllRuleSetsRCEx(m_rulesuser);

			if (oRuleResult.Successful)
			{
				RuleSetRefRC[] oRuleSetRefRCs = oRuleResult.RuleSetRefRCs;
				if (oRuleSetRefRCs == null)
				{
					return;
				}
				if (oRuleSetRefRCs.Length != 0)
				{
					foreach (RuleSetRefRC ruleSetRefRC in oRuleSetRefRCs)
					{
						if (!RulesManager.ContainsKey(ruleSetRefRC.displayName))
						{
							CreateRuleCommand(ruleSetRefRC);
						}
					}

					return;
				}
			}
			else
			{
				Diagnostics.Failure.DoDevelopmentRequest(oRuleResult.Exception, "GetAllRuleSetsRC failed!");
			}
		}

		/// <summary>
		/// The default set's marker name is replaced by the Standard Profile text on the passed
		/// object itself, and that text becomes both the command text and tooltip; priority 10
		/// differs from the 0 used for deactivate-all.
		/// </summary>
		private void CreateRuleCommand(RuleSetRefRC ruleserrefRC)
		{
			TWE("CreateRuleCommand", ruleserrefRC.ToString());
			if (ruleserrefRC == null)
			{
				TWL("CreateRuleCommand", null);
				return;
			}

			if (ruleserrefRC.displayName.Equals("_$_DefaultRuleSet"))
			{
				ruleserrefRC.displayName = l_sStandardRuleProfileText;
			}

			RuleCommand oRuleCommand = new RuleCommand(ruleserrefRC.id, 10, ruleserrefRC.displayName, ruleserrefRC.displayName);

			if (oRuleCommand == null)
			{
				TWL("CreateRuleCommand", "return");
				return;
			}
			// The invoke handler is attached before the command is added, so the command is never
			// listed without it.
			oRuleCommand.Invoked += RuleCommand_Invoked;
			m_commandmanagerRules.Add(oRuleCommand);

			TW("RuleCommand added. RuleCommand id=[" + oRuleCommand.Id + "], Text = [" + oRuleCommand.Text + "]");
			TWL("CreateRuleCommand", ruleserrefRC);
		}

		/// <summary>
		/// Sends the id to the server as the active rule set, including "null" for deactivate-all;
		/// local checked marks are not changed here, and failures are reported or traced, never
		/// rethrown.
		/// </summary>
		private void SetActiveRule(string sRuleId)
		{
			TWE("SetActiveRule", sRuleId);
			if (m_managementRules == null)
			{
				TWL("SetActiveRule", "return");
				return;
			}

			RuleSetRefRC ruleSetRef = new RuleSetRefRC();
			ruleSetRef.id = sRuleId.Equals("null") ? "null" : sRuleId;

			try
			{
				ServiceResultArgs setResult = m_managementRules.SetActiveRuleSet(m_rulesuser, ruleSetRef);

				if (setResult.Successful)
				{
					TW("Active rule set: id=[" + ruleSetRef.id + "], display name=[" + ruleSetRef.displayName + "]");
				}
				else
				{
					Diagnostics.Failure.DoDevelopmentRequest(setResult.Exception, "SetActiveRuleSet failed");
				}
			}
			catch (Exception ex)
			{
				TW("SetActiveRule Exception: " + ex.Message);
			}


			TWL("SetActiveRule", sRuleId);
		}

		/// <summary>
		/// IsConnected is cleared before Stopp removes the status item and stops the start thread.
		/// </summary>
		private void Provider_Disconnected(object sender, EventArgs e)
		{
			TWE("Provider_Disconnected", "");
			IsConnected = false;
			Stopp();

			TWL("Provider_Disconnected", null);
		}

		private void Provider_Connected(object sender, EventArgs e)
		{
			TWE("Provider_Connected", "");
			Start();

			TWL("Provider_Connected", null);
		}


		#region EventBroker Handling
		/// <summary>
		/// Dispatches by event type; any other type reaches only the exit trace.
		/// </summary>
		public void RulesService_RulesEvent(object sender, EventBrokerEventArgs e)
		{
			TWE("RulesService_RulesEvent", sender.ToString());

			if (e.EventDto is RuleSetChangedEvent)
			{
				EventBroker_RulesSetChanged(e.EventDto as RuleSetChangedEvent);
				TW("EventBroker_RulesSetChanged, e.EventDTO=[" + e.EventDto + "].");
				return;
			}
			else if (e.EventDto is ActiveRuleSetChangedEvent)
			{
				EventBroker_ActiveRuleSetChanged(e.EventDto as ActiveRuleSetChangedEvent);
				TW("EventBroker_ActiveRuleSetChanged, e.EventDTO=[" + e.EventDto + "].");
				return;
			}

			TWL("RulesService_RulesEvent", sender);

		}

		/// <summary>
		/// ActiveRule takes the event's id first, even when it is empty. An empty id with a
		/// remembered event unchecks only that earlier command. Otherwise every command is compared
		/// to ActiveRule ignoring case ("ABC" matches "abc"): the match is checked and remembered,
		/// all others unchecked. An empty id with nothing remembered therefore unchecks everything.
		/// </summary>
		private void EventBroker_ActiveRuleSetChanged(ActiveRuleSetChangedEvent activeRuleSetChangedEvent)
		{
			if (activeRuleSetChangedEvent == null)
			{
				TWL("EventBroker_ActiveRuleSetChanged", activeRuleSetChangedEvent);
				return;
			}
			TWE("EventBroker_ActiveRuleSetChanged", activeRuleSetChangedEvent.ToString());
			ActiveRule = activeRuleSetChangedEvent.ruleSetId;

			if (string.IsNullOrEmpty(activeRuleSetChangedEvent.ruleSetId) && m_lastActiveRuleSetChangedEvent != null)
			{
				TW("EventBroker_ActiveRuleSetChanged : [m_lastActiveRuleSetChangedEvent.ruleSetId] = " + m_lastActiveRuleSetChangedEvent.ruleSetId);

				if (m_commandmanagerRules != null && m_commandmanagerRules.ContainsKey(m_lastActiveRuleSetChangedEvent.ruleSetId))
				{
					RuleCommand ruleCommand = m_commandmanagerRules[m_lastActiveRuleSetChangedEvent.ruleSetId] as RuleCommand;

					if (ruleCommand != null)
					{
						TW("EventBroker_ActiveRuleSetChanged : [ruleCommand] = " + ruleCommand.ToString());
						ruleCommand.ChangeChecked(false);
					}
				}
				return;
			}
			else
			{
				foreach (RuleCommand oRuleCommand in m_commandmanagerRules.Items)
				{

					if (String.Compare(oRuleCommand.Id, ActiveRule, true) == 0)
					{
						TW("Active Rule Changed: id=[" + oRuleCommand.Id + "], display name=[" + oRuleCommand.Text + "]");
						oRuleCommand.ChangeChecked(true);
						m_lastActiveRuleSetChangedEvent = activeRuleSetChangedEvent;
					}
					else
					{
						oRuleCommand.ChangeChecked(false);
					}
				}
			}
			TWL("EventBroker_ActiveRuleSetChanged", activeRuleSetChangedEvent);
		}

		/// <summary>
		/// Reconciles the commands with the server's list. With commands {deactivate-all, A, B} and
		/// a server list {B, C}, B gets its text refreshed, C is created and A is removed;
		/// deactivate-all always stays. A failed or empty result returns before any change, so the
		/// list is never emptied.
		/// </summary>
		private void EventBroker_RulesSetChanged(RuleSetChangedEvent ruleSetChangedEvent)
		{
			TW("RulesService_RulesEvent Received.");
			if (m_managementRules == null || m_commandmanagerRules == null)
			{
				return;
			}


			RuleSetRefRC[] oRuleRefs;
			GetAllRuleSetResultArgs oRuleResult = m_managementRules.GetAllRuleSetsRCEx(m_rulesuser);
			List<Command> oCommands = new List<Command>();

			// Snapshot of the current commands; whatever is still in it after the loop no longer
			// exists on the server.
			oCommands.AddRange(m_commandmanagerRules.Items);

			if (oRuleResult.Successful)
			{
				oRuleRefs = oRuleResult.RuleSetRefRCs;

				if (oRuleRefs == null || oRuleRefs.Length == 0)
				{
					TWL("EventBroker_RulesSetChanged", "GetAllRuleSets returned NULL rules");
					return;
				}
			}
			else
			{
				Diagnostics.Failure.DoDevelopmentRequest(oRuleResult.Exception, "GetAllRuleSets failed!");
				TWL("EventBroker_RulesSetChanged", "GetAllRuleSets failed!");
				return;
			}

			// Taken out of the snapshot so the final removal never drops deactivate-all.
			oCommands.Remove(m_commandDeactivateAll);
			foreach (RuleSetRefRC oRuleRef in oRuleRefs)
			{
				if (m_commandmanagerRules.ContainsKey(oRuleRef.id))
				{
					RuleCommand oRuleCommand = m_commandmanagerRules[oRuleRef.id] as RuleCommand;

					if (oRuleCommand != null)
					{
						oCommands.Remove(oRuleCommand);

						if (oRuleRef.displayName.Equals("_$_DefaultRuleSet"))
						{
							oRuleCommand.ChangeText(l_sStandardRuleProfileText);
						}
						else
						{
							oRuleCommand.ChangeText(oRuleRef.displayName);
						}
					}
				}
				else
				{
					// A copy is passed, so CreateRuleCommand's default-name replacement changes
					// the copy and not the server's array.
					RuleSetRefRC ruleSetRefRC = new RuleSetRefRC();
					ruleSetRefRC.displayName = oRuleRef.displayName;
					ruleSetRefRC.id = oRuleRef.id;

					CreateRuleCommand(ruleSetRefRC);
				}

				TW(oRuleRef.displayName + "/" + oRuleRef.id);
			}

			// Runs after the loop, so the manager is not changed while the snapshot is being
			// matched.
			foreach (Command command in oCommands)
			{
				m_commandmanagerRules.Remove(command as RuleCommand);
			}
			TWL("EventBroker_RulesSetChanged", ruleSetChangedEvent);
		}
		#endregion

		/// <summary>
		/// Unchecks every command with a different id, then sends the invoked command's id to the
		/// server; the invoked command's own checked state is not set here.
		/// </summary>
		private void RuleCommand_Invoked(object sender, EventArgs e)
		{
			TWE("RuleCommand_Invoked", sender.ToString());
			RuleCommand oRuleCommand = sender as RuleCommand;

			if (oRuleCommand == null)
			{
				TWL("RuleCommand_Invoked", "return");
				return;
			}

			foreach (RuleCommand oRule in m_commandmanagerRules.Items)
			{
				if (oRule.Id != oRuleCommand.Id)
				{
					oRule.ChangeChecked(false);
				}
			}

			SetActiveRule(oRuleCommand.Id);


			TW("Rule:[" + oRuleCommand.Id + "] set.");

			TWL("RuleCommand_Invoked", sender);
		}

		#region  RulesService overrides

		/// <summary>
		/// The same manager whose keys InitializeRulesManager checks before creating commands.
		/// </summary>
		public override CommandManager RulesManager
		{
			get { return m_commandmanagerRules; }
		}

		internal Symphonia.Services.RulesService.RulesManagement RulesManagement
		{
			get { return m_managementRules; }
		}

		/// <summary>
		/// Each override in this region only writes an entry trace; the getters return null.
		/// </summary>
		public override void SetUpdateExtendedSettings(ForwardingSettings forwardingSettings)
		{
			TWE("SetUpdateExtendedSettings", "Not implemented");
			// nothing
		}

		public override void SetSimpleForwardingSettings(ForwardingSettings forwardingSettings)
		{
			TWE("SetSimpleForwardingSettings", "Not implemented");
			// nothing
		}

		public override Siemens.Symphonia.Services.RulesService.ForwardingSettings GetForwardingSettings()
		{
			TWE("GetForwardingSettings", "Not implemented");
			// nothing
			return null;
        }

		public override string GetVoiceMailNumber()
		{
			TWE("GetVoiceMailNumber", "Not implemented");
			// nothing
			return null;
        }

		public override List<RuleProfileArgs> GetAllProfiles()
		{
			TWE("GetAllProfiles", "Not implemented");
			// nothing
			return null;
        }

		public override void SetProfile(string id)
		{
			TWE("SetProfile", "Not implemented");
			// nothing
		}
		#endregion

		#region TracingFunktions

		/// <summary>
		/// Entry trace, e.g. "Start (E)" or "SetActiveRule (E) - x" when parameters are given.
		/// </summary>
		private void TWE(string sName, string sParameters)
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
		/// Exit trace; a non-null value is appended as "Return = " plus its string form.
		/// </summary>
		private void TWL(string sName, object oReturn)
		{

			if (oReturn == null)
			{
				TW(sName + " (L)");
			}
			else
			{
				TW(sName + " (L) - Return = " + oReturn);
			}
		}

		/// <summary>
		/// Writes only while tracing is active, always under the "SSRLS" category.
		/// </summary>
		private void TW(string sText)
		{
			if (Diagnostics.Trace.Active)
			{
				Diagnostics.Trace.WriteLine(sText, "SSRLS");
			}
		}
		#endregion
	}
}
