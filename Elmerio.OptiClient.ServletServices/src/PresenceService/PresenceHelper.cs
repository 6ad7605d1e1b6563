/*
 * Translates presence values between the UserStatus values of the presence management interface
 * and the connector's UserPresenceState.PresenceState, and builds media status entries from device
 * and IM presence. The reverse direction reads a static deployment mode shared by all callers,
 * which PresenceManagement31.GetDeploymentMode writes after checking whether an "offline" state is
 * offered. Neither mapping is one-to-one, so a value converted there and back may come out
 * different.
 */
namespace Elmerio.OptiClient.ServletServices.PresenceService {
	using System.Collections.Generic;
	using global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
	using Siemens.Symphonia.Services.EventBrokerWebService;
	using DeploymentMode = Siemens.Symphonia.Services.PresenceService.PresenceManagement31.DeploymentMode;
	using UserStatus = Siemens.Symphonia.Services.PresenceService.PresenceManagement31.UserStatus;

	internal class PresenceHelper {
		/// <summary>
		/// Static, so one value serves the whole process; it stays NotOfflineSupported until
		/// GetDeploymentMode stores a detected mode, and every GetStatusByPresenceState call reads
		/// it.
		/// </summary>
		private static DeploymentMode m_eDeploymentMode = DeploymentMode.NotOfflineSupported;

		/// <summary>
		/// hidden constructor
		/// </summary>
		private PresenceHelper() {
		}
		/// <summary>
		/// Deployment Mode
		/// </summary>
		public static DeploymentMode DeploymentMode {
			get { return m_eDeploymentMode; }
			set { m_eDeploymentMode = value; }
		}

		public static UserPresenceState.PresenceState GetPresenceStateByStatus(UserStatus userStatus) {
			// Fallback for any UserStatus not listed below, such as Invalid.
			UserPresenceState.PresenceState state = UserPresenceState.PresenceState.Available;
			switch (userStatus) {
				case UserStatus.Offline:
				case UserStatus.Invisible:
					state = UserPresenceState.PresenceState.Offline;
					break;
				case UserStatus.Available:
				case UserStatus.Active:
					state = UserPresenceState.PresenceState.Available;
					break;
				case UserStatus.Busy:
				case UserStatus.Engaged:
					state = UserPresenceState.PresenceState.Busy;
					break;
				case UserStatus.Away:
				case UserStatus.BeRightBack:
					state = UserPresenceState.PresenceState.Away;
					break;
				case UserStatus.DoNotDisturb:
				case UserStatus.Donotdisturb:
				case UserStatus.NoInterruptions:
					state = UserPresenceState.PresenceState.Dnd;
					break;
				case UserStatus.OnThePhone:
				case UserStatus.CustomBusy:
					state = UserPresenceState.PresenceState.InACall;
					break;
				// InCall goes to InMeeting while OnThePhone goes to InACall, so under
				// OfflineSupported a round trip keeps a meeting: InMeeting becomes InCall, which
				// comes back as InMeeting.
				case UserStatus.InCall:
					state = UserPresenceState.PresenceState.InMeeting;
					break;
				case UserStatus.NotAvailable:
					state = UserPresenceState.PresenceState.Unavailable;
					break;
				// Other and CustomActive are the statuses the reverse mapping gives for
				// BeRightBack, so both come back as BeRightBack.
				case UserStatus.Other:
				case UserStatus.CustomActive:
					state = UserPresenceState.PresenceState.BeRightBack;
					break;
			}
			return state;
		}

