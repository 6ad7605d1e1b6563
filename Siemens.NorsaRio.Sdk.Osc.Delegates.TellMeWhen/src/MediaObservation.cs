/*
 * Models a tell-me-when observation whose condition is a media state, adding that state to the id,
 * observed user, notification type and expiry time kept by the Observation base. Identity rests on
 * the observation id alone: equality and hashing both read getId(), so the media state and the
 * other fields play no part.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen
{
    public class MediaObservation : Observation
    {
        private MediaState mediaStateField;

        public MediaObservation(string observationId, string observedUser, NotificationType notificationType,
            MediaState mediaState, string expiryTime) : base(observationId, observedUser, notificationType, expiryTime)
        {
            mediaStateField = mediaState;
        }

        public MediaState getMediaState()
        {
            return mediaStateField;
        }

        /// <summary>
        /// Only another MediaObservation with an equal id string, compared by value, matches; a
        /// plain Observation with the same id does not.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MediaObservation &&
                this.getId() == ((MediaObservation) obj).getId())
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return this.getId().GetHashCode();
        }

        override public string ToString()
        {
            return "<MediaObservation>\n" +
                "\" Identifier=\"" + this.getId() + "\" Observed User=\"" + this.getObservedUser() + "\" Notification Type=\"" +
                this.getNotificationType().ToString() + "\" Media State=\"" + this.mediaStateField.ToString() + "\" Exiry Time/Date=\"" +
                this.getExpiryTime() + "\" " + "</MediaObservation>\n";

        }
    }
}
