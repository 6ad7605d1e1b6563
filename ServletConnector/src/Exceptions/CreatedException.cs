/*
 * Exception carrying a location Uri and a response body string, both read back through getter
 * methods rather than properties. The four constructors store both unchanged and differ only in
 * what they forward to the base exception.
 */
using System;
using System.Runtime.Serialization;

namespace ServletConnector.Exceptions
{
    public class CreatedException : IxdefenServletConnectorException
    {
        private readonly Uri _location;

        private readonly string _responseBody;

        public CreatedException(Uri location, string responseBody)
        {
            _location = location;
            _responseBody = responseBody;
        }

        public CreatedException(Uri location, string responseBody, string message) : base(message)
        {
            _location = location;
            _responseBody = responseBody;
        }

        /// <summary>
        /// Location and body come from the arguments, not from info, so a caller rebuilding from
        /// serialized data must still supply them.
        /// </summary>
        public CreatedException(Uri location, string responseBody, SerializationInfo info, StreamingContext context) : base(info, context)
        {
            _location = location;
            _responseBody = responseBody;
        }

        public CreatedException(Uri location, string responseBody, string message, Exception innerException) : base(message, innerException)
        {
            _location = location;
            _responseBody = responseBody;
        }

        public Uri GetLocation()
        {
            return _location;
        }

        public string GetResponseBody()
        {
            return _responseBody;
        }
    }
}
