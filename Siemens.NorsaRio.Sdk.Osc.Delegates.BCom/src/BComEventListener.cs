/*
 * Declares one callback per connection state change, each receiving the affected Connection; the
 * twelve method names match the ConnectionEventType values other than TYPE_ALL and TYPE_NONE.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.BCom
{
	public interface BComEventListener
	{

		void onAlerting(Connection connection);

		void onBusy(Connection connection);

		void onConnected(Connection connection);

		void onFailed(Connection connection);

		void onDialTone(Connection connection);

		void onHeld(Connection connection);

		void onRingback(Connection connection);

		void onTransferPending(Connection connection);

		void onMoved(Connection connection);

		void onDisplayInfoChanged(Connection connection);

		void onInitiated(Connection connection);

		void onTerminated(Connection connection);

	}
}
