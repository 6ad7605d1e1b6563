/*
 * Translates conference attributes between the delegate API ConferenceAttributes and the
 * OptiClient remote-control type, through one shared instance obtained with getInstance. Each
 * method returns null for null input instead of throwing. Each passes the nested occurrence to
 * ConferenceOccurenceMapper, which follows the same null rule. The record variant builds API
 * attributes from a ConferenceRecord and takes the conference ID from the record itself.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Conference
{
    /// <summary>
    /// Class to map ConferenceAttribute object between delegate and client C# ODC object.
    /// </summary>
    internal sealed class ConferenceAttributeMapper
    {
        /// <summary>
        /// The single instance is created eagerly, and the private constructor keeps every caller
        /// on this object, which holds no state.
        /// </summary>
        private static readonly ConferenceAttributeMapper INSTANCE = new ConferenceAttributeMapper();
        private ConferenceAttributeMapper()
        {
        }

        public static ConferenceAttributeMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Maps ODC ConferenceAttributes object to API ConferenceAttributes object
        /// </summary>
        /// <param name="odcAttributes"></param>
        /// <returns></returns>
        internal ConferenceAttributes mapToAPIObject(OptiClient.RemoteControlObjects.ConferenceAttributes odcAttributes)
        {
            if (odcAttributes != null)
            {
                // Argument order must match the API constructor: title, ID, description, start
                // time, duration, leader flag, ad-hoc flag, send-email flag, occurrence.
                return new ConferenceAttributes(
                    odcAttributes.title,
                    odcAttributes.conferenceId,
                    odcAttributes.description,
                    odcAttributes.startTime,
                    odcAttributes.duration,
                    odcAttributes.isLeaderActivated,
                    odcAttributes.isAdHoc,
                    odcAttributes.sendEmail,
                    ConferenceOccurenceMapper.getInstance().mapToAPIObject(odcAttributes.occurence));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Maps ODC conference Record to API ConferenceAttributes object
        /// </summary>
        /// <param name="odcRecord"></param>
        /// <returns></returns>
        internal ConferenceAttributes mapToAPIObjectFromRecord(OptiClient.RemoteControlObjects.ConferenceRecord odcRecord)
        {
            // A null record and a record without attributes both yield null, so callers cannot
            // tell the two cases apart.
            if (odcRecord == null)
            {
                return null;
            }

            if (odcRecord.conferenceAttributes != null)
            {
                // The ID comes from odcRecord.conferenceId, not from
                // conferenceAttributes.conferenceId, so the record's own identifier wins over any
                // value inside its attributes.
                return new ConferenceAttributes(
                    odcRecord.conferenceAttributes.title,
                    odcRecord.conferenceId,
                    odcRecord.conferenceAttributes.description,
                    odcRecord.conferenceAttributes.startTime,
                    odcRecord.conferenceAttributes.duration,
                    odcRecord.conferenceAttributes.isLeaderActivated,
                    odcRecord.conferenceAttributes.isAdHoc,
                    odcRecord.conferenceAttributes.sendEmail,
                    ConferenceOccurenceMapper.getInstance().mapToAPIObject(
                        odcRecord.conferenceAttributes.occurence));
            }
            else
            {
                return null;
            }}

        /// <summary>
        /// Maps API ConferenceAttributes to ODC CoferenceAttributes examples
        /// </summary>
        /// <param name="apiAttributes"></param>
        /// <returns></returns>
        internal OptiClient.RemoteControlObjects.ConferenceAttributes mapToODCObject(ConferenceAttributes apiAttributes)
        {
            if (apiAttributes != null)
            {
                // The object initializer fills every client field from the matching getter; a null
                // result from getOccurence maps to a null occurence field.
                return new OptiClient.RemoteControlObjects.ConferenceAttributes
                {
                    title = apiAttributes.getTitle(),
                    conferenceId = apiAttributes.getID(),
                    description = apiAttributes.getDescription(),
                    startTime = apiAttributes.getStartTime(),
                    duration = apiAttributes.getDuration(),
                    isLeaderActivated = apiAttributes.isLeaderActivated(),
                    isAdHoc = apiAttributes.isAdhoc(),
                    sendEmail = apiAttributes.sendEmail(),
                    occurence = ConferenceOccurenceMapper.getInstance().mapToODCObject(apiAttributes.getOccurence())
                };
            }

            return null;
        }
    }
}
