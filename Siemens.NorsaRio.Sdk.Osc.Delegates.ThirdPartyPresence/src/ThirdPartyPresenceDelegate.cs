using Siemens.NorsaRio.Sdk.Osc.Common;


namespace Siemens.NorsaRio.Sdk.Osc.Delegates.ThirdPartyPresence 
{
    public class ThirdPartyPresenceDelegateFactory
    {
        public static ThirdPartyPresenceDelegate getInstance()
        {
            // The cast throws InvalidCastException if the registered object does not implement
            // ThirdPartyPresenceDelegate; a null result passes through the cast unchanged.
            return (ThirdPartyPresenceDelegate)AbstractDelegateFactory.getInstance(typeof(ThirdPartyPresenceDelegate));
        }

        /// <summary>
        /// Private so the factory is only used through the static getInstance.
        /// </summary>
        private ThirdPartyPresenceDelegateFactory()
        {
        }
    }

    /// <summary>
    /// Interface to implement Third Party Presence Sender Switchboard Hook
    /// </summary>
    public interface ThirdPartyPresenceDelegate
    {
        /// <summary>
        /// This method is called to set Presence when the client connects to the third party client
        /// </summary>
        /// <param name="status"></param>
        void setPresenceStatus(string status);

        /// <summary>
        /// Reports whether the do-not-disturb state is on.
        /// </summary>
        bool IsDdnStatus();
    }
}
