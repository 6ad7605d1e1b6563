using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Conference
{
    /// <summary>
    /// Mapper class "ConferenceParticipantMapper".
    /// Class to map conference participant objects from and to delegate and odc client side object.
    /// </summary>
    internal sealed class ConferenceParticipantMapper
    {
        /// <summary>
        /// One shared stateless instance reached through getInstance.
        /// </summary>
        private static readonly ConferenceParticipantMapper INSTANCE = new ConferenceParticipantMapper();
        private ConferenceParticipantMapper()
        {
        }

        /// <summary>
        /// Returns the instance of ConferenceParticipantMapper class.
        /// </summary>
        /// <returns></returns>
        public static ConferenceParticipantMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Maps ConferenceParticipant delegate object to the odc client side object.
        /// </summary>
        /// <param name="apiParticipant">Conference Participant object coming from delegates</param>
        /// <returns>Conference Participant object of the odc client</returns>
        internal OptiClient.RemoteControlObjects.ConferenceParticipant
            mapToODCObject(ConferenceParticipant apiParticipant)
        {
            OptiClient.RemoteControlObjects.ConferenceParticipant odcParticipant = null;
            if (apiParticipant != null)
            {
                odcParticipant = new OptiClient.RemoteControlObjects.ConferenceParticipant();

                if (apiParticipant.getRole() == ConferenceParticipant.ParticipantRole.STANDARD)
                {
                    odcParticipant.role = OptiClient.RemoteControlObjects.ParticipantRole.STANDARD;
                }
                else
                {
                    odcParticipant.role = OptiClient.RemoteControlObjects.ParticipantRole.MODERATOR;
                }

                if (apiParticipant.getType() == ConferenceParticipant.ParticipantType.NORMAL)
                {
                    odcParticipant.type = OptiClient.RemoteControlObjects.ParticipantType.NORMAL;
                }
                else
                {
                    odcParticipant.type = OptiClient.RemoteControlObjects.ParticipantType.GUEST;
                }
                // The call-out address goes to dialOut and the locale goes to location.
                odcParticipant.dialOut = apiParticipant.getCallOutAddress();
                odcParticipant.isDialIn = apiParticipant.isDialIn();
                odcParticipant.emailAddress = apiParticipant.getEmailAddress();
                odcParticipant.userId = apiParticipant.getUserId();
                odcParticipant.webConferenceUrl = apiParticipant.getWebConferenceURL();
                odcParticipant.displayName = apiParticipant.getDisplayName();
                odcParticipant.location = apiParticipant.getLocale();
            }
            return odcParticipant;
        }

        /// <summary>
        /// Maps ConferenceParticipant list delegate object to the odc client side object.
        /// </summary>
        /// <param name="apiParticipants">Conference Participant object list coming from delegates</param>
        /// <returns>Conference Participant object list of the odc client</returns>
        internal OptiClient.RemoteControlObjects.ConferenceParticipant[]
            mapToODCObject(ConferenceParticipant[] apiParticipants)
        {
            OptiClient.RemoteControlObjects.ConferenceParticipant[] odcParticipants = null;
            if (apiParticipants != null)
            {
                odcParticipants = new OptiClient.RemoteControlObjects.ConferenceParticipant[apiParticipants.Length];
                int index = 0;
                foreach (ConferenceParticipant participant in apiParticipants)
                {
                    // Post-increment fills slot 0 first, so with three inputs the slots are 0, 1
                    // and 2.
                    odcParticipants[index++] = mapToODCObject(participant);
                }
            }
            return odcParticipants;
        }

        /// <summary>
        /// Maps ConferenceParticipant odc client side object to the delegate object.
        /// </summary>
        /// <param name="odcParticipant">Conference Participant object coming from odc client object</param>
        /// <returns>Conference Participant object of the delegates</returns>
        internal ConferenceParticipant mapToAPIObject(OptiClient.RemoteControlObjects.ConferenceParticipant odcParticipant)
        {
            ConferenceParticipant apiParticipant = null;
            if (odcParticipant != null)
            {
                ConferenceParticipant.ParticipantRole apiRole;
                if (odcParticipant.role == OptiClient.RemoteControlObjects.ParticipantRole.STANDARD)
                {
                    apiRole = ConferenceParticipant.ParticipantRole.STANDARD;
                }
                else
                {
                    apiRole = ConferenceParticipant.ParticipantRole.MODERATOR;
                }

                ConferenceParticipant.ParticipantType apiType;
                if (odcParticipant.type == OptiClient.RemoteControlObjects.ParticipantType.NORMAL)
                {
                    apiType = ConferenceParticipant.ParticipantType.NORMAL;
                }
                else
                {
                    apiType = ConferenceParticipant.ParticipantType.GUEST;
                }

                // The order of these arguments must match the ConferenceParticipant constructor;
                // the strings are all of the same type, so a swap would still compile.
                apiParticipant = new ConferenceParticipant(
                                            odcParticipant.dialOut,
                                            odcParticipant.isDialIn,
                                            odcParticipant.emailAddress,
                                            odcParticipant.webConferenceUrl,
                                            apiRole,
                                            odcParticipant.userId,
                                            apiType,
                                            odcParticipant.displayName,
                                            odcParticipant.location);
            }
            return apiParticipant;
        }

        /// <summary>
        /// Maps ConferenceParticipant list odc client side object to the delegate object.
        /// </summary>
        /// <param name="odcParticipants">Conference Participant object list coming from odc client object</param>
        /// <returns>Conference Participant object list of the delegates</returns>
        internal ConferenceParticipant[] mapToAPIObject(
            OptiClient.RemoteControlObjects.ConferenceParticipant[] odcParticipants)
        {
            ConferenceParticipant[] apiParticipants = null;
            if (odcParticipants != null)
            {
                apiParticipants = new ConferenceParticipant[odcParticipants.Length];
                int index = 0;
                foreach (OptiClient.RemoteControlObjects.ConferenceParticipant participant in odcParticipants)
                {
                    apiParticipants[index++] = mapToAPIObject(participant);
                }
            }
            return apiParticipants;
        }
    }
}
