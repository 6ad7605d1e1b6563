namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Rules
{
    /// <summary>
	/// This interface is used for receiving Event from Rules Delegate. Application
	/// interested in receiving events, should implement this interface instead of
	/// extending the <see cref="RulesEventAdapter"/>.
	/// </summary>
	public interface RulesEventListener
	{
		/// <summary>
		/// This callback method gets invoked when active <code>RuleSet</code> is changed. 
		/// </summary>
		/// <param name="activeRuleSet">An instance of new <code>RuleSet</code></param> 
		void onActiveRuleSetChanged(RuleSet activeRuleSet) ;

		/// <summary>
		/// This callback method gets invoked when RuleSet configuration has
		/// changed.
		/// </summary>
		void onRuleSetsChanged() ;
	}

}
