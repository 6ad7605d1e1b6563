/*
 * Exception that pairs a list of ErrorCode values with an untyped error object. Whichever of the
 * three constructors is used sets both once and keeps them exactly as given, null included.
 */
using System.Collections.Generic;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using System.Net;

namespace ServletConnector.Exceptions
{
    public class BadRequestException : IxdefenServletConnectorException
    {
        public List<ErrorCode> ErrorCodes { get; private set; }
        public object ErrorObject { get; private set; }

        public BadRequestException(List<ErrorCode> errorCodes, object errorObject)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        public BadRequestException(string message, List<ErrorCode> errorCodes, object errorObject) : base(message)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        /// <summary>
        /// The inner exception is typed as WebException, so a failure of any other exception type
        /// cannot be attached through this constructor.
        /// </summary>
        public BadRequestException(string message, List<ErrorCode> errorCodes, object errorObject, WebException innerException) : base(message, innerException)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }
    }
}
