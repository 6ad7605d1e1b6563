using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
    /// <summary>
    /// Mapping for <see cref="ExecutionResult"/> and <see cref="Siemens.OptiClient.RemoteControlObjects.Reply"/>.
    /// This class is meant to be a singleton instance.
    /// </summary>
    public sealed class ExecutionResultMapper
    {

        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Created once when the class is initialized; the private constructor leaves getInstance
        /// as the only way to reach it.
        /// </summary>
        private static readonly ExecutionResultMapper INSTANCE = new ExecutionResultMapper();

        private ExecutionResultMapper()
        {
        }

        public static ExecutionResultMapper getInstance()
        {
            return INSTANCE;
        }


        /// <summary>
        /// Maps a <see cref="Siemens.OptiClient.RemoteControlObjects.Reply"/>
        /// to an <see cref="ExecutionResult"/>.
        /// </summary>
        /// <param name="reply">the object to map</param>
        /// <returns>mapped object </returns>
        public ExecutionResult mapToAPIObject(Reply reply)
        {
            //creates ExecutionResult object from information in messages
            //the server exception name and message are mapped to a local known SDKException

            ExecutionResult result;

            // A reply with no exception counts as success. A null reply throws here rather than
            // producing a result.
            if (reply.exceptionOccured == null)
            {
                result = new ExecutionResult();
            }
            else
            {
                // Even when mapping fails, the failure still yields an SDKException, so a reply
                // that carries an exception never maps to success.
                result = new ExecutionResult(createExceptionFromReply(reply.exceptionOccured.type, reply.exceptionOccured.message));
            }
            return result;
        }


        /// <summary>
        /// Create a local known SDKException of the given exception type.
        /// If the exception type is not known
        /// a SDKException will the set to the original exception name and the exception
        /// message is set.
        /// </summary>
        /// <param name="fullQualifiedExceptionName">full qualified type name of the exception on server side</param>
        /// <param name="exceptionMessage">the exceptionmessage</param>
        /// <returns>an exception to indicate what happened on server side</returns>
        public SDKException createExceptionFromReply(string fullQualifiedExceptionName, string exceptionMessage)
        {
            SDKException result;

            //generate SDKException name on client side
            if (fullQualifiedExceptionName != null)
            {
                //get package name for exception based on server name
                int indexOfLastPackageChar = fullQualifiedExceptionName.LastIndexOf(".");
                // The assembly name is the type name minus its last segment. "A.B.MyException"
                // loads assembly "A.B"; a name without a dot is used whole.
                string serverExceptionName = indexOfLastPackageChar >= 0
                    ? fullQualifiedExceptionName.Substring(0, indexOfLastPackageChar)
                    : fullQualifiedExceptionName;

                //try to create a local known exception based on server exception
                try
                {
                    // GetType is asked to throw and to ignore case, so a missing assembly or type
                    // ends in the catch below instead of yielding null.
                    System.Type exceptionType = System.Reflection.Assembly.Load(serverExceptionName) //assembly named after the exception's package
                                    .GetType(fullQualifiedExceptionName, true, true); //server exception name
                    // A type that loads but is not an SDKException is treated the same as an
                    // unknown one.
                    if (!typeof(SDKException).IsAssignableFrom(exceptionType))
                    {
                        throw new System.InvalidCastException("Type \"" + fullQualifiedExceptionName + "\" is not an SDKException");
                    }
                    // The type needs a constructor that takes one string. Without it,
                    // CreateInstance throws and the generic fallback is used.
                    result = (SDKException)System.Activator.CreateInstance(exceptionType,
                                    new object[] { exceptionMessage }); //server exception message
                }
                catch (System.Exception ex)
                {
                    //create generic exceptiondef
                    string sdkCauseExceptionMessage = "Received Reply with unknown Exception =\"" + fullQualifiedExceptionName + "\" , Message=\"" + exceptionMessage + "\"";
                    // The loading or construction error is kept as the inner exception so the
                    // reason the mapping failed is preserved.
                    result = new SDKException(sdkCauseExceptionMessage, ex);
                    log.warning("Received exception=\"" + ex.Message + "\" when creating ExecutionResult, Cause(" + sdkCauseExceptionMessage + ")");
                }
            }

            //nothing to generate (remote operation seems to be successful, but there is an error with the serverexception naming)
            else
            {
                // A reply whose exception has no type name still counts as failed, with a generic
                // cause and a warning.
                string sdkCauseExceptionMessage = "Received Reply with missing Exception Name";
                result = new SDKException(sdkCauseExceptionMessage);

                log.warning(sdkCauseExceptionMessage);
            }



            return result;
        }

    }
}
