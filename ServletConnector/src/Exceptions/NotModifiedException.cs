using System;
using System.Runtime.Serialization;

namespace ServletConnector.Exceptions
{
	/// <summary>
	/// Catch this before IxdefenServletConnectorException; a derived catch placed after its base
	/// fails to compile.
	/// </summary>
	public class NotModifiedException : IxdefenServletConnectorException
	{
		public NotModifiedException()
		{
		}

		public NotModifiedException(string message) : base(message)
		{
		}

		public NotModifiedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public NotModifiedException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
