using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Rules
{
    /// <summary>
    /// <see cref="RulesDelegate"/> is used to manage the <see cref="RuleSet"/>.
    /// This is very convenience class which provides the abstraction to the
    /// Application developer to and hide all complexities that are to handled.
    /// <para>
    /// All the methods in this interface consists of a requires
    /// <see cref="RequestParams"/> object which provides a additional meta data
    /// which will be processed before actual delegate call. The current version
    /// does not requires any <see cref="RequestParams"/> and the same can be
    /// ignored. It is recommended to have it in place for future compatibility.
    /// </para>
    /// </summary>
    public interface RulesDelegate
	{

		/// <summary>
		/// This method opens the rules configuration window.
		/// </summary>
		void showRulesConfigurationWindow();

		/// <summary>
		/// This method opens the rules configuration window.
		/// </summary>
		void showRulesConfigurationWindow(RequestParams reqParams);

		/// <summary>
		/// This method opens the rules configuration window,
		/// </summary>
		void showRulesConfigurationWindow(RulesCallbackListener listener, RequestParams reqParams);

		/// <summary>
		/// This method gets the currently active <code>RuleSet</code>.
		/// </summary>
		/// <returns>
		/// An instance of current active <code>RuleSet</code>.
		/// </returns>
		RuleSet getActiveRuleSet();
		
		/// <summary>
		/// This method gets the currently active <code>RuleSet</code>.
		/// </summary>
		/// <param name="reqParams">additional information required for execuing the method. Can be null.</param>
		/// <returns>
		/// An instance of current active <code>RuleSet</code>.
		/// </returns>
		RuleSet getActiveRuleSet(RequestParams reqParams);

		/// <summary>
		/// Asynchronous form: nothing is returned. The active profile arrives through
		/// listener.onGetActiveRuleSet.
		/// </summary>
		void getActiveRuleSet(RulesCallbackListener listener, RequestParams reqParams);

		/// <summary>
		/// This method gets all the configured <code>RuleSet</code>s.
		/// </summary>
		/// <returns>All the <code>RuleSet</code>s configured.</returns>
		RuleSet[] getAllRuleSets();

		/// <summary>
		/// This method gets all the configured <code>RuleSet</code>s.
		/// </summary>
		/// <param name="reqParams">additional information required for execuing the method. Can be null.</param>
		/// <returns>All the <code>RuleSet</code>s configured.</returns>
		RuleSet[] getAllRuleSets(RequestParams reqParams);

		/// <summary>
		/// Asynchronous form: the profiles arrive through listener.onGetAllRuleSets instead of a
		/// return value.
		/// </summary>
		void getAllRuleSets(RulesCallbackListener listener, RequestParams reqParams);

		/// <summary>
		/// This method sets a <code>RuleSet</code> as active for the current
		/// device.
		/// </summary>
		/// <param name="ruleSetID">
		/// Represents the unique ID for the RuleSet to be set as
		/// active.
		/// </param>
		void setActiveRuleSet(string ruleSetID);

		/// <summary>
		/// This method sets a <code>RuleSet</code> as active for the current
		/// device.
		/// </summary>
		/// <param name="ruleSetID">
		/// Represents the unique ID for the RuleSet to be set as
		/// active.
		/// </param>
		/// <param name="reqParams">additional information required for execuing the method. Can be null.</param>
		void setActiveRuleSet(string ruleSetID, RequestParams reqParams);

		/// <summary>
		/// ruleSetID is the value from RuleSet.getID(), not the display name. For the default
		/// profile the display name is replaced with a readable label, so only the ID identifies
		/// it. Completion is reported through listener.onSetActiveRuleSet.
		/// </summary>
		void setActiveRuleSet(string ruleSetID, RulesCallbackListener listener, RequestParams reqParams);

		/// <summary>
		/// Registered listeners get onActiveRuleSetChanged and onRuleSetsChanged for any change.
		/// These are separate from the per-call listeners passed to the asynchronous methods.
		/// </summary>
		void addRulesEventListener(RulesEventListener listener) ;

		/// <summary>
		/// Pass the same instance that was added to stop its notifications.
		/// </summary>
		void removeRulesEventListener(RulesEventListener listener) ;

	}

}
