using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Contact
{
    public class ContactDelegateFactory
    {
        /// <summary>
        /// The cast throws InvalidCastException if the registered object does not implement
        /// ContactDelegate.
        /// </summary>
        public static ContactDelegate getInstance()
        {
            return (ContactDelegate)AbstractDelegateFactory.getInstance(typeof(ContactDelegate));
        }

        /// <summary>
        /// Private, so access goes only through getInstance.
        /// </summary>
        private ContactDelegateFactory() { }
    }
}
