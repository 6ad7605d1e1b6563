/*
 * Holds four presence settings: the away delay, the busy call count, the roster subscription mode
 * and whether requests are reciprocated. Each setting is marked DONT_STORE for serialization. Each
 * setter assigns only when the value differs, which gives the same result as a plain assignment.
 */
using static Siemens.OptiClient.PresenceService.Roster;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SharedServices.Params
{
    public class Presence
    {
        /// <summary>
        /// Defaults: away delay 0, busy calls 1, the subscription mode enum's zero value, and
        /// reciprocation on.
        /// </summary>
        private int m_iAwayDelay;
        private int m_iBusyCalls = 1;
        private SubscriptionModes m_eSubscriptionMode;
        private bool m_bReciprocateRequests = true;

        [Serialization.Serialize(StorageRelevancy.DONT_STORE)]
        public int AwayDelay
        {
            get
            {
                return m_iAwayDelay;
            }
            set
            {
                if (m_iAwayDelay != value)
                {
                    m_iAwayDelay = value;
                }
            }
        }

        [Serialization.Serialize(StorageRelevancy.DONT_STORE)]
        public int BusyCalls
        {
            get
            {
                return m_iBusyCalls;
            }
            set
            {
                if (m_iBusyCalls != value)
                {
                    m_iBusyCalls = value;
                }
            }
        }

        [Serialization.Serialize(StorageRelevancy.DONT_STORE)]
        public SubscriptionModes SubscriptionMode
        {
            get
            {
                return m_eSubscriptionMode;
            }
            set
            {
                if (m_eSubscriptionMode != value)
                {
                    m_eSubscriptionMode = value;
                }
            }
        }

        [Serialization.Serialize(StorageRelevancy.DONT_STORE)]
        public bool ReciprocateRequests
        {
            get
            {
                return m_bReciprocateRequests;
            }
            set
            {
                if (m_bReciprocateRequests != value)
                {
                    m_bReciprocateRequests = value;
                }
            }
        }
    }
}