		/// <summary>
		/// Picks one of two tables according to the cached deployment mode, so the same input can
		/// yield different statuses before and after GetDeploymentMode runs.
		/// </summary>
		public static UserStatus GetStatusByPresenceState(UserPresenceState.PresenceState presenceState) {
			switch (m_eDeploymentMode) {
				case DeploymentMode.OnPremises:
				case DeploymentMode.NotOfflineSupported:
					switch (presenceState) {
						case UserPresenceState.PresenceState.Offline: return UserStatus.Offline;
						// InACall and InMeeting share OnThePhone here, so InMeeting returns as
						// InACall after a round trip in this mode.
						case UserPresenceState.PresenceState.InACall:
						case UserPresenceState.PresenceState.InMeeting: return UserStatus.OnThePhone;
						case UserPresenceState.PresenceState.Busy: return UserStatus.Busy;
						case UserPresenceState.PresenceState.Away: return UserStatus.Away;
						case UserPresenceState.PresenceState.Available: return UserStatus.Available;
						case UserPresenceState.PresenceState.BeRightBack: return UserStatus.Other;
						case UserPresenceState.PresenceState.Dnd: return UserStatus.DoNotDisturb;
						case UserPresenceState.PresenceState.Unavailable: return UserStatus.NotAvailable;
						default:
							// Any state not listed yields Invalid in this mode.
							return UserStatus.Invalid;
					}



				// This table uses the alternative statuses (Invisible, Engaged, Active and
				// others); Unavailable and any unlisted state become Active rather than Invalid.
				case DeploymentMode.OfflineSupported:
					switch (presenceState) {
						case UserPresenceState.PresenceState.Offline: return UserStatus.Invisible;
						case UserPresenceState.PresenceState.InACall: return UserStatus.CustomBusy;
						case UserPresenceState.PresenceState.Busy: return UserStatus.Engaged;
						case UserPresenceState.PresenceState.Away: return UserStatus.BeRightBack;
						case UserPresenceState.PresenceState.Available: return UserStatus.Active;
						case UserPresenceState.PresenceState.BeRightBack: return UserStatus.CustomActive;
						case UserPresenceState.PresenceState.Dnd: return UserStatus.NoInterruptions;
						case UserPresenceState.PresenceState.InMeeting: return UserStatus.InCall;
						case UserPresenceState.PresenceState.Unavailable: return UserStatus.Active;
						default:
							return UserStatus.Active;
					}
			}
			
			// Reached only when the cached mode is none of the three listed values.
			return UserStatus.Invalid;
		}

		/// <summary>
		/// Adds the device entry first, then the IM entry, each only when its input has a value;
		/// with both null the result is an empty array, not null.
		/// </summary>
		public static PresenceMediaStatus[] GetPresenceMediaStatus(DevicePresenceState? devicePresenceState, ImPresenceState? imPresenceState) {
			List<PresenceMediaStatus> result = new List<PresenceMediaStatus>();
			if ( devicePresenceState != null) {
				result.Add(GetDevicePresenceMediaStatus(devicePresenceState));
			}
			if (imPresenceState != null) {
				result.Add(GetImPresenceMediaStatus(imPresenceState));
			}
			return result.ToArray();
		}

		/// <summary>
		/// Unavailable maps to 1; Available and any other value map to 2. Null comes back only for
		/// a null input, which GetPresenceMediaStatus never passes.
		/// </summary>
		private static PresenceMediaStatus GetImPresenceMediaStatus(ImPresenceState? imPresenceState) {
			PresenceMediaStatus presenceMediaStatus = null;
			if (imPresenceState != null) {
				presenceMediaStatus = new PresenceMediaStatus();
				switch ((ImPresenceState)imPresenceState) {
					case ImPresenceState.Unavailable:
						presenceMediaStatus.status = 1;
						break;
					case ImPresenceState.Available:
					default:
						presenceMediaStatus.status = 2;
						break;
				}
			}
			return presenceMediaStatus;
		}

		/// <summary>
		/// Only Online maps to 2; Offline and any other value map to 1, the reverse of the IM
		/// default.
		/// </summary>
		private static PresenceMediaStatus GetDevicePresenceMediaStatus(DevicePresenceState? devicePresenceState) {
			PresenceMediaStatus presenceMediaStatus = null;
			if (devicePresenceState != null) {
				presenceMediaStatus = new PresenceMediaStatus();
				switch ((DevicePresenceState)devicePresenceState) {
					case DevicePresenceState.Online:
						presenceMediaStatus.status = 2;
						break;
					case DevicePresenceState.Offline:
					default:
						presenceMediaStatus.status = 1;
						break;
				}
			}
			return presenceMediaStatus;
		}
	}
}
