/*
 * Hands out the TellMeWhenDelegate implementation held by AbstractDelegateFactory; the private
 * constructor keeps the class itself from being instantiated.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen
{
    public class TellMeWhenDelegateFactory
    {
        private TellMeWhenDelegateFactory()
        {
        }

        public static TellMeWhenDelegate getInstance()
        {
            return (TellMeWhenDelegate)AbstractDelegateFactory.getInstance(typeof(TellMeWhenDelegate));
        }
    }
}
