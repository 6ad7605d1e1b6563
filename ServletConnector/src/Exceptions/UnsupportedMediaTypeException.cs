/*
 * Wraps the error codes and the error object of a 415 reply. Both are set only by the constructors
 * and are passed through as given, null included. No constructor omits them.
 */
using System.Collections.Generic;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using System.Net;

namespace ServletConnector.Exceptions
{
    /// <summary>
    /// Raised for an unsupported media type reply (415); ErrorObject is untyped, so callers cast it.
    /// </summary>
    public class UnsupportedMediaTypeException : IxdefenServletConnectorException
    {
        public List<ErrorCode> ErrorCodes { get; private set; }
        public object ErrorObject { get; private set; }

        public UnsupportedMediaTypeException(List<ErrorCode> errorCodes, object errorObject)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        public UnsupportedMediaTypeException(string message, List<ErrorCode> errorCodes, object errorObject) : base(message)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        /// <summary>
        /// Only this overload keeps a cause, and it accepts just a WebException, so no other
        /// exception type can be chained here.
        /// </summary>
        public UnsupportedMediaTypeException(string message, List<ErrorCode> errorCodes, object errorObject, WebException innerException) : base(message, innerException)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }
    }
}
