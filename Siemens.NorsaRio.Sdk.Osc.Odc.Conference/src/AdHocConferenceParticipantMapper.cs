/*
 * Converts ad-hoc conference participants between the delegate API type and the OptiClient
 * remote-control ConferenceParticipant, in both directions, either one at a time or as arrays.
 * Only the display name and the phone number are carried in both directions. The array overload
 * toward the client also fills role, type and the remaining fields with fixed values, while the
 * single-object overload leaves them at their defaults.
 */
using System.Linq;
using Siemens.OptiClient.RemoteControlObjects;

using AdHocConferenceParticipant = Siemens.NorsaRio.Sdk.Osc.Delegates.Conference.AdHocConferenceParticipant;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Conference
{
    /// <summary>
    /// Mapper class "AdHocConferenceParticipantMapper".
    /// Class to map ad-hoc conference participant objects from and to delegate and odc client side object.
    /// </summary>
    internal sealed class AdHocConferenceParticipantMapper
    {
        /// <summary>
        /// Copies only the display name, and the phone number into dialOut; role, type and every
        /// other field keep whatever values a new ConferenceParticipant starts with.
        /// </summary>
        internal static ConferenceParticipant mapToODCParticipant(AdHocConferenceParticipant party)
        {
            var conferenceParticipant = new ConferenceParticipant
            {
                displayName = party.getDisplayName(),
                dialOut = party.getPhoneNo()
            };

            return conferenceParticipant;
        }

        /// <summary>
        /// The result has exactly parties.Length slots, filled in input order; a null array or a
        /// null element ends in a NullReferenceException.
        /// </summary>
        internal static ConferenceParticipant[] mapToODCParticipant(AdHocConferenceParticipant[] parties)
        {
            ConferenceParticipant[] participants = new ConferenceParticipant[parties.Length];

            int i = 0;
            foreach (AdHocConferenceParticipant party in parties)
            {
                ConferenceParticipant newParticipant = new ConferenceParticipant();
                newParticipant.displayName = party.getDisplayName();
                newParticipant.dialOut = party.getPhoneNo();
                // Every participant in the array is sent as a guest moderator, and the remaining
                // fields are set explicitly to null or false.
                newParticipant.role = ParticipantRole.MODERATOR;
                newParticipant.type = ParticipantType.GUEST;
                newParticipant.emailAddress = null;
                newParticipant.isDialIn = false;
                newParticipant.location = null;
                newParticipant.pin = null;
                newParticipant.webConferenceUrl = null;
                newParticipant.userId = null;

                participants[i] = newParticipant;
                i++;
            }

            return participants;
        }

        internal static AdHocConferenceParticipant mapToAPIParticipant(ConferenceParticipant party)
        {
            return new AdHocConferenceParticipant(party.displayName, party.dialOut);
        }

        /// <summary>
        /// In this direction only displayName and dialOut are read, so role, type and the other
        /// client fields are dropped.
        /// </summary>
        internal static AdHocConferenceParticipant[] mapToAPIParticipant(ConferenceParticipant[] parties)
        {
            AdHocConferenceParticipant[] participants = new AdHocConferenceParticipant[parties.Length];
            int i = 0;
            foreach (ConferenceParticipant party in parties)
            {
                participants[i] = new AdHocConferenceParticipant(party.displayName, party.dialOut);
                i++;
            }
            return participants;
        }
    }
}
