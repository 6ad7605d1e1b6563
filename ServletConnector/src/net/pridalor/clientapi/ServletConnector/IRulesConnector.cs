/*
 * Declares the rule calls a connector user can make: creating, reading, replacing and deleting
 * single rule cards by id, reading the whole rule book, reading and replacing the simple
 * forwarding settings, and switching a rule profile on or off.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// What RulesConnector offers to the users of IxdefenServletConnector; one method a request.
    /// </summary>
    public interface IRulesConnector
    {
        string AddRuleCard(RuleCard ruleCard);

        void DeleteRuleCard(string ruleCardId);

        RuleBook GetRuleBook();

        RuleCard GetRuleCard(string ruleCardId);

        ForwardingSettings GetSimpleForwardingSettings();

        void UpdateRuleCard(string ruleCardId, RuleCard ruleCard);

        void UpdateSimpleForwardingSettings(ForwardingSettings forwardingSettings);

        void ActivateRuleProfile(RuleProfile ruleProfile);

        /// <summary>
        /// Takes no profile, unlike ActivateRuleProfile.
        /// </summary>
        void DeactivateRuleProfile();
    }
}
