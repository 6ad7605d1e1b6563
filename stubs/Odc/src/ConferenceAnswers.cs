// Stands in for the desktop client ODC: the user's voice and web conferences of the SDK's conference delegate, and the web conference providers it is configured with.
using System;
using System.Collections.Generic;
using System.Globalization;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// Conference records by id. A saved or created record without id gets a new one and a bridge
    /// number; saving a known id replaces that record. Every change is reported to the clients as
    /// a conference event.
    /// </summary>
    public partial class OdcRequestHandler
    {
        /// <summary>
        /// Web conference provider type of the one provider instance the stand-in is configured
        /// with.
        /// </summary>
        private const int WEB_CONFERENCE_PROVIDER_TYPE = 1;

        private const string CONFERENCE_BRIDGE = "+4989700";

        private readonly object conferenceLock = new object();
        private readonly Dictionary<string, ConferenceRecord> conferenceRecords = new Dictionary<string, ConferenceRecord>();
        private readonly List<string> runningConferences = new List<string>();
        private int lastConferenceRecordNumber = 0;

        private Reply Answer(SaveConferenceRequest request)
        {
            return new SaveConferenceReply { conferenceRecord = StoreConference(request.conferenceRecord) };
        }

        private Reply Answer(CreateConferenceRequest request)
        {
            return new CreateConferenceReply { conferenceRecord = StoreConference(request.conferenceRecord) };
        }

        private Reply Answer(GetConferenceRequest request)
        {
            lock (conferenceLock)
            {
                return new GetConferenceReply { conferenceRecord = KnownConference(request.conferenceId) };
            }
        }

        private Reply Answer(GetConferencesRequest request)
        {
            lock (conferenceLock)
            {
                return new GetConferencesReply { conferenceRecords = new List<ConferenceRecord>(conferenceRecords.Values).ToArray() };
            }
        }

        private Reply Answer(DeleteConferenceRequest request)
        {
            lock (conferenceLock)
            {
                KnownConference(request.conferenceId);
                conferenceRecords.Remove(request.conferenceId);
                runningConferences.Remove(request.conferenceId);
            }
            SendEvent(new ConferenceDeletedEvent { conferenceId = request.conferenceId });
            return new DeleteConferenceReply();
        }

        private Reply Answer(StartConferenceRequest request)
        {
            StartConference(request.conferenceId);
            return new StartConferenceReply();
        }

        private Reply Answer(StartConference2Request request)
        {
            StartConference(request.conferenceId);
            return new StartConference2Reply();
        }

        private Reply Answer(StopConferenceRequest request)
        {
            lock (conferenceLock)
            {
                KnownConference(request.conferenceId);
                if (!runningConferences.Remove(request.conferenceId))
                {
                    throw new InvalidOperationException("Conference " + request.conferenceId + " is not running.");
                }
            }
            SendEvent(new ConferenceStoppedEvent { conferenceId = request.conferenceId });
            return new StopConferenceReply();
        }

        /// <summary>
        /// An ad-hoc conference is stored like a saved one and started at once.
        /// </summary>
        private Reply Answer(StartAdHocConference2Request request)
        {
            ConferenceRecord record = StoreConference(request.conferenceRecord);
            StartConference(record.conferenceId);
            return new StartAdHocConference2Reply();
        }

        private Reply Answer(StartAdHocConferenceRequest request)
        {
            if (request.participants == null || request.participants.Length == 0)
            {
                throw new ArgumentException("An ad-hoc conference needs participants.");
            }
            ConferenceRecord record = StoreConference(new ConferenceRecord
            {
                conferenceAttributes = new ConferenceAttributes { title = "Ad-hoc conference", isAdHoc = true },
                conferenceParticipants = request.participants
            });
            StartConference(record.conferenceId);
            return new StartAdHocConferenceReply();
        }

        private Reply Answer(GetAvailableWebConferenceProviderTypesRequest request)
        {
            return new GetAvailableWebConferenceProviderTypesReply { types = new[] { WEB_CONFERENCE_PROVIDER_TYPE } };
        }

        /// <summary>
        /// The provider instances of the asked type: one for the stand-in's own type, none for any
        /// other.
        /// </summary>
        private Reply Answer(GetConfiguredWebConferenceProviderInstancesRequest request)
        {
            List<WebConferenceProvider> providers = new List<WebConferenceProvider>();
            if (request.type == WEB_CONFERENCE_PROVIDER_TYPE)
            {
                providers.Add(new WebConferenceProvider
                {
                    providerType = WEB_CONFERENCE_PROVIDER_TYPE,
                    providerId = "webconf-1",
                    displayName = "Web Collaboration",
                    version = "1.0",
                    enabled = true,
                    fullyQualifiedHostName = "localhost",
                    authId = state.OwnUserId,
                    authPwd = ""
                });
            }
            return new GetConfiguredWebConferenceProviderInstancesReply { webConferenceProviders = providers.ToArray() };
        }

        private Reply Answer(ShowConferenceWindowRequest request)
        {
            return new ShowConferenceWindowReply();
        }

        /// <summary>
        /// Without its window the client starts the ad-hoc conference with the participants given.
        /// </summary>
        private Reply Answer(ShowCreateAdHocConferenceWindowRequest request)
        {
            if (request.tryWithoutWindow)
            {
                Answer(new StartAdHocConferenceRequest { participants = request.participants });
            }
            return new ShowCreateAdHocConferenceWindowReply();
        }

        private Reply Answer(ShowScheduleConferenceWindowRequest request)
        {
            return new ShowScheduleConferenceWindowReply();
        }

        /// <summary>
        /// Stores the record; a new one gets the next id and, for its voice part, a bridge number
        /// ending in that id's number.
        /// </summary>
        private ConferenceRecord StoreConference(ConferenceRecord record)
        {
            if (record == null || record.conferenceAttributes == null)
            {
                throw new ArgumentException("No conference record given.");
            }
            bool created;
            lock (conferenceLock)
            {
                created = string.IsNullOrEmpty(record.conferenceId);
                if (created)
                {
                    int number = ++lastConferenceRecordNumber;
                    record.conferenceId = "vc-" + number;
                    if (record.voiceConference != null && string.IsNullOrEmpty(record.voiceConference.bridgeNumber))
                    {
                        record.voiceConference.bridgeNumber = CONFERENCE_BRIDGE + number.ToString("D3", CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    KnownConference(record.conferenceId);
                }
                record.conferenceAttributes.conferenceId = record.conferenceId;
                conferenceRecords[record.conferenceId] = record;
            }
            if (created)
            {
                SendEvent(new ConferenceCreatedEvent { conferenceRecord = record });
            }
            else
            {
                SendEvent(new ConferenceChangedEvent { conferenceId = record.conferenceId });
            }
            return record;
        }

        private void StartConference(string conferenceId)
        {
            lock (conferenceLock)
            {
                KnownConference(conferenceId);
                if (runningConferences.Contains(conferenceId))
                {
                    throw new InvalidOperationException("Conference " + conferenceId + " is already running.");
                }
                runningConferences.Add(conferenceId);
            }
            SendEvent(new ConferenceStartedEvent { conferenceId = conferenceId, startTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture) });
        }

        /// <summary>
        /// The record with that id; an unknown id fails the request. Call with conferenceLock held.
        /// </summary>
        private ConferenceRecord KnownConference(string conferenceId)
        {
            ConferenceRecord record;
            if (conferenceId == null || !conferenceRecords.TryGetValue(conferenceId, out record))
            {
                throw new ArgumentException("There is no conference " + conferenceId + ".");
            }
            return record;
        }
    }
}
