/*
 * Carries a redirect target as a readonly Uri. Every constructor takes the location first and
 * stores it without a check, and GetLocation hands it back unchanged, null if null was given.
 */
using System;
using System.Runtime.Serialization;

namespace ServletConnector.Exceptions
{
    /// <summary>
    /// Carries the target of a temporary redirect (307); the caller decides whether to follow it.
    /// </summary>
    public class TemporaryRedirectException : IxdefenServletConnectorException
    {
        private readonly Uri _location;

        public TemporaryRedirectException(Uri location)
        {
            _location = location;
        }

        public TemporaryRedirectException(Uri location, string message) : base(message)
        {
            _location = location;
        }

        /// <summary>
        /// The base state is restored from info, but the location comes from the argument, not from
        /// the serialized data.
        /// </summary>
        public TemporaryRedirectException(Uri location, SerializationInfo info, StreamingContext context) : base(info, context)
        {
            _location = location;
        }

        public TemporaryRedirectException(Uri location, string message, Exception innerException) : base(message, innerException)
        {
            _location = location;
        }

        public Uri GetLocation()
        {
            return _location;
        }
    }
}
