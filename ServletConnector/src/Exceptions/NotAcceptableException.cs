/*
 * Exception that records a list of ErrorCode values and a free-form error object. Every
 * constructor assigns both verbatim, so either may be null, and the fullest overload also forwards
 * a message and a WebException to the base.
 */
using System.Collections.Generic;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using System.Net;

namespace ServletConnector.Exceptions
{
    public class NotAcceptableException : IxdefenServletConnectorException
    {
        public List<ErrorCode> ErrorCodes { get; private set; }
        public object ErrorObject { get; private set; }

        public NotAcceptableException(List<ErrorCode> errorCodes, object errorObject)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        /// <summary>
        /// Passes only the message to the base class; no inner exception is set.
        /// </summary>
        public NotAcceptableException(string message, List<ErrorCode> errorCodes, object errorObject) : base(message)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        public NotAcceptableException(string message, List<ErrorCode> errorCodes, object errorObject, WebException innerException) : base(message, innerException)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }
    }
}
