using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Rules
{

	/// <summary>
	/// This is an adapter class to handle response of ,Rule delegate.
	/// <para>
	/// Callback class needs to extend this class if partial implementation of
	/// ,RulesCallbackListener is required. For full implementation
	/// , RulesCallbackListener should be implemented.
	/// </para>
	/// </summary>

	public class RulesCallbackAdapter : RulesCallbackListener
	{
		/// <summary>
		/// Every callback here is an empty no-op. A subclass overrides only the results it needs,
		/// and the rest are dropped silently.
		/// </summary>
		public virtual void onShowRulesConfiguration(ExecutionResult result, object context)
		{
		}

		public virtual void onGetActiveRuleSet(ExecutionResult result, RuleSet activeRuleSet, object context)
		{
		}

		public virtual void onGetAllRuleSets(ExecutionResult result, RuleSet[] ruleSets, object context)
		{
		}

		public virtual void onSetActiveRuleSet(ExecutionResult result, object context)
		{
		}

		/// <summary>
		/// A failure is lost unless a subclass overrides onFault.
		/// </summary>
		public virtual void onFault(System.Exception exception, object context)
		{
		}
	}

}
