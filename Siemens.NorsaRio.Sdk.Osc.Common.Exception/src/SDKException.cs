namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
    /// <summary>
    /// Common Exception for all exceptions that can be thrown
    /// by the SDK.
    /// </summary>
    public class SDKException : System.Exception
    {
        public SDKException()
        {
        }

        /// <summary>
        /// The mapper builds server errors through this one-string constructor by reflection, so
        /// subclasses must keep it.
        /// </summary>
        public SDKException(string message)
            : base(message)
        {
        }

        public SDKException(string message, System.Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Output is the short type name and the message, for example
        /// "SDKNotAuthorizedException(text)". The stack trace and inner exception are left out.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name + "(" + Message + ")";
        }
    }
}
