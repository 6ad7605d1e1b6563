/*
 * Defines the callback for changes in the unheard voice mail count.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl
{
    public interface CallControlEventListener
    {
        void onNumberOfUnhearedVoiceMailsChanged(int numberOfUnhearedVoiceMails);
    }
}
