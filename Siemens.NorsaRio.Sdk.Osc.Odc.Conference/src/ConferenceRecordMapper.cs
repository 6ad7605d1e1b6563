/*
 * Converts a conference record in both directions between the remote-control object model and the
 * SDK delegate model. It splits the record into four parts (attributes, voice conference, web
 * conference and participant array) and hands each part to its own singleton mapper. Toward the
 * SDK, the record is assembled through its constructor. Toward the remote side, an empty record is
 * created and the four converted parts are assigned to its fields. A null record gives null in
 * either direction, and the array overload converts each element through the single-record
 * overload.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Conference
{
    /// <summary>
    /// ConferenceRecordMapper contains methods required for converting SDK & Server Objects 
    /// </summary>
    sealed class ConferenceRecordMapper
    {
        /// <summary>
        /// The private constructor makes INSTANCE the only object of this class; callers reach it
        /// through getInstance.
        /// </summary>
        private ConferenceRecordMapper() { }

        /// <summary>
        /// Built once during class initialization. The class has no instance fields, so this one
        /// object can serve every conversion.
        /// </summary>
        private static readonly ConferenceRecordMapper INSTANCE = new ConferenceRecordMapper();

        /// <summary>
        /// Return instance to the mapper
        /// </summary>
        /// <returns>mapper instance</returns>
        public static ConferenceRecordMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Method converts ODC ConferenceRecord object to OSC new object
        /// </summary>
        /// <param name="odcRecord">odcObject</param>
        /// <returns>new object</returns>
        internal Delegates.Conference.ConferenceRecord mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.ConferenceRecord odcRecord)
        {
            // A null record short-circuits to null rather than to an empty SDK record, so callers
            // must check the result.
            if (odcRecord != null)
            {
                //Map each object attribute one by one
                Delegates.Conference.ConferenceAttributes attribs = Odc.Conference.ConferenceAttributeMapper.getInstance().mapToAPIObjectFromRecord(odcRecord);

                // VoiceConferenceMapper returns null for a null voiceConference, so a record
                // without a voice part yields an SDK record whose voice conference is null.
                Delegates.Conference.VoiceConference voiceConf = Odc.Conference.VoiceConferenceMapper.getInstance().mapToAPIObject(odcRecord.voiceConference);

                // WebConferenceMapper also returns null for null input, so a missing web part
                // stays null in the result.
                Delegates.Conference.WebConference webConf = Odc.Conference.WebConferenceMapper.getInstance().mapToAPIObject(odcRecord.webConference);

                Delegates.Conference.ConferenceParticipant[] participants = Odc.Conference.ConferenceParticipantMapper.getInstance().mapToAPIObject(odcRecord.conferenceParticipants);

                // The constructor takes the parts positionally as attributes, voice, web,
                // participants; keep this order if the SDK constructor changes.
                return new Delegates.Conference.ConferenceRecord(attribs, voiceConf, webConf, participants);
            }

            return null;
        }

        /// <summary>
        /// Method converts ODC ConferenceRecord array to OSC ConferenceRecord array
        /// </summary>
        /// <param name="odcRecords">input array</param>
        /// <returns>converted array</returns>
        internal Delegates.Conference.ConferenceRecord[] mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.ConferenceRecord[] odcRecords)
        {
            // Stays null when the input array is null, so a null array maps to null and not to an
            // empty array.
            Delegates.Conference.ConferenceRecord[] arrRecords = null;
            if (odcRecords != null)
            {
                // The output keeps the input's length and order. An empty input gives an empty
                // output, and a null element gives a null entry.
                arrRecords = new Delegates.Conference.ConferenceRecord[odcRecords.Length];

                int i = 0;

                foreach (Siemens.OptiClient.RemoteControlObjects.ConferenceRecord record in odcRecords)
                {
                    // The counter i advances in step with the loop, so output slot i always holds
                    // the converted input element i. For example, [a, null, b] becomes [A, null,
                    // B].
                    arrRecords[i] = mapToAPIObject(odcRecords[i]);
                    i++;
                }
            }
            return arrRecords;
        }

        /// <summary>
        /// Method converts SDK ConferenceRecord to OptiClientConferenceRecord
        /// </summary>
        /// <param name="apiRecord">apiRecord</param>
        /// <returns>converted object</returns>
        internal Siemens.OptiClient.RemoteControlObjects.ConferenceRecord mapToODCObject(Delegates.Conference.ConferenceRecord apiRecord)
        {
            // Mirrors mapToAPIObject: a null SDK record gives null.
            if (apiRecord != null)
            {
                // The remote record is created empty and filled field by field below, because it
                // is built through field assignment rather than a constructor.
                Siemens.OptiClient.RemoteControlObjects.ConferenceRecord odcRecord = new Siemens.OptiClient.RemoteControlObjects.ConferenceRecord();

                Siemens.OptiClient.RemoteControlObjects.ConferenceAttributes attribs = Odc.Conference.ConferenceAttributeMapper.getInstance().mapToODCObject(apiRecord.getAttributes());

                Siemens.OptiClient.RemoteControlObjects.VoiceConference voiceConf = Odc.Conference.VoiceConferenceMapper.getInstance().mapToODCObject(apiRecord.getVoiceConference());

                Siemens.OptiClient.RemoteControlObjects.WebConference webConf = Odc.Conference.WebConferenceMapper.getInstance().mapToODCObject(apiRecord.getWebConference());

                Siemens.OptiClient.RemoteControlObjects.ConferenceParticipant[] participants = Odc.Conference.ConferenceParticipantMapper.getInstance().mapToODCObject(apiRecord.getParticipant());

                odcRecord.conferenceAttributes = attribs;

                odcRecord.voiceConference = voiceConf;

                odcRecord.webConference = webConf;

                odcRecord.conferenceParticipants = participants;

                return odcRecord;
            }

            return null;
        }
    }
}
