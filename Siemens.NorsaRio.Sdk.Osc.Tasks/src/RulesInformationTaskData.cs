/*
 * Carries the result of RulesInformationTask. onGetAllRuleSets stores every rule set first.
 * onGetActiveRuleSet then stores the active one, but only if allRuleSets is non-null, before this
 * object is handed on as the success result.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.Rules;


    public class RulesInformationTaskData 
    {
        private RuleSet activeRuleSet;
        public RuleSet getActiveRuleSet() { return activeRuleSet; }
        public void setActiveRuleSet(RuleSet activeRuleSet) { this.activeRuleSet = activeRuleSet; }

        private RuleSet[] allRuleSets;
        public RuleSet[] getAllRuleSets() { return allRuleSets; }
        public void setAllRuleSets(RuleSet[] allRuleSets) { this.allRuleSets = allRuleSets; }

    }
}
