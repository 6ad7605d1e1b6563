using System;
using System.Runtime.Serialization;

namespace ServletConnector.Exceptions
{
	/// <summary>
	/// Raised for a no-content reply (204). Connectors that read lists catch it and return an
	/// empty list.
	/// </summary>
	public class NoContentException : IxdefenServletConnectorException
	{
		public NoContentException()
		{
		}

		public NoContentException(string message) : base(message)
		{
		}

		public NoContentException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public NoContentException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
