using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen
{
    /// <summary>
    /// This class represents the base object class for all the Observation data objects.
    /// This class simply returns the observation ID, observedobject or user and the 
    /// notification parameters of the observation.This class does not directly get
    /// exposed to the user of the SDK as it is not instantiable.
    /// </summary>
    public class Observation
    {
        /// <summary>
        /// The expiry is held as text and parsed only in getExpiryDate.
        /// </summary>
        private string observationIdField;
        private string observedUserField;
        private NotificationType notificationTypeField;
        private string expiryTimeField;
        // Class constructor
        internal Observation(string observationId, string observedUser,
            NotificationType notificationType, string expiryTime)
        {
            this.observationIdField = observationId;
            this.observedUserField = observedUser;
            this.notificationTypeField = notificationType;
            this.expiryTimeField = expiryTime;

        }
        /// <summary>
        /// This interface returns observation id associated with the newly created observation.
        /// </summary>
        /// <returns>Observation id which gets created for the new observation.
        /// </returns>
        public string getId()
        {
            return this.observationIdField;
        }

        /// <summary>
        /// This method returns the observedUser of the observation id 
        /// </summary>
        /// <returns>This method returns observedUser for eachobservation ID</returns>
        public string getObservedUser()
        {
            return this.observedUserField;
        }

        /// <summary>
        /// This method returns the notification type like email,popup notification, call notification 
        /// </summary>
        /// <returns>This method returns notification type for each observation id</returns>
        public NotificationType getNotificationType()
        {
            return this.notificationTypeField;
        }
        /// <summary>
        /// This interface returns the expiry time of the observation based on observation id.
        /// Expiry time defines the duration of observation until it gets deleted automatically
        /// if the observation condition is not reached.
        /// </summary>
        /// <returns>Observation Expiry Time</returns>
        public string getExpiryTime()
        {
            return this.expiryTimeField;
        }

        /// <summary>
        /// This API returns Observation Expiry date.This is
        /// calculated by adding number of milliseconds to current
        /// time.
        /// </summary>
        /// <returns>Expiry date of observation </returns>
        public string getExpiryDate()
        {
            try
            {
                // "{0:f}" is the full date with short time, in the current culture.
                string formattedDate = "{0:f}";
                DateTime actual = DateTime.Now;
                // Int64.Parse accepts only a whole number of milliseconds.
                return (string.Format(formattedDate, actual.AddMilliseconds(Int64.Parse(this.expiryTimeField))));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Only the id decides equality, so subclasses with the same id can be equal from this
        /// side.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ((obj is Observation) && (this.observationIdField== ((Observation)obj).getId())) ? true : false;

        }
        /// <summary>
        /// Matches Equals by hashing the id. A null id throws.
        /// </summary>
        public override int GetHashCode()
        {
            return this.observationIdField.GetHashCode();
        }

        override public string ToString()
        {
            // Throws if the observed user is null, because ToString is called on it.
            return "<Observation Identifier=\"" + this.observationIdField
                + "\" Observed User=\"" + this.observedUserField.ToString()
                + "\" Notification Type=\"" + this.notificationTypeField.ToString()
                + "\" Exiry Time/Date=\"" + this.expiryTimeField + "\" /Observation>\n";

        }


    }
}
