namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    /// <summary>
    /// The ConfigurationChangedListener interface define the required interface
    /// for the observer pattern event distribution.
    /// </summary>
    public interface ConfigurationChangedListener
    {
        /// <summary>
        /// The onConfigurationChanged interface to be called in the case of
        /// changes in the data situation.
        /// </summary>
        void onConfigurationChanged();
    }
}
