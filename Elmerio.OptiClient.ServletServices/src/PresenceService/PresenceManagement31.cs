/*
 * Implements presence management on a servlet connector. Setting presence converts a UserStatus
 * into a connector state and sends it through the user connector. Reading presence takes the
 * caller's own state from the connector's current user and anyone else's from a contact directory
 * lookup. The list of available states is fetched once and cached. GetDeploymentMode derives
 * offline support from that list and writes the mode into PresenceHelper's static field, which
 * changes the UserStatus values every later conversion returns. Most reads report exceptions
 * through Failure and return what they have.
 */
namespace Elmerio.OptiClient.ServletServices.PresenceService {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using Siemens.Diagnostics;
	using Siemens.Runtime;
	using Siemens.Collections;
	using Siemens.Symphonia.Services;
	using Siemens.Symphonia.Services.PresenceService;
	using Siemens.Symphonia.Services.PresenceWebService31;
	using global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
	using global::ServletConnector.net.pridalor.clientapi.ServletConnector;
	using ServletConnectorService = Elmerio.OptiClient.ServletServices.ServletConnector.ServletConnectorService;
	using DeploymentMode = Siemens.Symphonia.Services.PresenceService.PresenceManagement31.DeploymentMode;
	using UserStatus = Siemens.Symphonia.Services.PresenceService.PresenceManagement31.UserStatus;
	using Permissions = Siemens.Symphonia.Services.PresenceService.PresenceManagement31.Permissions;

	internal class PresenceManagement31 : Siemens.Symphonia.Services.PresenceService.PresenceManagement31, IPresenceManagement31 {
		ServletServicesProvider _provider;
		private Provider.Trace Trace = new Provider.Trace("PRMNG");
		/// <summary>
		/// Cache of lower-case state names; an empty array counts as not fetched, so an empty reply
		/// from the connector is requested again on the next call.
		/// </summary>
		string[] m_AvailablePresenceStates;
		private ServletConnectorService _servletConnectorService = null;
		/// <summary>
		/// Instance copy of the mode, written together with PresenceHelper's static field; status
		/// conversions in this class read the static field, not this one.
		/// </summary>
		private DeploymentMode m_eDeploymentMode = DeploymentMode.NotOfflineSupported;
		bool _connected = false;

		internal PresenceManagement31(Siemens.OptiClient.Plugins.Providers.Provider provider, ServletConnectorService servletConnectorService) {
			_provider = provider as ServletServicesProvider;
			_servletConnectorService=servletConnectorService;
			// Starts true, but the getter also requires the connector service to report a
			// connection.
			this.Connected = true;
			m_AvailablePresenceStates= new string[0];
		}

		/// <summary>
		/// The effective value is the flag ANDed with the connector's state. Example: flag true,
		/// connector disconnected gives false; with no connector service the flag alone decides.
		/// </summary>
		public bool Connected {
			set { _connected = value; }
			get {
				if (_servletConnectorService != null) {
					return _connected && _servletConnectorService.IsConnected;
				}
				else
					return _connected;
			}
		}

		private IUserConnector UserConnector {
			get {
				if (_servletConnectorService != null) {
					return _servletConnectorService.UserConnector;
				}
				else
					return null;
			}
		}

