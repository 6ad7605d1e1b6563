/*
 * Checks the rules delegate against the shared desktop client. Making a rule set active must be
 * read back by getActiveRuleSet and reported to a registered listener, and an unknown id must
 * raise an SDKException. The listener stores the reported rule set and then sets an event, so the
 * test thread can wait for a callback that may arrive on another thread.
 */
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Rules;
using Xunit;

namespace DelegatesFirst.Tests
{
    [Collection("DesktopClient")]
    public class RulesTests
    {
        public RulesTests(DesktopClient client)
        {
        }

        /// <summary>
        /// One of the client's rule sets is made active; it is read back and reported.
        /// </summary>
        [Fact]
        public void ActiveRuleSetSetIsReadBackAndReported()
        {
            RulesDelegate rules = RulesDelegateFactory.getInstance();
            RulesEvents events = new RulesEvents();
            rules.addRulesEventListener(events);

            RuleSet[] all = rules.getAllRuleSets();
            // The last rule set returned is taken; if the array is empty, the index is -1 and the
            // test fails with IndexOutOfRangeException.
            RuleSet chosen = all[all.Length - 1];
            rules.setActiveRuleSet(chosen.getID());

            Assert.Equal(chosen.getID(), rules.getActiveRuleSet().getID());
            // Wait returns false after 10000 ms without a callback, which fails the assertion with
            // this message.
            Assert.True(events.Changed.Wait(10000), "no active rule set event");
            Assert.Equal(chosen.getDisplayName(), events.Last.getDisplayName());
            rules.removeRulesEventListener(events);
        }

        [Fact]
        public void UnknownRuleSetIsRefusedByTheClient()
        {
            RulesDelegate rules = RulesDelegateFactory.getInstance();

            Assert.ThrowsAny<SDKException>(() => rules.setActiveRuleSet("no-such-rule-set"));
        }

        private class RulesEvents : RulesEventAdapter
        {
            public readonly ManualResetEventSlim Changed = new ManualResetEventSlim(false);
            public RuleSet Last;

            public override void onActiveRuleSetChanged(RuleSet ruleSet)
            {
                Last = ruleSet;
                Changed.Set();
            }
        }
    }
}
