using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Rules
{
	/// <summary>
	/// The call back listener is used in asynchornous method calls. After
	/// completion of the operation or in case of an error, an appropriate call
	/// back method is invoked to indicate the completion of the operation.
	/// </summary>

	public interface RulesCallbackListener : CommonCallbackListener
	{
		/// <summary>
		/// This method is invoked after the system is done with retrieving all rule
		/// set instances. This method is not supported in 2.0.
		/// </summary>
		void onShowRulesConfiguration(ExecutionResult result, object context);
		
		/// <summary>
		/// This method is invoked after the system is done with fetching current
		/// active rule set instance.
		/// </summary>
		/// <param name="activeRuleSet">
		/// @see RuleSet -- Instance of current activeRuleSet.
		/// </param>
		void onGetActiveRuleSet(ExecutionResult result, RuleSet activeRuleSet, object context) ;
		
		/// <summary>
		/// This method is invoked after the system is done with retrieving all rule
		/// set instances.
		/// </summary>
		/// <param name="ruleSets">
		/// @see RuleSet --  Instance of all the rulesets.
		/// </param>
		void onGetAllRuleSets(ExecutionResult result, RuleSet[]ruleSets, object context) ;
		
		/// <summary>
		/// This method is invoked after the given ruleset is activated and if it is
		/// executed successfully.
		/// </summary>
		void onSetActiveRuleSet(ExecutionResult result, object context);
	}

}
