/*
 * Tests, against the shared desktop client, that its own presence state and note are read back and
 * reported, and that a subscription and two preferences are kept. PresenceEvents records the last
 * presence event and sets a reset event once an event carries the expected note.
 */
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Xunit;

namespace DelegatesFirst.Tests
{
    [Collection("DesktopClient")]
    public class PresenceTests
    {
        public PresenceTests(DesktopClient client)
        {
        }

        /// <summary>
        /// Own state and note are set, read back, and each change comes back as a presence event.
        /// </summary>
        [Fact]
        public void OwnPresenceSetIsReadBackAndReported()
        {
            PresenceDelegate presence = PresenceDelegateFactory.getInstance();
            // The expected note is given up front, so only an event carrying it releases the wait
            // below.
            PresenceEvents events = new PresenceEvents("In the lab");
            presence.addPresenceEventListener(events);

            // The state is set before the note, so an event carrying the note arrives no earlier
            // than the state change.
            presence.setPresenceState(PridaLorUserPresenceState.USER_STATUS_BUSY);
            presence.setNote("In the lab");

            UserPresenceInfo info = presence.getPresenceInfo();
            Assert.Equal(PridaLorUserPresenceState.USER_STATUS_BUSY_ID, info.getUserPresenceStatus().getID());
            Assert.Equal("In the lab", info.getNote());
            Assert.True(events.NoteReported.Wait(10000), "no presence event with the note");
            // Last is the latest event received, which may be later than the one that carried the
            // note.
            Assert.Equal(PridaLorUserPresenceState.USER_STATUS_BUSY_ID, events.Last.getUserPresenceStatus().getID());
            presence.removePresenceEventListener(events);
        }

        /// <summary>
        /// A subscription sent is listed under its status; the preferences set are read back.
        /// </summary>
        [Fact]
        public void SubscriptionAndPreferencesAreKept()
        {
            PresenceDelegate presence = PresenceDelegateFactory.getInstance();

            presence.subscribe("anna.berg");
            presence.setUserPreferenceSubscription(SubscriptionPreference.OnlyIfSubscribed);
            presence.setUserPreferenceMaxCalls(3);

            // Single fails if any other Subscribe-status subscription is already held by the
            // shared client, not only when this one is missing.
            Subscription sent = Assert.Single(presence.getTransmittedSubscriptions(SubscriptionStatus.Subscribe));
            Assert.Equal("anna.berg", sent.getuserId());
            Assert.Equal(SubscriptionPreference.OnlyIfSubscribed, presence.getUserPreferenceSubscription());
            // The value set above, 3, must come back unchanged.
            Assert.Equal(3, presence.getUserPreferenceMaxCalls());
        }

        private class PresenceEvents : PresenceEventAdapter
        {
            private readonly string note;
            public readonly ManualResetEventSlim NoteReported = new ManualResetEventSlim(false);
            public UserPresenceInfo Last;

            public PresenceEvents(string note)
            {
                this.note = note;
            }

            /// <summary>
            /// Events can arrive on a thread other than the test's; Last is overwritten each time,
            /// and the reset event is set only on a match.
            /// </summary>
            public override void onPresenceInfoChanged(UserPresenceInfo info)
            {
                Last = info;
                // Compares the strings by value, so any event whose note is exactly the expected
                // one sets the event.
                if (info.getNote() == note)
                {
                    NoteReported.Set();
                }
            }
        }
    }
}
