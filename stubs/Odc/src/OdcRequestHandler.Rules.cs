// Stands in for the desktop client ODC: the answers to the SDK's rules requests (rule sets, the active rule set).
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// The user's rule sets and which one is active. Changing the active rule set is pushed to
    /// every client as an OnActiveRuleSetChangedEvent.
    /// </summary>
    public partial class OdcRequestHandler
    {
        private readonly List<RuleSet> ruleSets = new List<RuleSet>
        {
            new RuleSet { id = "rs-office", displayName = "In the office" },
            new RuleSet { id = "rs-meeting", displayName = "In a meeting" },
            new RuleSet { id = "rs-away", displayName = "Away" }
        };

        /// <summary>
        /// The id of the active rule set; none is active at first.
        /// </summary>
        private string activeRuleSetId;

        private Reply Answer(GetAllRuleSetsRequest request)
        {
            lock (state.Lock)
            {
                return new GetAllRuleSetsReply { ruleSets = ruleSets.ToArray() };
            }
        }

        private Reply Answer(GetActiveRuleSetRequest request)
        {
            lock (state.Lock)
            {
                return new GetActiveRuleSetReply { activeRule = ruleSets.FirstOrDefault(r => r.id == activeRuleSetId) };
            }
        }

        /// <summary>
        /// An unknown rule set id is answered with an error reply.
        /// </summary>
        private Reply Answer(SetActiveRuleSetRequest request)
        {
            RuleSet ruleSet;
            lock (state.Lock)
            {
                ruleSet = ruleSets.FirstOrDefault(r => r.id == request.ruleSetID);
                if (ruleSet == null)
                {
                    throw new KeyNotFoundException("no rule set " + request.ruleSetID);
                }
                activeRuleSetId = ruleSet.id;
            }
            SendEvent(new OnActiveRuleSetChangedEvent { activeRuleSet = ruleSet });
            return new SetActiveRuleSetReply();
        }
    }
}
