/*
 * Implements IConnector as a singleton by forwarding each call to the RCAClient singleton and
 * mapping the returned remote-control objects to DTOs through DataMapper. The server logon is
 * simulated: availability is derived from client flags that the lifecycle listener keeps current.
 * Conference reads go through GetConference and a private cache, and updates refresh that cache.
 * Contact lookups by email go through a second cache. Several interface parameters are accepted
 * but not used by the calls made here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PridaLor.Connector.Dto;
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;

namespace PridaLor.Connector.RCA
{
	public class RCAConnector : IConnector
	{
		// singleton
		public static RCAConnector Instance { get; } = new RCAConnector();

		private readonly LogDispatcher log = LogDispatcher.Instance;

		/// <summary>
		/// Conference data by id and contacts by email are cached separately; each cache is built
		/// with its own constructor argument. A null lookup result is never stored in either cache.
		/// </summary>
		private readonly DataCache _getConferenceCache = new DataCache(5000);
		private readonly DataCache _findContactsByEmailCache = new DataCache(300000);

		private RCAConnector()
		{
		}

		public string GetMySystemId()
		{
			return RCAClient.Instance.MySystemId;
		}

		#region IConnector

		public bool DirectServerConnection { get { return false; } }

		/// <summary>
		/// Logged in requires both a live pipe and an available server, so a connected pipe alone
		/// reports false.
		/// </summary>
		public bool IsLogged { get { return IsPipeAvailable && IsServerAvailable; } }

		public void ConnectPipe()
		{
			// The local configuration has to reach the client before StartPipe, which is why it is
			// copied on every connect.
			RCAClient.Instance.LocalConfiguration = LocalConfiguration;
			RCAClient.Instance.StartPipe();
		}

		public void DisconnectPipe(bool kill = false)
		{
			// With kill set, pipe threads are killed both before and after OnPipeBroken, so
			// threads still alive after the broken-pipe handling are killed as well.
			if (kill)
				RCAClient.Instance.KillAllPipeThreads();

			RCAClient.Instance.OnPipeBroken();

			if (kill)
				RCAClient.Instance.KillAllPipeThreads();
		}

		public bool IsPipeAvailable { get { return RCAClient.Instance.PipeConnected; } }

		/// <summary>
		/// credentials and serverChanged are not used; the result is built from IsServerAvailable
		/// and the current system id, and an exception is attached when it reports failure.
		/// </summary>
		public TestLogonResultArgs ConnectServer(LogonParameters credentials, bool serverChanged)
		{
			// simulate connection stablished
			RCAClient.Instance.OnConnectionStablished();

			var r = new TestLogonResultArgs(IsServerAvailable, RCAClient.Instance.MySystemId);
			r.Done = true;

			if (!r.Successful)
			{
				r.Exception = new Exception("logon failed");
			}
			
			return r;
		}

		public void DisconnectServer() { }

		/// <summary>
		/// All three must hold: for example ConnectionStatusOK true with LimitedMode true gives
		/// false, and a blank system id also gives false. LimitedMode is written by the lifecycle
		/// listener.
		/// </summary>
		public bool IsServerAvailable { get { return RCAClient.Instance.ConnectionStatusOK && !RCAClient.Instance.LimitedMode && !String.IsNullOrWhiteSpace(RCAClient.Instance.MySystemId); } }

		/// <summary>
		/// The client flag behind this is also set by the lifecycle listener when the web client
		/// adapter reports STARTED.
		/// </summary>
		public bool ForceNewServerConnection { get { return RCAClient.Instance.ForceNewServerConnection; } set { RCAClient.Instance.ForceNewServerConnection = value; } }

		public bool ConnectionTimer { get; set; } = false;

		public int ConnectionPoolingInterval { get { return 2000; } }

		public Dictionary<string, byte[]> ExternalConfiguration { get { return RCAClient.Instance.ExternalConfiguration; } }

		/// <summary>
		/// Write-only from outside; ConnectPipe is its only reader here.
		/// </summary>
		public Dictionary<string, byte[]> LocalConfiguration { private get; set; }

		#endregion

		#region Conference

		/// <summary>
		/// Only conferenceUser.userId is used; the reply is null when joining fails, and its user
		/// is null when the id is not among the conference's users.
		/// </summary>
		public AddParticipantReply Addparticipant(string conferenceId, ConferenceUserDTO conferenceUser)
		{
			log.debug($"Addparticipant in the conference ID {conferenceId}");

			AddParticipantReply r = null;

            if (RCAClient.Instance.JoinConference(conferenceId, 0))
			{
				r = new AddParticipantReply();
				r.user = GetConferenceUser(conferenceId, conferenceUser.userId);
			}

			return r;
		}

		public void AddWebConference(string conferenceId, string requesterId, WebDataDTO webConference)
		{
			log.debug($"AddWebConference with the ID {conferenceId}");

            if (RCAClient.Instance.AddWebConference(conferenceId, 0))
                log.info($"Web conference successfully added into conference id: {conferenceId}");
			else
				log.error($"Fail to add web conference in the conference id: {conferenceId}");
		}

		public ConferenceDtoResultArgs CreateConferenceEx(ConferenceDataDTO dtoConference)
		{
			log.debug("CreateConferenceEx");

			ConferenceDtoResultArgs r = null;

			// check is the user want's to create the conference, then set creator to him
			if (dtoConference != null && string.IsNullOrEmpty(dtoConference.creator))
				dtoConference.creator = RCAClient.Instance.MySystemId;

			ConferenceData confData = DataMapper.mapConferenceDataDTOToConferenceRCO(dtoConference);
			ConferenceData conf = RCAClient.Instance.CreateConference(confData, dtoConference.preventEmailNotification, 60000);

			if (conf != null)
			{
                log.debug("CreateConferenceEx successful created with the ID " + conf.conferenceId);
				r = DataMapper.mapConferenceDataToConferenceDtoResult(conf);
			}
			else
			{
				// A null conference from the client is reported as a failed validation with no
				// further detail.
				log.error("CreateConferenceEx failed to create");

				r = new ConferenceDtoResultArgs
				{
					ProblemText = "Validation failed",
					Successful = false
				};
			}

			return r;
		}

		public ServiceResultArgs DeleteConferenceEx(string conferenceId)
		{
            log.debug("DeleteConferenceEx with the ID " + conferenceId);

			ServiceResultArgs r = new ServiceResultArgs();

			if (RCAClient.Instance.DeleteConference(conferenceId, 0))
			{
				r.Successful = true;
			}
			else
			{
				r.Successful = false;
			}

			return r;
		}

		public ServiceResultArgs DeleteOccurrence(string conferenceId, string recurrenceId, string sRequesterId)
		{
			log.debug($"DeleteOccurrence with the ID {conferenceId}");

			ServiceResultArgs r = new ServiceResultArgs();

			if (RCAClient.Instance.DeleteOccurrence(conferenceId, recurrenceId, 60000))
			{
				r.Successful = true;
			}
			else
			{
				r.Successful = false;
			}

			return r;
		}

		public ConferenceDataDTO GetActiveConference(string conferenceId, string userId)
		{
			log.debug("GetActiveConference with the ID " + conferenceId );

			// This call serves only as an existence check, because active-conference data carries
			// just the id and voice state.
			ConferenceData conferenceData = RCAClient.Instance.RequestActiveConferences(conferenceId, 0);

			ConferenceDataDTO r = null;

			if (conferenceData != null)
			{
                log.debug("GetActiveConference with the ID " + conferenceId + " found");
				// we do this to have all the needed data, when request active conferences only conferenceId and voicestate are returned
				r = GetConference(conferenceId);

				if (r != null)
				{
					// look for user state, and put in voicestate 
					foreach (ConferenceUserDTO user in r.users)
					{
						if (user.userId == userId)
						{
							// The matching user's voice state replaces the conference state unless
							// it is 1306. For example, a user state of 5 sets the conference state
							// to 5; if the user is missing, the conference state stays as fetched.
							if (user.voiceData.state != 1306)
								r.voiceData.state = user.voiceData.state;
							break;
						}
					}
					log.debug("GetActiveConference with the ID " + conferenceId + ", STATE " + r.voiceData.state);
				}
			}
			else
			{
                log.debug("GetActiveConference with the ID " + conferenceId + ", not found");
			}

			return r;
		}

		public ConferenceDataDTO GetConference(string conferenceId)
		{
            log.debug("GetConference with the ID " + conferenceId);

			ConferenceDataDTO r = null;

			// Served from the cache when present; otherwise the client is asked and a non-null
			// answer is cached.
			ConferenceData conferenceData = GetConferenceCache(conferenceId);

			if (conferenceData != null)
				r = DataMapper.mapConferenceDataToConferenceDataDTO(conferenceData);
			else
				log.error("GetConference with the ID " + conferenceId + ", not found");

			return r;
		}

		/// <summary>
		/// Wraps GetConference; on failure Dto stays null, which UpdateOccurrence relies on.
		/// </summary>
		public ConferenceDtoResultArgs GetConferenceEx(string conferenceId)
		{
            log.debug("GetConferenceEx with the ID " + conferenceId);

			ConferenceDtoResultArgs r = null;

			ConferenceDataDTO conferenceData = GetConference(conferenceId);

			if (conferenceData != null)
			{
				r = new ConferenceDtoResultArgs
				{
					Dto = conferenceData,
					Successful = true
				};
			}
			else
			{
				r = new ConferenceDtoResultArgs
				{
					Successful = false
				};
			}

			return r;
		}

		/// <summary>
		/// Only conferenceId and locale are passed on, with the locale as a one-element array;
		/// Successful is always true.
		/// </summary>
		public GetConferenceNotificationResultArgs GetConferenceNotification(int notificationType, int triggerType, string conferenceId, string userId, string locale, int[] mediaTypes)
		{
			log.debug($"GetConferenceNotification with the ID {conferenceId}");

			MailContent rcaMail = RCAClient.Instance.GetMailContent(conferenceId, new string[] { locale }, 0);

			GetConferenceNotificationResultArgs r = new GetConferenceNotificationResultArgs()
			{
				ConferenceNotification = new GetConferenceNotificationReply()
				{
					conferenceId = conferenceId,
					notification = new NotificationDTO()
					{
						locale = locale,
						body = rcaMail.body,
					}
				},
				Successful = true
			};

			return r;
		}

		public GetConferenceOccurrenceNotificationResultArgs GetConferenceOccurrenceNotification(int notificationType, int triggerType, string conferenceId,
			string recurrenceId, string userId, string locale)
		{
			log.debug($"GetConferenceOccurrenceNotification with the ID {conferenceId}");

			// just return defult notification
			var ret = GetConferenceNotification(notificationType, triggerType, conferenceId, userId, locale, new int[1]);

			GetConferenceOccurrenceNotificationResultArgs r = new GetConferenceOccurrenceNotificationResultArgs()
			{
				ConferenceNotification = new GetConferenceOccurrenceNotificationReply()
				{
					conferenceId = ret.ConferenceNotification.conferenceId,
					notification = new NotificationDTO()
					{
						locale = ret.ConferenceNotification.notification.locale,
						body = ret.ConferenceNotification.notification.body
					},
					recurrenceId = recurrenceId
				},
				Successful = true
			};

			return r;
		}

		/// <summary>
		/// userId is not used; the array always holds exactly one element, mapped from
		/// GetConference's result.
		/// </summary>
		public ConferenceLightDTO[] GetConferencesForUser(string conferenceId, string userId)
		{
			log.debug("GetConferencesForUser with the ID " + conferenceId);

			List<ConferenceLightDTO> lister = new List<ConferenceLightDTO>();

			// in rca only one conference per id
			ConferenceLightDTO res = DataMapper.mapConferenceDataDTOToConferenceLightDTO(GetConference(conferenceId));
			
			lister.Add(res);

			return lister.ToArray();
		}

		public ConferenceUserDTO GetConferenceUser(string conferenceId, string userId)
		{
			log.debug("GetConferenceUser with the ID " + conferenceId);

			ConferenceUserDTO r = null;

			ConferenceDataDTO conference = GetConference(conferenceId);

			if (conference != null)
			{
				// A linear scan that returns the first user whose id matches; the result is null
				// when the conference or the user is not found.
				foreach (ConferenceUserDTO user in conference.users)
				{
					if (user.userId == userId)
					{
						r = user;
						break;
					}
				}
			}

			return r;
		}

		#endregion

		#region Services

		public DeviceListDTO GetDeviceList(UserIdentityDTO userId)
		{
			log.debug("GetDeviceList");
			// userId is not used; the client returns this system's device list.
			return DataMapper.mapRCODeviceListDto(RCAClient.Instance.GetDeviceList(0));
		}

		public List<String> GetLicenses()
		{
            log.debug("GetLicenses");
			return RCAClient.Instance.RequestLicenses(0);
		}

		public string GetParameter(string sKeyName)
		{
			log.debug($"GetParameter with the Key {sKeyName}");

			string r = null;

			// Only these two keys are recognised, compared case-sensitively; any other key returns
			// null.
			if (String.Compare(sKeyName, "entranceGracePeriod") == 0)
			{
				r = RCAClient.Instance.GetEntranceGracePeriod(0);
			}
			else if (String.Compare(sKeyName, "ModConfRequiresDialoutModerator") == 0)
			{
				r = RCAClient.Instance.GetModeratedConferenceRequiresDialoutModerator(0);
			}

			return r;
		}

		public bool GetCallOutAllowed()
		{
			log.debug("GetCallOutAllowed");

			return RCAClient.Instance.GetCallOutAllowed(0);
		}

		public bool GetWebRtcEnableScreenSharing()
		{
			log.debug("GetWebRtcEnableScreensharing");

			return RCAClient.Instance.GetWebRtcEnableScreenSharing(0);
		}

		public bool GetIsUCV11OrHigher()
		{
			log.debug("GetIsUCV11OrHigher");

			return RCAClient.Instance.GetIsUCV11OrHigher(0);
		}

		public bool GetConferenceInviteHTMLMode()
		{
			log.debug("GetConferenceInviteHTMLMode");
			return RCAClient.Instance.GetConferenceInviteHTMLMode(0);
		}

		public GetTelNumbersResultArgs GetTelNumbers(string email)
		{
			log.debug($"GetTelNumbers with the email {email}");

			string businessPhone = null;
			string privatePhone = null;
			string mobilePhone = null;

			// Only the first contact found for the email is used.
			Contact[] user = FindContactsByEmailCache(email);

			// return some values, but be aware this is what UC needs and not for all possible phone numbers
			if (user != null && user.Length > 0)
			{
				Contact firstRes = user[0];

				if (firstRes.phoneList != null)
				{
					foreach (PhoneAddress userComunications in firstRes.phoneList)
					{
						// Names are upper-cased and checked in this order, with later entries of
						// the same kind overwriting earlier ones. "Home Office" counts as business
						// because OFFICE is tested first, and "Cell" counts as mobile through CEL.
						var name = userComunications.name.ToUpper();
						if (name.Equals("BUSINESS") || name.Contains("OFFICE"))
						{
							businessPhone = userComunications.value;
						}
						else if (name.Contains("HOME"))
						{
							privatePhone = userComunications.value;
						}
						else if (name.Contains("MOBILE") || name.Contains("CEL"))
						{
							mobilePhone = userComunications.value;
						}
					}
				}

				// The array always has three slots in fixed order, business (type 1), mobile (2)
				// and private (3), with null for any kind not found. For example, entries "Office"
				// and "Cell" give business, mobile and null.
				return new GetTelNumbersResultArgs
				{
					TelNumbers = new GetTelnumbersReply[]
					{
						string.IsNullOrEmpty(businessPhone) ? null : new GetTelnumbersReply() { phoneType = 1, phoneNumber = businessPhone},
						string.IsNullOrEmpty(mobilePhone) ? null : new GetTelnumbersReply() { phoneType = 2, phoneNumber = mobilePhone },
						string.IsNullOrEmpty(privatePhone) ? null : new GetTelnumbersReply() { phoneType = 3, phoneNumber = privatePhone }
					}
				};
			}
			else
			{
				return null;
			}
		}

		public UserPresenceStatusResultArgs31 GetAvailablePresenceStates()
		{
			UserPresenceStatusResultArgs31 r = new UserPresenceStatusResultArgs31();

			int[] availablePresenceStates = RCAClient.Instance.RequestAvailablePresenceStates(0);

			// A null list marks the result unsuccessful, while Done is set in both cases.
			if (availablePresenceStates == null)
			{
				r.Successful = false;
				r.PresenceUserStates = null;
			}
			else
			{
				r.PresenceUserStates = new PresenceUserStatus[availablePresenceStates.Length];

				for (int i = 0; i < availablePresenceStates.Length; i++)
				{
					r.PresenceUserStates[i] = new PresenceUserStatus()
					{
						userStatus = availablePresenceStates[i]
					};
				}

				r.Successful = true;
			}

			r.Done = true;
			return r;
		}

		public UserPresenceStatusResultArgs31 GetUserPresenceStatus(string sSubscriber, string[] presentities)
		{
			// Both parameters are ignored; only this system's own presence is requested.
			int state = RCAClient.Instance.RequestMyPresence(0);

			PresenceManagement31.UserStatus status = PresenceManagement31.UserStatus.OSC_Unknown;
			// Enum.TryParse accepts a numeric string even when no member has that value, so state
			// keeps its number after the cast back.
			Enum.TryParse(state.ToString(), out status);
			state = (int)status;

			UserPresenceStatusResultArgs31 r = new UserPresenceStatusResultArgs31();

			r.PresenceUserStates = new PresenceUserStatus[]
			{
				new PresenceUserStatus()
				{
					userStatus = state
				}
			};

			r.Done = true;
			return r;
		}

		public GetWebConferenceLinkResultArgs GetWebConferenceLink(string conferenceId, string userId)
		{
			log.debug($"GetWebConferenceLink with the ID {conferenceId}");

			GetWebConferenceLinkResultArgs r = new GetWebConferenceLinkResultArgs()
			{
				WebConferenceLink = new GetWebConferenceLinkReply()
				{
					link = RCAClient.Instance.GetFastviewerExecutableLink(conferenceId, 0)
				},
				Successful = true
			};

			return r;
		}

		public ServiceResultArgs SetUserPresenceStatus(string sPresentity, PresenceManagement31.UserStatus eUserStatus)
		{
			return new ServiceResultArgs()
			{
				Done = true,
				Successful = RCAClient.Instance.SetMyPresence((int)eUserStatus, 0)
			};
		}

		#endregion


		#region Conference

		public ConferenceDtoResultArgs UpdateConference(ConferenceDataDTO dtoConference, string requesterId)
		{
			log.debug($"UpdateConference with the ID {dtoConference.conferenceId}");

			ConferenceDtoResultArgs r = null;
			ConferenceData rcoConference = RCAClient.Instance.RequestUpdateConference(DataMapper.mapConferenceDataDTOToConferenceRCO(dtoConference), dtoConference.preventEmailNotification, 60000);

			if (rcoConference != null)
			{
				// The cache is refreshed only if it already holds this id; see
				// UpdateConferenceCache.
				UpdateConferenceCache(dtoConference.conferenceId, rcoConference);
				r = DataMapper.mapConferenceDataToConferenceDtoResult(rcoConference);
				r.Done = true;
			}
			else
			{
				log.error("UpdateConference, failed to update");
				r = new ConferenceDtoResultArgs()
				{
					Done = true,
					Successful = false
				};
			}

			return r;
		}

		public ConferenceDtoResultArgs UpdateOccurrence(string conferenceId, byte[] calenderData, string recurrenceId, string requesterId)
		{
			log.debug($"UpdateOccurrence with the ID {conferenceId}");

			ConferenceDtoResultArgs r = null;

			// Dto is null when the conference is not found; a failed result is returned then.
			ConferenceDataDTO mailConference = GetConferenceEx(conferenceId).Dto;
			if (mailConference == null)
				return new ConferenceDtoResultArgs() { Done = true, Successful = false };

			// Only calendarData is replaced on the fetched conference; recurrenceId and
			// requesterId are not passed on from here.
			mailConference.recurrenceInfo.calendarData = calenderData;

			// conference current occurrence receiveid is updated from calendarData in RCA 
			r = UpdateConference(mailConference, requesterId);

			return r;
		}

		#endregion

		private ConferenceData GetConferenceCache(string conferenceId)
		{
			log.debug("GetConferenceCache with the ID " + conferenceId);

			ConferenceData r = null;

			// A missing id returns null from the indexer, which leads to a client request.
			if (_getConferenceCache[conferenceId] != null)
			{
                log.debug("GetConferenceCache with the ID " + conferenceId + ", using cache");
				r = (ConferenceData)_getConferenceCache[conferenceId];
			}
			else
			{
                log.debug("GetConferenceCache with the ID " + conferenceId + ", get from server");
				r = RCAClient.Instance.RequestConferenceById(conferenceId, 0);

				// A null answer is not cached, so lookups for an unknown id go to the client again
				// each time.
				if (r != null)
				{
                    log.debug("GetConferenceCache with the ID " + conferenceId + ", adding to cache");
					_getConferenceCache.AddOrUpdate(conferenceId, r);
				}
				else
				{
					log.error("GetConferenceCache with the ID " + conferenceId + ", not found");
				}
			}

			return r;
		}

		/// <summary>
		/// Replaces existing entries only and never adds one, so an id that was never read through
		/// GetConferenceCache stays uncached.
		/// </summary>
		private void UpdateConferenceCache(string conferenceId, ConferenceData confData)
		{
			log.debug($"UpdateConferenceCache with the ID {conferenceId}");

			if (confData != null)
			{
				if (_getConferenceCache[conferenceId] != null)
				{
					log.debug($"UpdateConferenceCache with the ID {conferenceId}, updating to cache");
					_getConferenceCache.AddOrUpdate(conferenceId, confData);
				}
				else
				{
					log.error($"UpdateConferenceCache with the ID {conferenceId}, not found in the cache");
				}
			}
			else
			{
				log.error($"UpdateConferenceCache with the ID {conferenceId}, no conference data found");
			}
		}

		private Contact[] FindContactsByEmailCache(string email)
		{
			log.debug("find contact with email " + email);

			Contact[] r = null;

			if (_findContactsByEmailCache[email] != null)
			{
				log.debug("contact with email " + email + " found in cache");
				r = (Contact[])_findContactsByEmailCache[email];
			}
			else
			{
				log.debug("find contact with email " + email + ", get from server");
				r = RCAClient.Instance.FindContactsByEmail(email, 0);

				// An empty array is non-null and is therefore cached, while a null answer is
				// re-queried on the next call.
				if (r != null)
				{
					log.debug("contact with email " + email + " found in server, adding to cache");
					_findContactsByEmailCache.AddOrUpdate(email, r);
				}
				else
				{
					log.warning($"contact with email {email} not found");
				}
			}

			return r;
		}

		public void StartLyncAppSharing(string email)
		{
			log.debug("StartLyncAppSharing with the ID " + email);
			// Success and failure are only logged; callers get no result.
			if (RCAClient.Instance.StartLyncAppSharing(email, 0))
				log.info("Lync App Share successfully started with the ID: " + email);
			else
				log.error("Fail to start Lync App Share with ID: " + email);
		}

		#region Custom properties

		/// <summary>
		/// This event is raised, when external configuration changed.
		/// </summary>
		public event EventHandler ExternalConfigurationUpdated;

		/// <summary>
		/// Raised through TriggerOnPutExternalConfiguration with the outcome carried in
		/// HandledEventArgs.
		/// </summary>
		public event EventHandler OnPutExternalConfiguration;

		#endregion

		#region Methods overritten by Proxy Connector

		public void TriggerOnPutExternalConfiguration(bool success)
		{
			// The sender is null and the success flag is carried as the Handled value of
			// HandledEventArgs.
			OnPutExternalConfiguration?.Invoke(null, new HandledEventArgs(success));
		}

		public void TriggerExternalConfigurationUpdated()
		{
			// Both sender and event args are null, so handlers must not read either.
			ExternalConfigurationUpdated?.Invoke(null, null);
		}

		#endregion

	}
}
