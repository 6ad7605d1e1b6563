/*
 * Round-trip tests against one OdcStandIn shared by the class. They check that a reply matches its
 * request's correlation id and that a pushed presence event reaches its handlers, even when one
 * handler unsubscribes during dispatch. They also check that a refused licence surfaces as the
 * typed exception and that an idle pause keeps the connection. The two nested handlers either
 * record the event or remove themselves when it arrives.
 */
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.OptiClient.RemoteControlObjects;
using Xunit;

namespace Sdk.Tests
{
    /// <summary>
    /// The SDK against the stand-in desktop client over the named pipes.
    /// </summary>
    public class PipeRoundTripTests : IClassFixture<OdcStandIn>
    {
        private readonly OdcStandIn odc;

        public PipeRoundTripTests(OdcStandIn odc)
        {
            this.odc = odc;
        }

        [Fact]
        public void RequestGetsTheReplyWithItsCorrelationId()
        {
            // The fixture does not throw when its connection poll times out, so this precondition
            // is checked here.
            Assert.Equal(ConnectionState.CONNECTED, odc.Connection.getConnectionState());
            GetOwnUserIdRequest request = new GetOwnUserIdRequest();

            Reply reply = odc.Delegate.sendRequest(request, null).awaitReply();

            GetOwnUserIdReply ownUserId = Assert.IsType<GetOwnUserIdReply>(reply);
            Assert.Equal(request.correlationId, ownUserId.correlationId);
            Assert.Equal(OdcStandIn.OwnUserId, ownUserId.userId);
        }

        [Fact]
        public void EventPushedByTheDesktopClientReachesTheSubscribedHandler()
        {
            EventRecorder recorder = new EventRecorder();
            odc.Delegate.subscribe(typeof(PresenceInfoChangedEvent), recorder);

            odc.Delegate.sendRequest(new SetPresenceStateRequest { state = 4 }, null).awaitReply();

            Assert.True(recorder.Received.Wait(10000), "no PresenceInfoChangedEvent received");
            Assert.Equal(4, ((PresenceInfoChangedEvent)recorder.Event).status.userStatus);
        }

        [Fact]
        public void HandlerUnsubscribingDuringDispatchLetsTheNextHandlerRun()
        {
            SelfUnsubscriber first = new SelfUnsubscriber(odc.Delegate);
            // Subscription is assigned after subscribe returns; the handler reads it only once an
            // event is dispatched.
            first.Subscription = odc.Delegate.subscribe(typeof(PresenceInfoChangedEvent), first);
            EventRecorder second = new EventRecorder();
            Siemens.NorsaRio.Sdk.Osc.Common.Subscription secondSubscription = odc.Delegate.subscribe(typeof(PresenceInfoChangedEvent), second);
            try
            {
                odc.Delegate.sendRequest(new SetPresenceStateRequest { state = 2 }, null).awaitReply();

                Assert.True(second.Received.Wait(10000), "the handler after the unsubscribing one did not run");
            }
            finally
            {
                // Only the second subscription is removed here; the first removes itself in its
                // handler.
                odc.Delegate.unsubscribe(secondSubscription);
            }
        }

        [Fact]
        public void RefusedLicenceRequestIsThrownAsTheTypedSdkException()
        {
            Assert.Throws<SDKNotAuthorizedException>(
                () => odc.Delegate.sendRequest(new GetLicenseRequest { productName = "HiPathPridalor" }, null).awaitReply());
        }

        /// <summary>
        /// The pipe managers' idle cleanup (PIPE_MAX_STUFFED_TIME, 5 s) must not end a connection
        /// that is only waiting for the next message: the heartbeat comes every 3 minutes.
        /// </summary>
        [Fact]
        public void ConnectionIdleLongerThanTheStuffedPipeTimeStillCarriesRequests()
        {
            // 7000 ms is past the 5 s idle cleanup but well under the 3-minute heartbeat, so no
            // message crosses the pipe in the meantime.
            Thread.Sleep(7000);

            Reply reply = odc.Delegate.sendRequest(new GetOwnUserIdRequest(), null).awaitReply();

            Assert.IsType<GetOwnUserIdReply>(reply);
        }

        private class SelfUnsubscriber : Siemens.NorsaRio.Sdk.Osc.Common.EventHandler
        {
            private readonly PresenceTestDelegate owner;
            public Siemens.NorsaRio.Sdk.Osc.Common.Subscription Subscription;

            public SelfUnsubscriber(PresenceTestDelegate owner)
            {
                this.owner = owner;
            }

            public void handleEvent(Event evt)
            {
                // This unsubscribes from inside dispatch; the second handler must still run
                // afterwards.
                owner.unsubscribe(Subscription);
            }
        }

        private class EventRecorder : Siemens.NorsaRio.Sdk.Osc.Common.EventHandler
        {
            public readonly ManualResetEventSlim Received = new ManualResetEventSlim(false);
            public Event Event;

            public void handleEvent(Event evt)
            {
                // Event is stored before Set, so a reader returning from Wait sees it; once
                // signalled, the event stays set.
                Event = evt;
                Received.Set();
            }
        }
    }
}
