/*
 * Defines the SDKException subtype for configuration delegate errors, with empty, message and
 * message-plus-inner constructors.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration
{
    public class ConfigurationDelegateException : SDKException
    {
        public ConfigurationDelegateException()
        {
        }

        public ConfigurationDelegateException(string message) : base(message)
        {
        }

        public ConfigurationDelegateException(string message, System.Exception inner) : base(message, inner)
        {
        }
	}
}
