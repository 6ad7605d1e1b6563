/*
 * Returns the app-share delegate by asking the shared abstract factory for the AppShareDelegate
 * type.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.AppShare
{
    public class AppShareDelegateFactory
    {


        private AppShareDelegateFactory()
        {

        }

        public static AppShareDelegate getInstance()
        {
            // The cast throws InvalidCastException if the returned object is not an
            // AppShareDelegate.
            return (AppShareDelegate)AbstractDelegateFactory.getInstance(typeof(AppShareDelegate));
        }
    }
}
