/*
 * Checks the life of one observation. One is created for a user with a synchronous notification
 * and an available-presence condition; it must then be listed and reported through
 * onObservationCreated, and after deleteObservation it must no longer be listed. The listener
 * copies the id and the user before setting its event, so once Wait succeeds both fields hold the
 * reported values.
 */
using System;
using System.Linq;
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Xunit;

namespace DelegatesFirst.Tests
{
    [Collection("DesktopClient")]
    public class TellMeWhenTests
    {
        public TellMeWhenTests(DesktopClient client)
        {
        }

        /// <summary>
        /// An observation created is listed and reported with the observed user; deleted, it is
        /// no longer listed.
        /// </summary>
        [Fact]
        public void ObservationIsCreatedListedAndDeleted()
        {
            TellMeWhenDelegate tellMeWhen = TellMeWhenDelegateFactory.getInstance();
            TellMeWhenEvents events = new TellMeWhenEvents();
            tellMeWhen.addTellMeWhenEventListener(events);
            // The expiry is one hour after now in UTC, formatted with a literal trailing Z, so the
            // observation is still live while the test runs.
            string expiry = DateTime.UtcNow.AddHours(1).ToString("yyyy-MM-ddTHH:mm:ssZ");

            string id = tellMeWhen.createObservation("anna.berg", new Notification(NotificationType.SYNCHRONOUS),
                PridaLorUserPresenceState.USER_STATUS_AVAILABLE, expiry);

            // Single fails unless exactly one listed observation carries the id returned by
            // createObservation.
            Observation listed = tellMeWhen.getObservations().Single(o => o.getId() == id);
            Assert.Equal("anna.berg", listed.getObservedUser());
            Assert.True(events.Created.Wait(10000), "no observation created event");
            Assert.Equal(id, events.CreatedId);
            Assert.Equal("anna.berg", events.CreatedUser);

            tellMeWhen.deleteObservation(id);
            // With no observation left the delegate gives null.
            Observation[] left = tellMeWhen.getObservations() ?? new Observation[0];
            Assert.DoesNotContain(id, left.Select(o => o.getId()));
            tellMeWhen.removeTellMeWhenEventListener(events);
        }

        private class TellMeWhenEvents : TellMeWhenEventAdapter
        {
            public readonly ManualResetEventSlim Created = new ManualResetEventSlim(false);
            public string CreatedId;
            public string CreatedUser;

            public override void onObservationCreated(string observationId, string observedUser)
            {
                // Both fields are written before Set, so a thread released by Wait reads the
                // values from this callback.
                CreatedId = observationId;
                CreatedUser = observedUser;
                Created.Set();
            }
        }
    }
}
