/*
 * Holds the rule commands under one command manager created with "Rules" for both constructor
 * arguments, adding and removing them only from this assembly.
 */
using Siemens.OptiClient.Common.Commands;
using System.Collections.Generic;

namespace Siemens.OptiClient.SharedServices.RulesService
{
	internal class RulesCommandManager : CommandManager
	{
		public RulesCommandManager() : base("Rules", "Rules")
		{
		}

		internal void Add(RuleCommand ruleCommand)
		{
			base.Add(ruleCommand);
		}

		internal void Remove(RuleCommand ruleCommand)
		{
			base.Remove(ruleCommand);
		}
	}
}
