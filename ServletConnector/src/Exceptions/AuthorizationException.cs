/*
 * Defines an exception that carries a list of ErrorCode values and an untyped error object besides
 * the message. Each constructor stores both as given, with no null check, and only the
 * four-argument one takes an inner exception, which must be a WebException.
 */
using System.Collections.Generic;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using System.Net;

namespace ServletConnector.Exceptions
{
    public class AuthorizationException : IxdefenServletConnectorException
    {
        /// <summary>
        /// Holds the caller's own list instance, so later edits to that list show through this
        /// property.
        /// </summary>
        public List<ErrorCode> ErrorCodes { get; private set; }
        public object ErrorObject { get; private set; }

        public AuthorizationException(List<ErrorCode> errorCodes, object errorObject)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        public AuthorizationException(string message, List<ErrorCode> errorCodes, object errorObject) : base(message)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        public AuthorizationException(string message, List<ErrorCode> errorCodes, object errorObject, WebException innerException) : base(message, innerException)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }
    }
}
