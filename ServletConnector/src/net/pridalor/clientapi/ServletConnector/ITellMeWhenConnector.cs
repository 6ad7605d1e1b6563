/*
 * Declares the observation calls a connector user can make: setting, listing, replacing and
 * deleting observations, one by id or all at once.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// What TellMeWhenConnector offers to the users of IxdefenServletConnector; one method a request.
    /// </summary>
    public interface ITellMeWhenConnector
    {
        void DeleteAllObservations();

        void DeleteObservation(string observationId);

        Observation[] GetAllObservations();

        /// <summary>
        /// Builds the observation from its parts; the next overload takes a whole Observation, and
        /// both return a string.
        /// </summary>
        string SetObservation(string observed, string observedImAddress, Trigger trigger, Notification notification, int expireMinutes);

        string SetObservation(Observation observation);

        void UpdateObservation(string observationId, Observation observation);
    }
}
