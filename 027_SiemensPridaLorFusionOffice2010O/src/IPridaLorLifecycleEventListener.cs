namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    /// <summary>
    /// This interface declares a function that will be called when the PridaLor status is changed
    /// </summary>
    public interface IPridaLorLifecycleEventListener
    {
        /// <summary>
        /// Called when PridaLor is available
        /// </summary>
        void onPridaLorAvailable();

        /// <summary>
        /// Called when PridaLor is not available
        /// </summary>
        void onPridaLorUnavailable();

        /// <summary>
        /// Called when Limited mode status is changed
        /// </summary>
        void onLimitedModeChangedStatus();
    }
}
