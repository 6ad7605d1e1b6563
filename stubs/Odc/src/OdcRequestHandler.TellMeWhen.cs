// Stands in for the desktop client ODC: the answers to the SDK's tell-me-when requests (observations: create, list, delete).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// The user's observations ("tell me when this user is available"), in creation order. A new
    /// observation is pushed to every client as an ObservationCreatedEvent, a deleted one as an
    /// ObservationDeletedEvent, and one found past its expiry date is dropped with an
    /// ObservationExpiredEvent.
    /// </summary>
    public partial class OdcRequestHandler
    {
        private readonly List<Observation> observations = new List<Observation>();
        private int lastObservationNumber = 0;

        private Reply Answer(CreateUserPresenceBasedObservationRequest request)
        {
            Observation observation = new Observation
            {
                user = ObservedUser(request.address),
                notificationType = request.notificationType,
                userPresence = request.userPresenceStateToEnter,
                expiryDate = request.expiryDate
            };
            return new CreateObservationReply { observationId = AddObservation(observation) };
        }

        private Reply Answer(CreateMediaPresenceBasedObservationRequest request)
        {
            Observation observation = new Observation
            {
                user = ObservedUser(request.address),
                notificationType = request.notificationType,
                mediaPresence = request.mediaPresenceStateToEnter,
                expiryDate = request.expiryDate
            };
            return new CreateObservationReply { observationId = AddObservation(observation) };
        }

        private Reply Answer(GetObservationsRequest request)
        {
            DropExpiredObservations();
            lock (state.Lock)
            {
                return new GetObservationsReply { observations = observations.ToArray() };
            }
        }

        /// <summary>
        /// An unknown observation id is answered with an error reply.
        /// </summary>
        private Reply Answer(DeleteObservationRequest request)
        {
            lock (state.Lock)
            {
                if (observations.RemoveAll(o => o.observatioId == request.observationId) == 0)
                {
                    throw new KeyNotFoundException("no observation " + request.observationId);
                }
            }
            SendEvent(new ObservationDeletedEvent());
            return new DeleteObservationReply();
        }

        /// <summary>
        /// The user of the directory with the address's user id, or a user known only by that id.
        /// </summary>
        private User ObservedUser(Address address)
        {
            if (address == null || string.IsNullOrEmpty(address.name))
            {
                throw new ArgumentException("no user to observe");
            }
            DirectoryEntry entry = Directory.FirstOrDefault(e => e.User.userID == address.name);
            return entry != null ? entry.User : new User { userID = address.name, displayName = address.name };
        }

        private string AddObservation(Observation observation)
        {
            lock (state.Lock)
            {
                observation.observatioId = "obs-" + (++lastObservationNumber);
                observations.Add(observation);
            }
            SendEvent(new ObservationCreatedEvent { observationId = observation.observatioId, observedUser = observation.user });
            return observation.observatioId;
        }

        /// <summary>
        /// An expiry date that is not a date never expires.
        /// </summary>
        private void DropExpiredObservations()
        {
            List<Observation> expired;
            lock (state.Lock)
            {
                expired = observations.Where(o =>
                {
                    DateTime expiry;
                    return DateTime.TryParse(o.expiryDate, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out expiry)
                        && expiry < DateTime.UtcNow;
                }).ToList();
                observations.RemoveAll(o => expired.Contains(o));
            }
            foreach (Observation observation in expired)
            {
                SendEvent(new ObservationExpiredEvent { observationId = observation.observatioId, observedUser = observation.user });
            }
        }
    }
}
