/*
 * Base exception for the servlet connector; its four constructors pass an optional message, inner
 * exception or serialized data straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace ServletConnector.Exceptions
{
	public class IxdefenServletConnectorException : Exception
	{
		public IxdefenServletConnectorException()
		{
		}

		public IxdefenServletConnectorException(string message) : base(message)
		{
		}

		/// <summary>
		/// Rebuilds the exception from stored SerializationInfo during deserialization.
		/// </summary>
		public IxdefenServletConnectorException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public IxdefenServletConnectorException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
