using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Conference
{
    /// <summary>
    /// Mapper class "ConferenceCreatorAttributeMapper".
    /// Class to map conference creator attribute objects from delegate to odc client side object.
    /// </summary>
    internal sealed class ConferenceCreatorAttributeMapper
    {
        /// <summary>
        /// One shared stateless instance reached through getInstance.
        /// </summary>
        private static readonly ConferenceCreatorAttributeMapper INSTANCE = new ConferenceCreatorAttributeMapper();
        private ConferenceCreatorAttributeMapper()
        {
        }

        /// <summary>
        /// Returns the instance of ConferenceCreatorAttributeMapper class
        /// </summary>
        /// <returns></returns>
        public static ConferenceCreatorAttributeMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Maps ConferenceCreatorAttributes delegate object to the odc client side object.
        /// </summary>
        /// <param name="apiAttributes">Conference Creator Attributes object coming from delegates</param>
        /// <returns>Conference Creator Attributes object of the odc client</returns>
        internal OptiClient.RemoteControlObjects.ConferenceCreatorAttributes
            mapToODCObject(ConferenceCreatorAttributes apiAttributes)
        {
            OptiClient.RemoteControlObjects.ConferenceCreatorAttributes odcCreatorAttributes = null;
            if (apiAttributes != null)
            {
                odcCreatorAttributes = new OptiClient.RemoteControlObjects.ConferenceCreatorAttributes();

                // Only STANDARD stays STANDARD; every other role becomes MODERATOR.
                if (apiAttributes.getRole() == ConferenceParticipant.ParticipantRole.STANDARD)
                {
                    odcCreatorAttributes.role = OptiClient.RemoteControlObjects.ParticipantRole.STANDARD;
                }
                else
                {
                    odcCreatorAttributes.role = OptiClient.RemoteControlObjects.ParticipantRole.MODERATOR;
                }

                // Only NORMAL stays NORMAL; every other type becomes GUEST.
                if (apiAttributes.getType() == ConferenceParticipant.ParticipantType.NORMAL)
                {
                    odcCreatorAttributes.type = OptiClient.RemoteControlObjects.ParticipantType.NORMAL;
                }
                else
                {
                    odcCreatorAttributes.type = OptiClient.RemoteControlObjects.ParticipantType.GUEST;
                }

                odcCreatorAttributes.isDialIn = apiAttributes.isDialIn();
            }
            return odcCreatorAttributes;
        }
    }
}
