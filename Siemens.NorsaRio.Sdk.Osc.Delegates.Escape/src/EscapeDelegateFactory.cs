using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Escape
{

    /// <summary>
    /// Factory class to get the escape delegate implementation.
    /// </summary>
    public class EscapeDelegateFactory
    {
        /// <summary>
        /// This method returns an instance of the escape delegate.
        /// </summary>
        /// <returns>Escape delegate instance.</returns>
        public static EscapeDelegate getInstance()
        {
            // The cast throws InvalidCastException if the returned object does not implement
            // EscapeDelegate, while a null result passes through as null.
            return (EscapeDelegate)AbstractDelegateFactory.getInstance(typeof(EscapeDelegate));
        }

        /// <summary>
        /// Hidden constructor, not used.
        /// </summary>
        private EscapeDelegateFactory()
        {
            // Do nothing
        }
    } // End of the class
} // End of the package
