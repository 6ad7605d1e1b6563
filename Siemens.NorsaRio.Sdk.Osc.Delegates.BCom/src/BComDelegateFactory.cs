/*
 * getInstance asks AbstractDelegateFactory for the object registered under the BComDelegate type
 * and casts it; the private constructor blocks instantiation.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.BCom
{
    public class BComDelegateFactory
    {
        public static BComDelegate getInstance()
        {
            return (BComDelegate)AbstractDelegateFactory.getInstance(typeof(BComDelegate));
        }

        private BComDelegateFactory()
        {
        }
    }
}
