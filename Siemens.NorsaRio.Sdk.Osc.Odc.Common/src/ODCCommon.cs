/*
 * Converts presence values between the client's integer codes and the SDK's state objects, in both
 * directions. UserPresenceStateMapper turns one int presence code into a user presence state
 * object, and turns the object back into a code through its ID. MediaStateMapper does the same for
 * media status records that pair a type (voice or IM) with a status. Each mapper is a singleton
 * with a private constructor, reached through getInstance, and keeps no state between calls apart
 * from a shared log dispatcher. Unmatched input is handled differently by each: user presence
 * mapping returns null or throws, while media mapping logs a warning and falls back to an unknown
 * state.
 */
using System;
using System.Runtime.CompilerServices;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using RemoteControlObjects = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Common
{
	/// <summary>
	/// Integer presence codes from the client for three families (PridaLor, ST and OCS);
	/// UserPresenceStateMapper switches on all of them at once.
	/// </summary>
	public class ODCUserPresenceStates
	{
		/// <summary>
		/// All three families share one value space because mapToAPIState switches on every
		/// constant at once. The values must therefore stay distinct across families, since a
		/// duplicate would become a duplicate case label and fail to compile.
		/// </summary>
		public const int PRIDALOR_USER_STATUS_NO_INTERRUPTIONS = 1;
		public const int PRIDALOR_USER_STATUS_BE_RIGHT_BACK = 2;
		public const int PRIDALOR_USER_STATUS_UNAVAILABLE = 3;
		public const int PRIDALOR_USER_STATUS_BUSY = 4;
		public const int PRIDALOR_USER_STATUS_IN_MEETING = 5;
		public const int PRIDALOR_USER_STATUS_AVAILABLE = 10;
		public const int PRIDALOR_USER_STATUS_INACALL = 12;
		public const int ST_USER_STATUS_IN_MEETING = 8;
		public const int ST_USER_STATUS_DND = 128;
		public const int ST_USER_STATUS_OFFLINE = 0;
		public const int ST_USER_STATUS_ACTIVE = 32;
		public const int ST_USER_STATUS_NOT_USING = 64;
		public const int ST_USER_STATUS_AWAY = 96;
		public const int ST_USER_STATUS_MOBILE = 512;
		/// <summary>
		/// 544 is the sum of 32 and 512, but the mapper matches exact values only. Any other sum of
		/// these codes not listed here therefore falls to the default branch and maps to null.
		/// </summary>
		public const int ST_USER_STATUS_ACTIVE_MOBILE = 544;
		public const int ST_USER_STATUS_UNKNOWN = -32768;
		public const int ST_USER_STATUS_DONTCARE = 16384;
		public const int OCS_USER_STATUS_ONLINE = 3500;
		public const int OCS_USER_STATUS_IDLE_ONLINE = 5000;
		public const int OCS_USER_STATUS_BUSY = 6500;
		public const int OCS_USER_STATUS_IDLE_BUSY = 8000;
		public const int OCS_USER_STATUS_DND = 9500;
		public const int OCS_USER_STATUS_BE_RIGHT_BACK = 12500;
		public const int OCS_USER_STATUS_AWAY = 15500;
		public const int OCS_USER_STATUS_OFFLINE = 18500;
		public const int OCS_USER_STATUS_INACALL = 20500;
		/// <summary>
		/// OCS unknown (-1) is a different code from ST unknown (-32768), and the reverse mapping
		/// keeps them apart.
		/// </summary>
		public const int OCS_USER_STATUS_UNKNOWN = -1;
		/// <summary>
		/// Both this code and OCS_USER_STATUS_AWAY map to the same API state. Mapping that state
		/// back yields 15500, so a round trip of 1500 does not return 1500.
		/// </summary>
		public const int OCS_USER_STATUS_APPEAR_AWAY = 1500;
	}

	public sealed class UserPresenceStateMapper
	{
		private UserPresenceStateMapper()
		{
		}

		/// <summary>
		/// Returns the one instance created eagerly by the static INSTANCE initializer, so every
		/// caller shares the same object.
		/// </summary>
		public static UserPresenceStateMapper getInstance()
		{
			return INSTANCE;
		}

		/// <summary>
		/// Matches the code exactly against the constants, using the family comments only as
		/// grouping. For example, 8 yields ST in-meeting, 3500 yields OCS online and 10 yields
		/// PridaLor available. A value that matches nothing, such as 7 or 11, yields null, so
		/// callers must check the result before using it.
		/// </summary>
		public UserPresenceState mapToAPIState(int stateToMap)
		{
			switch (stateToMap)
			{
				// Map from ST states
				case ODCUserPresenceStates.ST_USER_STATUS_IN_MEETING:
					return STUserPresenceState.USER_STATUS_IN_MEETING;
				case ODCUserPresenceStates.ST_USER_STATUS_DND:
					return STUserPresenceState.USER_STATUS_DND;
				case ODCUserPresenceStates.ST_USER_STATUS_OFFLINE:
					return STUserPresenceState.USER_STATUS_OFFLINE;
				case ODCUserPresenceStates.ST_USER_STATUS_ACTIVE:
					return STUserPresenceState.USER_STATUS_ACTIVE;
				case ODCUserPresenceStates.ST_USER_STATUS_NOT_USING:
					return STUserPresenceState.USER_STATUS_NOT_USING;
				case ODCUserPresenceStates.ST_USER_STATUS_AWAY:
					return STUserPresenceState.USER_STATUS_AWAY;
				case ODCUserPresenceStates.ST_USER_STATUS_MOBILE:
					return STUserPresenceState.USER_STATUS_MOBILE;
				case ODCUserPresenceStates.ST_USER_STATUS_ACTIVE_MOBILE:
					return STUserPresenceState.USER_STATUS_ACTIVE_MOBILE;
				case ODCUserPresenceStates.ST_USER_STATUS_UNKNOWN:
					return STUserPresenceState.USER_STATUS_UNKNOWN;
				case ODCUserPresenceStates.ST_USER_STATUS_DONTCARE:
					return STUserPresenceState.USER_STATUS_DONTCARE;
				// Map from OCS states
				case ODCUserPresenceStates.OCS_USER_STATUS_ONLINE:
					return OCSUserPresenceState.USER_STATUS_ONLINE;
				case ODCUserPresenceStates.OCS_USER_STATUS_IDLE_ONLINE:
					return OCSUserPresenceState.USER_STATUS_IDLE_ONLINE;
				case ODCUserPresenceStates.OCS_USER_STATUS_BUSY:
					return OCSUserPresenceState.USER_STATUS_BUSY;
				case ODCUserPresenceStates.OCS_USER_STATUS_IDLE_BUSY:
					return OCSUserPresenceState.USER_STATUS_IDLE_BUSY;
				case ODCUserPresenceStates.OCS_USER_STATUS_DND:
					return OCSUserPresenceState.USER_STATUS_DND;
				case ODCUserPresenceStates.OCS_USER_STATUS_BE_RIGHT_BACK:
					return OCSUserPresenceState.USER_STATUS_BE_RIGHT_BACK;
				case ODCUserPresenceStates.OCS_USER_STATUS_AWAY:
				case ODCUserPresenceStates.OCS_USER_STATUS_APPEAR_AWAY:
					return OCSUserPresenceState.USER_STATUS_AWAY;
				case ODCUserPresenceStates.OCS_USER_STATUS_OFFLINE:
					return OCSUserPresenceState.USER_STATUS_OFFLINE;
				case ODCUserPresenceStates.OCS_USER_STATUS_INACALL:
					return OCSUserPresenceState.USER_STATUS_IN_A_CALL;
				case ODCUserPresenceStates.OCS_USER_STATUS_UNKNOWN:
					return OCSUserPresenceState.USER_STATUS_UNKNOWN;
				// Map from PridaLor states
				case ODCUserPresenceStates.PRIDALOR_USER_STATUS_AVAILABLE:
					return PridaLorUserPresenceState.USER_STATUS_AVAILABLE;
				case ODCUserPresenceStates.PRIDALOR_USER_STATUS_BE_RIGHT_BACK:
					return PridaLorUserPresenceState.USER_STATUS_BE_RIGHT_BACK;
				case ODCUserPresenceStates.PRIDALOR_USER_STATUS_BUSY:
					return PridaLorUserPresenceState.USER_STATUS_BUSY;
				case ODCUserPresenceStates.PRIDALOR_USER_STATUS_IN_MEETING:
					return PridaLorUserPresenceState.USER_STATUS_IN_MEETING;
				case ODCUserPresenceStates.PRIDALOR_USER_STATUS_INACALL:
					return PridaLorUserPresenceState.USER_STATUS_IN_A_CALL;
				case ODCUserPresenceStates.PRIDALOR_USER_STATUS_NO_INTERRUPTIONS:
					return PridaLorUserPresenceState.USER_STATUS_NO_INTERRUPTIONS;
				case ODCUserPresenceStates.PRIDALOR_USER_STATUS_UNAVAILABLE:
					return PridaLorUserPresenceState.USER_STATUS_UNAVAILABLE;

				// Unmatched codes return null rather than an unknown state object and log nothing.
				default:
					return null;
			}
		}
		/// <summary>
		/// Maps back by switching on the state's ID, so the ID constants of all three state types
		/// must also be distinct. A null argument throws when getID is called, and an ID not listed
		/// here throws ArgumentException. Example: an ST away state gives 96, and a PridaLor
		/// in-a-call state gives 12.
		/// </summary>
		public int mapToODCState(UserPresenceState stateToMap)
		{
			// The default branch throws and every case overwrites this value, so this initial
			// value is never what gets returned.
			int returnValue = ODCUserPresenceStates.ST_USER_STATUS_UNKNOWN;
			switch (stateToMap.getID())
			{
				// Map to OCS states
				case OCSUserPresenceState.USER_STATUS_AWAY_ID:
					returnValue = ODCUserPresenceStates.OCS_USER_STATUS_AWAY;
					break;
				case OCSUserPresenceState.USER_STATUS_BE_RIGHT_BACK_ID:
					returnValue = ODCUserPresenceStates.OCS_USER_STATUS_BE_RIGHT_BACK;
					break;
				case OCSUserPresenceState.USER_STATUS_BUSY_ID:
					returnValue = ODCUserPresenceStates.OCS_USER_STATUS_BUSY;
					break;
				case OCSUserPresenceState.USER_STATUS_DND_ID:
					returnValue = ODCUserPresenceStates.OCS_USER_STATUS_DND;
					break;
				case OCSUserPresenceState.USER_STATUS_IDLE_BUSY_ID:
					returnValue = ODCUserPresenceStates.OCS_USER_STATUS_IDLE_BUSY;
					break;
				case OCSUserPresenceState.USER_STATUS_IDLE_ONLINE_ID:
					returnValue = ODCUserPresenceStates.OCS_USER_STATUS_IDLE_ONLINE;
					break;
				case OCSUserPresenceState.USER_STATUS_IN_A_CALL_ID:
					returnValue = ODCUserPresenceStates.OCS_USER_STATUS_INACALL;
					break;
				case OCSUserPresenceState.USER_STATUS_OFFLINE_ID:
					returnValue = ODCUserPresenceStates.OCS_USER_STATUS_OFFLINE;
					break;
				case OCSUserPresenceState.USER_STATUS_ONLINE_ID:
					returnValue = ODCUserPresenceStates.OCS_USER_STATUS_ONLINE;
					break;
				// Map to PridaLor states
				case PridaLorUserPresenceState.USER_STATUS_AVAILABLE_ID:
					returnValue = ODCUserPresenceStates.PRIDALOR_USER_STATUS_AVAILABLE;
					break;
				case PridaLorUserPresenceState.USER_STATUS_BE_RIGHT_BACK_ID:
					returnValue = ODCUserPresenceStates.PRIDALOR_USER_STATUS_BE_RIGHT_BACK;
					break;
				case PridaLorUserPresenceState.USER_STATUS_BUSY_ID:
					returnValue = ODCUserPresenceStates.PRIDALOR_USER_STATUS_BUSY;
					break;
				case PridaLorUserPresenceState.USER_STATUS_IN_A_CALL_ID:
					returnValue = ODCUserPresenceStates.PRIDALOR_USER_STATUS_INACALL;
					break;
				case PridaLorUserPresenceState.USER_STATUS_IN_MEETING_ID:
					returnValue = ODCUserPresenceStates.PRIDALOR_USER_STATUS_IN_MEETING;
					break;
				case PridaLorUserPresenceState.USER_STATUS_NO_INTERRUPTIONS_ID:
					returnValue = ODCUserPresenceStates.PRIDALOR_USER_STATUS_NO_INTERRUPTIONS;
					break;
				case PridaLorUserPresenceState.USER_STATUS_UNAVAILABLE_ID:
					returnValue = ODCUserPresenceStates.PRIDALOR_USER_STATUS_UNAVAILABLE;
					break;
				// Map to ST states
				case STUserPresenceState.USER_STATUS_ACTIVE_ID:
					returnValue = ODCUserPresenceStates.ST_USER_STATUS_ACTIVE;
					break;
				case STUserPresenceState.USER_STATUS_ACTIVE_MOBILE_ID:
					returnValue = ODCUserPresenceStates.ST_USER_STATUS_ACTIVE_MOBILE;
					break;
				case STUserPresenceState.USER_STATUS_AWAY_ID:
					returnValue = ODCUserPresenceStates.ST_USER_STATUS_AWAY;
					break;
				case STUserPresenceState.USER_STATUS_DND_ID:
					returnValue = ODCUserPresenceStates.ST_USER_STATUS_DND;
					break;
				case STUserPresenceState.USER_STATUS_DONTCARE_ID:
					returnValue = ODCUserPresenceStates.ST_USER_STATUS_DONTCARE;
					break;
				case STUserPresenceState.USER_STATUS_IN_MEETING_ID:
					returnValue = ODCUserPresenceStates.ST_USER_STATUS_IN_MEETING;
					break;
				case STUserPresenceState.USER_STATUS_MOBILE_ID:
					returnValue = ODCUserPresenceStates.ST_USER_STATUS_MOBILE;
					break;
				case STUserPresenceState.USER_STATUS_OFFLINE_ID:
					returnValue = ODCUserPresenceStates.ST_USER_STATUS_OFFLINE;
					break;
				case STUserPresenceState.USER_STATUS_NOT_USING_ID:
					returnValue = ODCUserPresenceStates.ST_USER_STATUS_NOT_USING;
					break;
				case STUserPresenceState.USER_STATUS_UNKNOWN_ID:
					returnValue = ODCUserPresenceStates.ST_USER_STATUS_UNKNOWN;
					break;
				// Mapping OCS unknown to -1 keeps it separate from ST unknown. As a result, -1
				// mapped to an object and back gives -1 again.
				case OCSUserPresenceState.USER_STATUS_UNKNOWN_ID:
					returnValue = ODCUserPresenceStates.OCS_USER_STATUS_UNKNOWN;
					break;
				default:
					// The message carries the ID that failed to match, which helps trace which
					// state object was passed in.
					throw new ArgumentException("Invalid User Presence ComponentStatus Identifier(" + stateToMap.getID().ToString() + ")");
			}
			return returnValue;
		}

		private static readonly UserPresenceStateMapper INSTANCE = new UserPresenceStateMapper();
		private static LogDispatcher log = LogDispatcher.Instance;
	}

	/// <summary>
	/// Callback contract for code that wants to be told when the set of IP addresses changes; the
	/// new list arrives as a string array.
	/// </summary>
	public interface IPAddressChangedListener
	{
		void onIPAddressListChanged(string[] ipAddressList);
	}

	public sealed class MediaStateMapper
	{
		/// <summary>
		/// Voice and IM reuse the same small status numbers, for example 1 means available in both.
		/// The type field alone decides how the status is read, so a status is meaningless without
		/// its type.
		/// </summary>
		private const int ODC_MEDIA_TYPE_VOICE = 0;
		private const int ODC_MEDIA_TYPE_IM = 1;
		private const int ODC_IM_STATE_UNKNOWN = 0;
		private const int ODC_IM_STATE_AVAILABLE = 1;
		private const int ODC_IM_STATE_UNAVAILABLE = 2;
		private const int ODC_VOICE_STATE_UNKNOWN = 0;
		private const int ODC_VOICE_STATE_AVAILABLE = 1;
		private const int ODC_VOICE_STATE_BUSY = 2;
		private const int ODC_VOICE_STATE_OFFLINE = 3;

		private MediaStateMapper()
		{
		}

		/// <summary>
		/// Same eager singleton pattern as UserPresenceStateMapper; INSTANCE is built by a static
		/// field initializer.
		/// </summary>
		public static MediaStateMapper getInstance()
		{
			return INSTANCE;
		}

		/// <summary>
		/// A null record gives the generic unknown media state without logging. Otherwise the
		/// record's type and status go to the integer overload.
		/// </summary>
		public MediaState mapToAPIState(RemoteControlObjects.PresenceMediaStatus stateToMap)
		{
			MediaState mediaState = UnknownMediaState.UNKNOWN_MEDIA_STATE_UNKNOWN;
			if (stateToMap != null)
			{
				mediaState = mapToAPIState(stateToMap.type, stateToMap.status);
			}
			return mediaState;
		}

		/// <summary>
		/// The result starts as the generic unknown state and is replaced only when both the type
		/// and the status match. Example: type 0 with status 2 gives voice busy, and type 1 with
		/// status 2 gives IM unavailable. Type 0 with status 9 logs a warning and returns the
		/// generic unknown state, not the voice unknown state.
		/// </summary>
		public MediaState mapToAPIState(int odcType, int odcState)
		{
			MediaState mediaState = UnknownMediaState.UNKNOWN_MEDIA_STATE_UNKNOWN;
			if (odcType == ODC_MEDIA_TYPE_VOICE)
			{
				switch (odcState)
				{
					case ODC_VOICE_STATE_UNKNOWN:
						mediaState = VoiceMediaState.VOICE_MEDIA_STATE_UNKNOWN;
						break;
					case ODC_VOICE_STATE_AVAILABLE:
						mediaState = VoiceMediaState.VOICE_MEDIA_STATE_AVAILABLE;
						break;
					case ODC_VOICE_STATE_BUSY:
						mediaState = VoiceMediaState.VOICE_MEDIA_STATE_BUSY;
						break;
					case ODC_VOICE_STATE_OFFLINE:
						mediaState = VoiceMediaState.VOICE_MEDIA_STATE_OFFLINE;
						break;
					default:
						// ODC returns some other value for Voice availability not currently documented;
						log.warning("Received unknown Voice Media Status = " + odcState.ToString());
						break;
				}
			}
			else if (odcType == ODC_MEDIA_TYPE_IM)
			{
				switch (odcState)
				{
					case ODC_IM_STATE_UNKNOWN:
						mediaState = IMMediaState.IM_MEDIA_STATE_UNKNOWN;
						break;
					case ODC_IM_STATE_AVAILABLE:
						mediaState = IMMediaState.IM_MEDIA_STATE_AVAILABLE;
						break;
					case ODC_IM_STATE_UNAVAILABLE:
						mediaState = IMMediaState.IM_MEDIA_STATE_UNAVAILABLE;
						break;
					default:
						// ODC returns some other value for IM availability this could be a value that is currently not documented.
						log.warning("Received unknown IM Media Status = " + odcState.ToString());
						break;
				}
			}
			else
			{
				// Any type other than 0 or 1 is logged, and the generic unknown state is returned
				// without looking at the status.
				log.warning("Received unknown Media Presence Type = " + odcType.ToString());
			}
			return mediaState;
		}

		/// <summary>
		/// A null array returns null and an empty array returns an empty array. Each element goes
		/// through the single-record overload, so null elements become the generic unknown state
		/// and the output keeps the input's length and order.
		/// </summary>
		public MediaState[] mapToAPIState(RemoteControlObjects.PresenceMediaStatus[] statesToMap)
		{
			if (statesToMap != null)
			{
				MediaState[] mediaStates = new MediaState[statesToMap.Length];
				for (int i = 0; i < statesToMap.Length; i++)
				{
					mediaStates[i] = mapToAPIState(statesToMap[i]);
				}
				return mediaStates;
			}
			return null;
		}

		/// <summary>
		/// The record is allocated before the null check, but it is only returned for voice or IM
		/// states. A null argument returns null, and so does any MediaState that is neither type,
		/// including the generic unknown state.
		/// </summary>
		public RemoteControlObjects.PresenceMediaStatus mapToODCState(MediaState stateToMap)
		{
			RemoteControlObjects.PresenceMediaStatus odcState = new RemoteControlObjects.PresenceMediaStatus();
			if (stateToMap != null)
			{
				// Voice is tested first with an as-cast. A state that is not voice falls through
				// to the IM test.
				VoiceMediaState voiceState = stateToMap as VoiceMediaState;
				if (voiceState != null)
				{
					// voice types States
					odcState.type = ODC_MEDIA_TYPE_VOICE;
					// The voice unknown ID and any unlisted voice ID both map to status 0. Mapping
					// such a status back to an API state therefore always gives voice unknown.
					switch (voiceState.getID())
					{
						case VoiceMediaState.VOICE_MEDIA_STATE_AVAILABLE_ID:
							odcState.status = ODC_VOICE_STATE_AVAILABLE;
							break;
						case VoiceMediaState.VOICE_MEDIA_STATE_BUSY_ID:
							odcState.status = ODC_VOICE_STATE_BUSY;
							break;
						case VoiceMediaState.VOICE_MEDIA_STATE_OFFLINE_ID:
							odcState.status = ODC_VOICE_STATE_OFFLINE;
							break;

						default:
							odcState.status = ODC_VOICE_STATE_UNKNOWN;
							break;
					}
					return odcState;
				}
				else
				{
					IMMediaState imState = stateToMap as IMMediaState;
					if (imState != null)
					{
						// IM Media State
						odcState.type = ODC_MEDIA_TYPE_IM;

						// As with voice, the IM unknown ID and any unlisted IM ID become status 0,
						// the IM unknown code.
						switch (imState.getID())
						{
							case IMMediaState.IM_MEDIA_STATE_AVAILABLE_ID:
								odcState.status = ODC_IM_STATE_AVAILABLE;
								break;

							case IMMediaState.IM_MEDIA_STATE_UNAVAILABLE_ID:
								odcState.status = ODC_IM_STATE_UNAVAILABLE;
								break;
							default:
								odcState.status = ODC_IM_STATE_UNKNOWN;
								break;
						}
						return odcState;
					}
				}
				// Reached only by a non-null state that is neither voice nor IM.
				return null;
			}
			return null;
		}

		/// <summary>
		/// Keeps the input's length and order. An element that is null, or is neither voice nor IM,
		/// produces a null entry in the result rather than being skipped.
		/// </summary>
		public RemoteControlObjects.PresenceMediaStatus[] mapToODCState(MediaState[] statesToMap)
		{
			if (statesToMap != null)
			{
				RemoteControlObjects.PresenceMediaStatus[] odcStatesToMap = new RemoteControlObjects.PresenceMediaStatus[statesToMap.Length];
				for (int i = 0; i < statesToMap.Length; i++)
				{
					odcStatesToMap[i] = mapToODCState(statesToMap[i]);
				}
				return odcStatesToMap;
			}
			return null;
		}

		/// <summary>
		/// INSTANCE and log are static fields initialized when the class is first used. The
		/// constructor is empty, so their order does not matter. The log is used only for the
		/// warnings written by the integer overload of mapToAPIState.
		/// </summary>
		private static readonly MediaStateMapper INSTANCE = new MediaStateMapper();
		private static LogDispatcher log = LogDispatcher.Instance;
	}
}
