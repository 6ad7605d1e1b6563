using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Rules
{
	/// <summary>
	/// {@code RulesDelegateFactory} provides a static method to return the instance
	/// of appropriate type of RulesDelegate
	/// </summary>

	public class RulesDelegateFactory
	{
		/// <summary>
		/// The constructor is private, so this class only serves the static getInstance.
		/// </summary>
		private RulesDelegateFactory()
		{
		}

		/// <summary>
		/// Gets the RulesDelegate Instance
		/// </summary>
		/// <returns>It returns the RulesDelegate Instance</returns>
		/// <exception cref="RulesDelegateException">If an error occurs</exception>
		public static RulesDelegate getInstance()
		{
			// If the returned object does not implement RulesDelegate, this cast throws
			// InvalidCastException.
			return (RulesDelegate) AbstractDelegateFactory.getInstance(typeof (RulesDelegate));
		}
	}

}
