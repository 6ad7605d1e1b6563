/*
 * A rule-set command that starts available and enabled, lets any caller set its checked state, and
 * lets this assembly change its text.
 */
using Siemens.OptiClient.RulesService;

namespace Siemens.OptiClient.SharedServices.RulesService
{
	public class RuleCommand : Siemens.OptiClient.RulesService.RuleCommand
	{
		public RuleCommand(string sId, int iPriority, string sText,
			string sTooltipText) : base(sId, iPriority, sText, sTooltipText)
		{
			Available	= true;
			Enabled		= true;
		}

		public override bool ChangeChecked(bool bChecked)
		{
			Checked = bChecked;
			return true;
		}

		internal void ChangeText(string sText)
		{
			Text = sText;
		}
	}
}
