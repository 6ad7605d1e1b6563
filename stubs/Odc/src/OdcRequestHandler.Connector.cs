// Stands in for the desktop client ODC: the answers to the requests of PridaLor.Connector's RCA client (conferences, presence, limited mode).
using System;
using System.Collections.Generic;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// The conferences the stand-in holds for its user, keyed by conference id, and the presence
    /// states it offers. A conference keeps the id and creator the stand-in gave it; an update
    /// replaces everything else.
    /// </summary>
    public partial class OdcRequestHandler
    {
        /// <summary>
        /// The presence states the user can choose (OSC codes: available, unavailable, do not
        /// disturb, be right back, busy, in a meeting).
        /// </summary>
        private const string AVAILABLE_PRESENCE_STATES = "10,3,1,2,4,5";

        private readonly Dictionary<string, ConferenceData> servletConferences = new Dictionary<string, ConferenceData>();
        private int lastServletConferenceNumber = 0;

        /// <summary>
        /// Whether the stand-in serves in limited mode (its console command "limited on").
        /// </summary>
        private Reply Answer(GetLimitedModeServiceStatusRequest request)
        {
            return new GetLimitedModeServiceStatusReply { connected = state.LimitedMode };
        }

        private Reply Answer(GetDeploymentModeRequest request)
        {
            return new GetDeploymentModeReply { deploymentMode = DeploymentMode.LSC, availablePresenceStates = AVAILABLE_PRESENCE_STATES };
        }

        private Reply Answer(GetPresenceInfoRequest request)
        {
            return new GetPresenceInfoReply { status = state.CopyOfPresence() };
        }

        /// <summary>
        /// Stores the conference under a new id, created by the own user unless another creator is
        /// named, and prepared (not yet running).
        /// </summary>
        private Reply Answer(CreateConferenceServletRequest request)
        {
            ConferenceData conference = request.conferenceData;
            if (conference == null)
            {
                throw new ArgumentException("no conference data");
            }
            lock (state.Lock)
            {
                conference.conferenceId = "conf-" + (++lastServletConferenceNumber);
                if (conference.creator == null || string.IsNullOrEmpty(conference.creator.userId))
                {
                    conference.creator = new UserInfo { userId = state.OwnUserId };
                }
                conference.state = ConferenceStateServlet.Prepared;
                servletConferences[conference.conferenceId] = conference;
            }
            return new CreateConferenceServletReply { conferenceData = conference };
        }

        private Reply Answer(GetConferenceByIdRequest request)
        {
            return new GetConferenceByIdReply { conferenceData = FindServletConference(request.conferenceId) };
        }

        private Reply Answer(SnapshotConferenceRequest request)
        {
            return new SnapshotConferenceReply { conferenceData = FindServletConference(request.conferenceId) };
        }

        private Reply Answer(UpdateConferenceRequest request)
        {
            ConferenceData update = request.conferenceData;
            if (update == null)
            {
                throw new ArgumentException("no conference data");
            }
            lock (state.Lock)
            {
                ConferenceData stored = FindServletConference(request.conferenceId);
                update.conferenceId = stored.conferenceId;
                update.creator = stored.creator;
                if (update.state == null)
                {
                    update.state = stored.state;
                }
                servletConferences[stored.conferenceId] = update;
            }
            return new UpdateConferenceReply { conferenceData = update };
        }

        private Reply Answer(DeleteConferenceServletRequest request)
        {
            lock (state.Lock)
            {
                return new DeleteConferenceServletReply { result = request.conferenceId != null && servletConferences.Remove(request.conferenceId) };
            }
        }

        /// <summary>
        /// An unknown id is answered with an error reply.
        /// </summary>
        private ConferenceData FindServletConference(string conferenceId)
        {
            lock (state.Lock)
            {
                ConferenceData conference;
                if (conferenceId == null || !servletConferences.TryGetValue(conferenceId, out conference))
                {
                    throw new KeyNotFoundException("no conference " + conferenceId);
                }
                return conference;
            }
        }
    }
}
