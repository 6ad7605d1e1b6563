/*
 * Checks that setting the client's single mobile device as the preferred target for incoming and
 * outgoing calls is read back and reported to a listener. The listener keeps the last
 * PreferredTarget it was given and sets a ManualResetEventSlim, so the test can wait for the
 * callback from another thread.
 */
using System.Linq;
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using Xunit;

namespace DelegatesFirst.Tests
{
    [Collection("DesktopClient")]
    public class TargetTests
    {
        public TargetTests(DesktopClient client)
        {
        }

        /// <summary>
        /// The preferred target set is one of the client's devices; it is read back and reported.
        /// </summary>
        [Fact]
        public void PreferredTargetSetIsReadBackAndReported()
        {
            TargetDelegate target = TargetDelegateFactory.getInstance();
            TargetEvents events = new TargetEvents();
            target.addTargetEventListener(events);

            // Single throws unless exactly one device has type MOBILE, so a client with no mobile
            // device or with several fails the test here.
            Device mobile = target.getTargets().getDevices().Single(d => d.getType() == DeviceType.MOBILE);
            // The same device id is given as both the incoming and the outgoing target, each with
            // true, so both ids can be checked below.
            target.setPreferredTarget(new PreferredTarget(mobile.getID(), true, mobile.getID(), true));

            PreferredTarget preferred = target.getPreferredTarget();
            Assert.Equal(mobile.getID(), preferred.getIncomingTargetID());
            Assert.Equal(mobile.getID(), preferred.getOutgoingTargetID());
            Assert.True(events.Changed.Wait(10000), "no preferred target event");
            Assert.Equal(mobile.getID(), events.Last.getIncomingTargetID());
            target.removeTargetEventListener(events);
        }

        private class TargetEvents : TargetEventAdapter
        {
            public readonly ManualResetEventSlim Changed = new ManualResetEventSlim(false);
            public PreferredTarget Last;

            public override void onPreferredTargetChanged(PreferredTarget preferredTarget)
            {
                Last = preferredTarget;
                Changed.Set();
            }
        }
    }
}
