using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Rules
{
	
	/// <summary>
	/// Exceptions raised by all Rules operations are encapsulated in the
	/// RulesDelegateException. Internal exceptions which can occur will be
	/// encapsulated as RulesDelegateException by Rules delegate. Local exceptions
	/// such as invalid parameters etc. are also encapsulated as
	/// RulesDelegateException.
	/// </summary>

	public class RulesDelegateException:SDKException
    {
        /// <summary>
        /// This derives from SDKException, so a handler catching SDKException also catches rules
        /// errors. The overload taking inner keeps the underlying cause.
        /// </summary>
        public RulesDelegateException() : base()
		{
		}

		public RulesDelegateException(string message):base(message)
		{
		}

		public RulesDelegateException(string message, System.Exception inner):base(message, inner)
		{
		}
    }

}
