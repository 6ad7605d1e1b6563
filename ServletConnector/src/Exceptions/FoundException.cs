/*
 * Exception carrying only a location Uri, read through GetLocation. All four constructors store it
 * unchanged, null included, and differ only in what they pass to the base: nothing, a message,
 * serialization data, or a message and inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace ServletConnector.Exceptions
{
    public class FoundException : IxdefenServletConnectorException
    {
        private readonly Uri _location;

        public FoundException(Uri location)
        {
            _location = location;
        }
        
        public FoundException(Uri location, string message) : base(message)
        {
            _location = location;
        }

        public FoundException(Uri location, SerializationInfo info, StreamingContext context) : base(info, context)
        {
            _location = location;
        }

        public FoundException(Uri location, string message, Exception innerException) : base(message, innerException)
        {
            _location = location;
        }

        public Uri GetLocation()
        {
            return _location;
        }
    }
}
