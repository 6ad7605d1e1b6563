/*
 * Holds three conference flags, set only by the constructor and read back through the getter
 * methods, with a ToString for log output.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.UI.ConferenceSettings
{
    public class ConferenceOptions
    {

        private bool recordName;
        /// <summary>
        /// These true defaults are always overwritten, because the only constructor assigns all
        /// three fields.
        /// </summary>
        private bool openConference = true;
        private bool preventEmailNotification = true;

        public ConferenceOptions(bool openConference, bool recordName, bool preventEmailNotification)
        {
            this.openConference = openConference;
            this.preventEmailNotification = preventEmailNotification;
            this.recordName = recordName;
        }

        public bool isOpen()
        {
            return openConference;
        }

        public bool preventEmail()
        {
            return preventEmailNotification;
        }

        public bool mustRecordName()
        {
            return recordName;
        }

        public override String ToString()
        {
            return String.Format("ConferenceOptions(openConference={0}, recordName={1}, preventEmailNotification={2})",
                    openConference, recordName, preventEmailNotification);
        }
    }
}
