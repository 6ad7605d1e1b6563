/*
 * Exception carrying a list of ErrorCode values and an untyped error object, each stored by
 * reference exactly as passed in. One constructor sets only these two, one adds a message, and one
 * adds a message plus a WebException as cause.
 */
using System.Collections.Generic;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using System.Net;

namespace ServletConnector.Exceptions
{
    public class ForbiddenException : IxdefenServletConnectorException
    {
        public List<ErrorCode> ErrorCodes { get; private set; }
        /// <summary>
        /// Typed as object, so readers must cast it to whatever shape the thrower supplied.
        /// </summary>
        public object ErrorObject { get; private set; }

        public ForbiddenException(List<ErrorCode> errorCodes, object errorObject)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        public ForbiddenException(string message, List<ErrorCode> errorCodes, object errorObject) : base(message)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        public ForbiddenException(string message, List<ErrorCode> errorCodes, object errorObject, WebException innerException) : base(message, innerException)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }
    }
}
