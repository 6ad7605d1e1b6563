// Stands in for the desktop client ODC: the in-memory state its answers are computed from.
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// What the stand-in knows about its user. Requests read and change it; a change of the own
    /// presence is pushed to every client as an event.
    /// </summary>
    public partial class OdcState
    {
        private readonly object stateLock = new object();
        private int eventSequenceNumber = 0;

        public OdcState(string ownUserId)
        {
            OwnUserId = ownUserId;
            Presence = new PresenceStatus();
        }

        public string OwnUserId { get; set; }

        /// <summary>
        /// Whether the client has lost its UC server and serves in limited mode.
        /// </summary>
        public bool LimitedMode { get; set; }

        /// <summary>
        /// The own presence: state, note, location and time zone.
        /// </summary>
        public PresenceStatus Presence { get; private set; }

        public object Lock
        {
            get { return stateLock; }
        }

        /// <summary>
        /// Numbers the events sent, starting with 1.
        /// </summary>
        public int NextEventSequenceNumber()
        {
            lock (stateLock)
            {
                return ++eventSequenceNumber;
            }
        }

        /// <summary>
        /// A copy of the own presence, so an event does not change with later requests.
        /// </summary>
        public PresenceStatus CopyOfPresence()
        {
            lock (stateLock)
            {
                return new PresenceStatus
                {
                    userStatus = Presence.userStatus,
                    note = Presence.note,
                    location = Presence.location,
                    timezone = Presence.timezone
                };
            }
        }
    }
}
