using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    /// <summary>
    /// This interface declares functions that will be called when the indicator is changed
    /// </summary>
    public interface IIndicatorChangedEventListener
    {
        /// <summary>
        /// Called when the indicator is changed. 
        /// </summary>
        /// <param name="infos"></param>
        void onComponentInfoChanged(ComponentInfo[] infos);

        /// <summary>
        /// Called when the indicator is changed. 
        /// </summary>
        /// <param name="infos"></param>
        void onIndicatorChanged(IndicatorInfo[] infos); 
    }
}
