namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Rules
{
	/// <summary>
	/// {@code RulesEventAdapter} class contains default empty implementations
	/// for all of the methods in the <see cref="RulesEventListener"/>
	/// interface.
	/// <para>
	/// Classes that wish to receive <code>RulesEvent</code> should
	/// extend this class instead of implementing RulesEventListener interface
	/// so that extending class need not define all callback methods.
	/// </para>
	/// </summary>

	public class RulesEventAdapter : RulesEventListener
	{
		/// <summary>
		/// This callback method gets invoked when active <code>RuleSet</code> is changed. 
		/// </summary>
		/// <param name="activeRuleSet">An instance of new <code>RuleSet</code></param>
		public virtual void onActiveRuleSetChanged(RuleSet activeRuleSet)
		{
		}

		/// <summary>
		/// This carries no data. A listener that keeps a copy of the profiles has to fetch them
		/// again, for example with getAllRuleSets.
		/// </summary>
		public virtual void onRuleSetsChanged()
		{
		}
	}
}
