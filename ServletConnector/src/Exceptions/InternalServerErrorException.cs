/*
 * Exception carrying a list of ErrorCode values and an untyped error object, stored unchanged by
 * every constructor. Unlike the other ErrorCode exceptions here, it also has a one-argument form
 * for when there is no error object.
 */
using System.Collections.Generic;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using System.Net;

namespace ServletConnector.Exceptions
{
    public class InternalServerErrorException : IxdefenServletConnectorException
    {
        public List<ErrorCode> ErrorCodes { get; private set; }
        public object ErrorObject { get; private set; }

        /// <summary>
        /// Chains to the two-argument constructor with null, so ErrorObject is null for every
        /// exception built this way and the base receives no message.
        /// </summary>
        public InternalServerErrorException(List<ErrorCode> errorCodes) : this(errorCodes, null)
        {
        }

        public InternalServerErrorException(List<ErrorCode> errorCodes, object errorObject)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        public InternalServerErrorException(string message, List<ErrorCode> errorCodes, object errorObject) : base(message)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }

        public InternalServerErrorException(string message, List<ErrorCode> errorCodes, object errorObject, WebException innerException) : base(message, innerException)
        {
            this.ErrorCodes = errorCodes;
            this.ErrorObject = errorObject;
        }
    }
}
