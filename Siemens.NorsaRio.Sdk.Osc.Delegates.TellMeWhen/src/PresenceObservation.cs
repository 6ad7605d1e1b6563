/*
 * Models a tell-me-when observation whose condition is a user presence state, adding that state to
 * the fields kept by the Observation base. Identity is the observation id alone, so two instances
 * that watch different presence states but share an id are equal and hash alike.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen
{
    public class PresenceObservation : Observation
    {
        private UserPresenceState presenceStateField;

        public PresenceObservation(string observationId, string observedUser, NotificationType notificationType,
            UserPresenceState presenceState, string expiryTime) : base(observationId, observedUser, notificationType, expiryTime)
        {
            presenceStateField = presenceState;
        }

        public UserPresenceState getPresenceState()
        {
            return presenceStateField;
        }

        public override bool Equals(object obj)
        {
            if (obj is PresenceObservation &&
                this.getId() == ((PresenceObservation) obj).getId())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hashes the id to stay consistent with Equals; a null id makes this call throw a
        /// NullReferenceException.
        /// </summary>
        public override int GetHashCode()
        {
            return this.getId().GetHashCode();
        }

        override public string ToString()
        {
            return "<PresenceObservation>\n" +
                "\" Identifier=\"" + this.getId() + "\" Observed User=\"" + this.getObservedUser() + "\" Notification Type=\"" +
                this.getNotificationType().ToString() + "\" User Presence State=\"" + this.presenceStateField.ToString() + "\" Exiry Time/Date=\"" +
                this.getExpiryTime() + "\" " + "</PresenceObservation>\n";

        }
    }
}
