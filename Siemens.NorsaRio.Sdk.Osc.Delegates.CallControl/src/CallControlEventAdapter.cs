/*
 * Gives a no-op base for call-control events, so subclasses override only what they handle.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl
{
    public class CallControlEventAdapter : CallControlEventListener
    {
        public virtual void onNumberOfUnhearedVoiceMailsChanged(int numberOfUnhearedVoiceMails)
        {

        }
    }
}
