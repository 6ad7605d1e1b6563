using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    /// <summary>
    /// Listener for updates to platform components and status indicators; each call passes the
    /// current set as an array.
    /// </summary>
    public interface IIndicatorChangedEventListener
    {
        void onComponentInfoChanged(ComponentInfo[] infos);
        void onIndicatorChanged(IndicatorInfo[] infos);
    }

    /// <summary>
    /// Extends the lifecycle listener with a login-change callback, so one implementer receives all
    /// four events.
    /// </summary>
    public interface IPridaLorLifecycleEventListenerEx : IPridaLorLifecycleEventListener
    {
        /// <summary>
        /// Called when the login state changes; no data is passed, so the implementer must query
        /// the current state itself.
        /// </summary>
        void onAutenthicationChanged();
    }

    public interface IPridaLorLifecycleEventListener
    {
        /// <summary>
        /// Called by the PridaLor Platform on startup/activation of the whole UC feature
        /// </summary>
        void onPridaLorAvailable();
        /// <summary>
        /// Called by the PridaLor Platform on stop/deactivation of the whole UC feature
        /// </summary>
        void onPridaLorUnavailable();
        /// <summary>
        /// Called by the PridaLor Platform on limited mode change.
        /// </summary>
        void onLimitedModeChangedStatus();
    }
}
