/*
 * Implements every BComEventListener method as an empty virtual method, so a subclass overrides
 * only the connection events it cares about and ignores the rest. Each method receives the
 * Connection the event concerns; the adapter keeps no state and does nothing with it.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.BCom
{
    public class BComEventAdapter : BComEventListener
    {
        public virtual void onAlerting(Connection connection) { }

        public virtual void onBusy(Connection connection) { }

        public virtual void onConnected(Connection connection) { }

        public virtual void onFailed(Connection connection) { }

        public virtual void onDialTone(Connection connection) { }

        public virtual void onHeld(Connection connection) { }

        public virtual void onRingback(Connection connection) { }

        public virtual void onTransferPending(Connection connection) { }

        public virtual void onMoved(Connection connection) { }

        public virtual void onDisplayInfoChanged(Connection connection) { }

        public virtual void onInitiated(Connection connection) { }

        public virtual void onTerminated(Connection connection) { }
    }
}
