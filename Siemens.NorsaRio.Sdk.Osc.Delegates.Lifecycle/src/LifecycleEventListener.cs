using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    /// <summary>
    /// Push notifications for state changes, registered through addLifecycleEventListener, as
    /// distinct from the request replies in LifecycleCallbackListener.
    /// </summary>
    public interface LifecycleEventListener
    {
        /// <summary>
		/// Lifecycle event, client disconnection and connection also callbacked
		/// </summary>
        void onConnectionStatusChanged(ConnectionStatus status);

        /// <summary>
        /// Callback for subsystem status change
        /// </summary>
        void onComponentInfoChanged(ComponentInfo[] infos);

        /// <summary>
        /// Callback for status update of any indicator on OSC Core's icon task area.
        /// </summary>
        void onIndicatorChanged(IndicatorInfo[] indicators);

        /// <summary>
        /// Callback for ip address change
        /// </summary>
        void onIPAddressListChanged(string[] ipAddressList);

        /// <summary>
        /// Callback for change of clients connected
        /// </summary>
        void onClientsConnectedChanged(int count);

        /// <summary>
        /// true means the service is in limited mode; compare
        /// LimitedModeStatus.DISCONNECTED_LIMITEDMODE for the polled form.
        /// </summary>
        void onLimitedModeStatusChanged(bool limitedMode);

        /// <summary>
        /// Raised when the web-client address or its authentication token changes.
        /// </summary>
        void onAuthenticationAddressChanged(WebClientAddressInfo addressInfo);
    }

    /// <summary>
    /// Every method is an empty virtual, so subclasses override only the events they handle.
    /// </summary>
    public class LifecycleEventAdapter : LifecycleEventListener
    {
        public virtual void onConnectionStatusChanged(ConnectionStatus status)
        {
        }

        public virtual void onComponentInfoChanged(ComponentInfo[] infos)
        {
        }

        public virtual void onIndicatorChanged(IndicatorInfo[] indicators)
        {
        }

        public virtual void onIPAddressListChanged(string[] ipAddressList)
        {
        }

        public virtual void onClientsConnectedChanged(int count)
        {
        }

        public virtual void onLimitedModeStatusChanged(bool limitedMode)
        {
        }

        public virtual void onAuthenticationAddressChanged(WebClientAddressInfo addressInfo)
        {
        }
    }
}
