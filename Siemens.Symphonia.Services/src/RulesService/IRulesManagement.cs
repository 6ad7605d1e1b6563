/*
 * Declares what a rules client offers: the rule-set members take a RulesUserRC and use
 * RuleSetRefRC and ServiceResultArgs, while the profile and forwarding members take no user and
 * pass profile ids, strings or ForwardingSettings.
 */
using System.Collections.Generic;
using Siemens.Symphonia.Services.RulesWebService;

namespace Siemens.Symphonia.Services.RulesService
{
    /// <summary>
    /// Reads the rule sets (call forwarding profiles) of a user and switches the active one.
    /// </summary>
    public interface IRulesManagement
    {
        RuleSetRefRC GetActiveRuleSet(RulesUserRC user);

        /// <summary>
        /// Returns a GetActiveRuleSetResultArgs where GetActiveRuleSet returns a bare RuleSetRefRC.
        /// </summary>
        GetActiveRuleSetResultArgs GetActiveRuleSetEx(RulesUserRC user);

        RuleSetRefRC[] GetAllRuleSetsRC(RulesUserRC user);

        ServiceResultArgs SetActiveRuleSet(RulesUserRC user, RuleSetRefRC activeRuleSetRef);

        bool Connected { get; set; }

        List<RuleProfileArgs> GetAllProfiles();

        void SetProfile(string id);

        ForwardingSettings GetForwardingSettings();

        string GetVoiceMailNumber();

        void SetSimpleForwardingSettings(ForwardingSettings forwardingSettings);

        void SetUpdateExtendedSettings(ForwardingSettings forwardingSettings);
    }
}
