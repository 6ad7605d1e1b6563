/*
 * Maps observation operations onto the servlet's "tellmewhen" paths: listing all observations,
 * creating, updating, deleting one and deleting all. Each method forwards to the shared
 * WebRequestHandler and writes its exit trace in finally. Creating an observation must end in a
 * CreatedException whose Location path ends in the new id. An empty listing reported as a
 * NoContentException is turned into an empty array.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

using ServletConnector.Exceptions;

using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    public class TellMeWhenConnector : ITellMeWhenConnector
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly WebRequestHandler _reqHandler;

        public TellMeWhenConnector(WebRequestHandler reqHandler)
        {
            _reqHandler = reqHandler;
        }

        public void DeleteAllObservations()
        {
            Logger.Trace(">>> DeleteAllObservations");

            try
            {
                // DELETE on the collection path removes all observations; DeleteObservation
                // instead targets tellmewhen/id/{id}.
                _reqHandler.TriggerDeleteRequestStringResponse("tellmewhen");
            }
            finally
            {
                Logger.Trace("<<< DeleteAllObservations");
            }
        }

        public void DeleteObservation(string observationId)
        {
            Logger.Trace(">>> DeleteObservation <{0}>", observationId);

            try
            {
                _reqHandler.TriggerDeleteRequestStringResponse("tellmewhen/id/" + observationId);
            }
            finally
            {
                Logger.Trace("<<< DeleteObservation <{0}>", observationId);
            }
        }

        public Observation[] GetAllObservations()
        {
            Logger.Trace(">>> GetAllObservations");

            string response = "";

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("tellmewhen");

                // Json.NET failures are rewrapped with the raw reply text, as in the other
                // connectors.
                return (Observation[])JsonConvert.DeserializeObject(response, typeof(Observation[]));
            }
            catch (JsonException e)
            {
                var msg =
                    String.Format("JsonException occured when trying to deserialize <{0}> to Observation[]: <{1}>",
                        response, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            catch (NoContentException)
            {
                // An empty listing yields a zero-length array rather than an exception. The exit
                // trace then shows response as "".
                return new Observation[] {};
            }
            finally
            {
                Logger.Trace("<<< GetAllObservations -> <{0}>", response);
            }
        }

        public string SetObservation(string observed, string observedImAddress, Trigger trigger,
            Notification notification, int expireMinutes)
        {
            // Packs the five values into an Observation and delegates, so the returned id and any
            // exceptions come from the overload below.
            return SetObservation(new Observation
            {
                Observed = observed,
                ObservedImAddress = observedImAddress,
                Trigger = trigger,
                Notification = notification,
                ExpireMinutes = expireMinutes
            });
        }

        public string SetObservation(Observation observation)
        {
            Logger.Trace(">>> SetObservation");

            string observationId = "";

            try
            {
                _reqHandler.TriggerPostRequestStringResponse("tellmewhen", observation);

                // Reached only if the POST returns normally, which counts as failure here. Unlike
                // AddRuleCard and CreateTeam, a missing creation signal throws instead of
                // returning an empty id.
                var msg = "Observation could not be set";
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg);
            }
            catch (CreatedException ce)
            {
                if (ce.GetLocation() == null ||
                    string.IsNullOrEmpty(ce.GetLocation().AbsolutePath))
                {
                    throw new IxdefenServletConnectorException("Observation was set but it's location is missing");
                }

                // Takes the last Location path segment: a path ending in /17 yields "17".
                observationId = ce.GetLocation().AbsolutePath.Split('/').Last();
            }
            finally
            {
                Logger.Trace("<<< SetObservation -> <{0}>", observationId);
            }

            return observationId;
        }

        public void UpdateObservation(string observationId, Observation observation)
        {
            Logger.Trace(">>> UpdateObservation <{0}>", observationId);

            try
            {
                // PUTs to the same id path that DeleteObservation deletes, with the observation as
                // the body.
                _reqHandler.TriggerPutRequestStringResponse(
                    "tellmewhen/id/" + observationId, observation);
            }
            finally
            {
                Logger.Trace("<<< UpdateObservation <{0}>", observationId);
            }
        }
    }
}
