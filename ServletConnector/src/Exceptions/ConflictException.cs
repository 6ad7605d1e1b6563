/*
 * Exception that keeps a list of ErrorCode values and an arbitrary error object next to an
 * optional message and WebException cause. The three constructors differ only in what they forward
 * to the base class.
 */
using System.Collections.Generic;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using System.Net;

namespace ServletConnector.Exceptions
{
    public class ConflictException : IxdefenServletConnectorException
    {
        /// <summary>
        /// Private setters fix both values once the constructor returns, though the list itself can
        /// still be changed by whoever holds it.
        /// </summary>
        public List<ErrorCode> ErrorCodes { get; private set; }
        public object ErrorObject { get; private set; }

        public ConflictException(List<ErrorCode> errorCodes, object errorObject)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        public ConflictException(string message, List<ErrorCode> errorCodes, object errorObject) : base(message)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        public ConflictException(string message, List<ErrorCode> errorCodes, object errorObject, WebException innerException) : base(message, innerException)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }
    }
}
