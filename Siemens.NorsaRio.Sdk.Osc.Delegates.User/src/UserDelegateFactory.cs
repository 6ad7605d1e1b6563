/*
 * Obtains the UserDelegate implementation from AbstractDelegateFactory by interface type. The
 * private constructor leaves only the static accessor.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.User
{
    public class UserDelegateFactory
    {
        public static UserDelegate getInstance()
        {
            return (UserDelegate)AbstractDelegateFactory.getInstance(typeof(UserDelegate));
        }

        private UserDelegateFactory()
        {
        }
    }
}
