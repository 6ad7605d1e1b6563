/*
 * Gives the user delegate its own SDKException subtype, with empty, message and message-plus-inner
 * constructors that pass straight to the base.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.User
{
    public class UserDelegateException : SDKException
    {
        public UserDelegateException()
        {
        }

        public UserDelegateException(string message) : base(message)
        {
        }

        public UserDelegateException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }
}
