/*
 * Declares the tell-me-when operations: creating an observation on a user's presence state or
 * media state, deleting one by id, listing current ones, and registering event listeners. Each
 * operation comes in three forms, plain, with RequestParams, and with a TellMeWhenCallbackListener
 * plus RequestParams; the listener form returns nothing, so its id, observations or failure reach
 * the caller only through the listener.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen
{
    public interface TellMeWhenDelegate
    {
        /// <summary>
        /// expiryTime is a string; Observation.getExpiryDate reads such a value as a millisecond
        /// count added to the current time.
        /// </summary>
        string createObservation(string userId, Notification notification,
           UserPresenceState presenceState, string expiryTime);

        string createObservation(string userId, Notification notification,
            UserPresenceState presenceState, string expiryTime,
            RequestParams reqParams);

        void createObservation(string userId, Notification notification,
            UserPresenceState presenceState, string expiryTime,
            TellMeWhenCallbackListener listener,
            RequestParams reqParams);

        string createObservation(string userId, Notification notification,
            MediaState mediaState, string expiryTime);

        string createObservation(string userId, Notification notification,
            MediaState mediaState, string expiryTime,
            RequestParams reqParams);

        void createObservation(string userId, Notification notification,
            MediaState mediaState, string expiryTime,
            TellMeWhenCallbackListener listener,
            RequestParams reqParams);

        void deleteObservation(string observationId);

        void deleteObservation(string observationId,
            RequestParams reqParams);

        void deleteObservation(string observationId,
            TellMeWhenCallbackListener listener,
            RequestParams reqParams);

        Observation[] getObservations();

        Observation[] getObservations(RequestParams reqParams);

        void getObservations(TellMeWhenCallbackListener listener,
            RequestParams reqParams);

        /// <summary>
        /// Event listeners receive created, expired and condition-met events.
        /// </summary>
        void addTellMeWhenEventListener(TellMeWhenEventListener listener);

        void removeTellMeWhenEventListener(TellMeWhenEventListener listener);
    }
}
