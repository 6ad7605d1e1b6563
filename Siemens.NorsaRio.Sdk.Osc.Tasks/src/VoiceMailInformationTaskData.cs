/*
 * Holds the unheard voice mail count from VoiceMailInformationTask. It is 0 until set, and the
 * task also reports 0 when the indicator isn't configured.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class VoiceMailInformationTaskData
    {
        private int numberOfUnheardVoicemails;

        public void setNumberOfUnheardVoiceMails(int numberOfUnheardVoicemails)
        {
            this.numberOfUnheardVoicemails = numberOfUnheardVoicemails;
        }

        public int getNumberOfUnheardVoiceMails()
        {
            return numberOfUnheardVoicemails;
        }
    }
}
