using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration
{
    public class ConfigurationDelegateFactory
    {
        /// <summary>
        /// The cast throws InvalidCastException if the returned object does not implement
        /// ConfigurationDelegate.
        /// </summary>
        public static ConfigurationDelegate getInstance()
        {
            return (ConfigurationDelegate) AbstractDelegateFactory.getInstance(typeof(ConfigurationDelegate));
        }

        /// <summary>
        /// Private, so the class is used only through its static method.
        /// </summary>
        private ConfigurationDelegateFactory()
        {
        }
    }
}