		private ContactService.ContactManagement ContactManagement {
			get {
				if (_provider != null && _provider.ContactDirectoryService != null) {
					return _provider.ContactDirectoryService.ContactManagement;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Looks for "offline" among the available states, ignoring case. Example: ["available",
		/// "offline"] gives OfflineSupported; a list without it gives NotOfflineSupported.
		/// </summary>
		public GetDeploymentModeResultArgs GetDeploymentMode() {
			if(Trace.Active) Trace.TWE("GetDeploymentMode");
			string[] s=GetAvailablePresenceStates();
			GetDeploymentModeResultArgs rs = new GetDeploymentModeResultArgs();
			DeploymentMode eDeploymentMode=DeploymentMode.NotOfflineSupported;
			if(s != null){
				foreach(string entry in s){
					if(entry.ToLowerInvariant().Equals("offline")){
						eDeploymentMode=DeploymentMode.OfflineSupported;
						break;
					}
				}
			}
			rs.SetDeploymentMode(eDeploymentMode);
			// cache deployment mode
			m_eDeploymentMode = rs.DeploymentMode;
			// Writing the static field changes conversions for every caller of PresenceHelper, not
			// just this instance.
			PresenceHelper.DeploymentMode = rs.DeploymentMode;
			if(Trace.Active) Trace.TWL("GetDeploymentMode", rs.DeploymentMode);
			return rs;
		}

		// interface IPresenceManagement31

		public string[] GetAvailablePresenceStates() {
			if(Trace.Active) Trace.TWE("GetAvailablePresenceStates");
			// Fetches only while the cache is empty; later calls reuse the cached names without
			// asking the connector again.
			if(m_AvailablePresenceStates.Length==0){
				SyncAvailablePresenceStatesFromUC();
			}
			if(Trace.Active) Trace.TWL("GetAvailablePresenceStates");
			return m_AvailablePresenceStates;
		}

		internal void SyncAvailablePresenceStatesFromUC(){
			if(Trace.Active) Trace.TWE("SyncAvailablePresenceStatesFromUC");
			// Each entry stores the lower-cased name of the state's UserPresence value. A null
			// reply leaves an empty cache, so the next GetAvailablePresenceStates call fetches
			// again.
			PresenceState[] states= _servletConnectorService.UserConnector.GetAvailablePresenceStates();
			m_AvailablePresenceStates = new string[states != null ? states.Length : 0];
			if (states != null) {
				for(int i=0;i<states.Length;++i){
					m_AvailablePresenceStates[i]=states[i].UserPresence.State.ToString().ToLowerInvariant();
					if(Trace.Active) Trace.TW("SyncAvailablePresenceStatesFromUC", "received: "+states[i].UserPresence.State.ToString());
				}
			}
			if(Trace.Active) Trace.TWL("SyncAvailablePresenceStatesFromUC");
		}

		/// <summary>
		/// Sets the user's own state through the user connector. The result is false when no user
		/// connector is available, true after the call returns, and carries the exception if the
		/// connector throws.
		/// </summary>
		public ServiceResultArgs SetUserPresenceStatus(string sPresentity, UserStatus eUserStatus) {
			if(Trace.Active) Trace.TWE("SetUserPresenceStatus");
			ServiceResultArgs rs = new ServiceResultArgs(false);
			try {
				if (UserConnector != null) {					
					UserConnector.SetPresenceState(PresenceHelper.GetPresenceStateByStatus(eUserStatus));
					rs = new ServiceResultArgs(true);
				}
			}
			catch (Exception ex) {
				rs = new ServiceResultArgs(ex);
				if(Trace.Active) Failure.DoException(ex);
			}
			finally {
				if(Trace.Active) Trace.TWL("SetUserPresenceStatus", rs);
			}
			return rs;
		}

		/// <summary>
		/// The result depends on the deployment mode cached in PresenceHelper.
		/// </summary>
		public UserStatus GetStatusByPresenceState(UserPresenceState.PresenceState presenceState) {
			return PresenceHelper.GetStatusByPresenceState(presenceState);
		}

		public PresenceStatus GetOwnPresenceStatus() {
			if(Trace.Active) Trace.TWE("GetOwnPresenceStatus");
			PresenceStatus rs = new PresenceStatus();
			try {
				if (UserConnector != null) {
					if (_servletConnectorService != null) {
						User cUser = _servletConnectorService.GetUser();
						// userStatus keeps its default unless the current user has a presence
						// value; exceptions are reported and the partly filled status is still
						// returned.
						if (cUser.State.UserPresence != null && cUser.State.UserPresence.State.HasValue) {
							rs.userStatus=(int)GetStatusByPresenceState(cUser.State.UserPresence.State.Value);
						}
					}
					else {
						if(Trace.Active) Trace.TW("GetOwnPresenceStatus: ServletConnectorService is NULL");
					}
				}
				else {
					if(Trace.Active) Trace.TW("GetOwnPresenceStatus: ServletConnector.UserConnector is NULL");
				}
			}
			catch (Exception ex) {
				Failure.DoException(ex);
			}
			finally {
				if(Trace.Active) Trace.TWL("GetOwnPresenceStatus", rs);
			}
			return rs;
		}

		/// <summary>
		/// For each id: if it matches the own user id, ignoring case, the status comes from the
		/// connector's current user; otherwise, or if that yields nothing, the first contact found
		/// for the id is used. Ids with no contact are skipped, so the result can be shorter than
		/// the input and not aligned with it by index. An exception ends the loop, but statuses
		/// already collected are still returned.
		/// </summary>
		public PresenceStatus[] GetPresenceStatus(string[] asPresentities, string sSubscriber) {
			Siemens.Collections.Generic.List<PresenceStatus> rs = new Siemens.Collections.Generic.List<PresenceStatus>();
			if(Trace.Active) Trace.TWE("GetPresenceStatus");
			try {
				if (ContactManagement != null) {
					foreach (string presentity in asPresentities) {
						PresenceStatus presenceStatus = null;
						if (String.Compare(_servletConnectorService.MyOwnUserId, presentity, true) == 0 && UserConnector != null) {
							if (UserConnector != null) {
								if (_servletConnectorService != null) {
									User cUser = _servletConnectorService.GetUser();
									if (cUser != null) {
										presenceStatus = CreatePresenceStatus(cUser);
									}
								}
								else {
									if(Trace.Active) Trace.TW("GetPresenceStatus: ServletConnectorService is NULL");
								}
							}
							else {
								if(Trace.Active) Trace.TW("GetPresenceStatus: ServletConnector.UserConnector is NULL");
							}
						}
						if (presenceStatus != null) {
							rs.Add(presenceStatus);
						}
						else {
							// Only the first match is used when several contacts share the id.
							List<Contact> contacts = ContactManagement.FindServletContactsById(presentity, 0, null);
							if (contacts != null && contacts.Count > 0) {
								rs.Add(CreatePresenceStatus(contacts[0]));
							}
							else {
								if(Trace.Active) Trace.TW("GetPresenceStatus: Contact NOT FOUND for userid='{0}'", presentity);
							}
						}
					}
				}
				else {
					if(Trace.Active) Trace.TW("GetPresenceStatus: ServletConnector.ContactConnector is NULL");
				}
			}
			catch (Exception ex) {
				Failure.DoException(ex);
			}
			finally {
				if(Trace.Active) Trace.TWL("GetPresenceStatus");
			}
			return rs.ToArray();
		}

		/// <summary>
		/// Here the media status carries the raw DevicePresence enum value cast to int, not the 1
		/// or 2 produced by PresenceHelper.GetPresenceMediaStatus.
		/// </summary>
		private PresenceStatus CreatePresenceStatus(User user) {
			PresenceStatus rs = new PresenceStatus();
			rs.userId = user.UserId;
			if (user.State != null) {
				if (user.State.UserPresence != null && user.State.UserPresence.State != null) {
					rs.userStatus=(int)GetStatusByPresenceState(user.State.UserPresence.State.Value);
				}
				if (user.State.DevicePresence != null && user.State.DevicePresence != null) {
					PresenceMediaStatus mediaStatus = new PresenceMediaStatus();
					mediaStatus.status = (int)user.State.DevicePresence.Value;
					rs.mediaStatus = new PresenceMediaStatus[] { mediaStatus };
				}
			}
			// The comment is copied whether or not State is present.
			rs.freeFormNote = user.Comment;
			// Time zone and location are only read when State is non-null.
			if (user.State != null) {
				rs.timeZone = user.State.Timezone;
				rs.location = user.State.Location;
			}
			return rs;
		}

		private PresenceStatus CreatePresenceStatus(Contact contact) {
			PresenceStatus rs = new PresenceStatus();
			// The contact's Presenceuid becomes the reported user id, so callers see that id
			// rather than the one they asked for.
			rs.userId = contact.Presenceuid;
			if (contact.PresenceState != null) {
				if (contact.PresenceState.UserPresence != null && contact.PresenceState.UserPresence.State != null) {
					rs.userStatus=(int)GetStatusByPresenceState(contact.PresenceState.UserPresence.State.Value);
				}
				if (contact.PresenceState.DevicePresence != null && contact.PresenceState.DevicePresence != null) {
					PresenceMediaStatus mediaStatus = new PresenceMediaStatus();
					mediaStatus.status = (int)contact.PresenceState.DevicePresence.Value;
					rs.mediaStatus = new PresenceMediaStatus[] { mediaStatus };
				}
			}
			rs.freeFormNote = contact.Note;
			// Time zone and location are only read when PresenceState is non-null.
			if (contact.PresenceState != null) {
				rs.timeZone = contact.PresenceState.Timezone;
				rs.location = contact.PresenceState.Location;
			}
			return rs;
		}

		/// <summary>
		/// Returns a successful result with no permissions, whatever the presentity and watcher.
		/// </summary>
		public PermissionResultArgs31 GetAcl(string sPresentity, string sWatcher) {
			if(Trace.Active) Trace.TW("GetAcl", sPresentity, sWatcher);
			PermissionResultArgs31 rs = new PermissionResultArgs31(true);
			rs.Permission = Permissions.NONE;
			return rs;
		}
	}
}
