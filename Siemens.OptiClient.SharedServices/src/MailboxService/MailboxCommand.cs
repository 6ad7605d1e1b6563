/*
 * Derives a mailbox command that adds no behaviour: the constructor forwards id, priority, text
 * and tooltip to the base, and Invoke returns the base result unchanged.
 */
using Siemens.OptiClient.Data;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.Runtime;

namespace Siemens.OptiClient.SharedServices.MailboxService
	{
	public class MailboxCommand : Siemens.OptiClient.MailboxService.MailboxCommand
		{
		public MailboxCommand(string sId, int iPriority, string sText, string sTooltipText) : base(sId, iPriority, sText, sTooltipText)
			{
			}

		public override ResultArgs Invoke()
			{
			return base.Invoke();
			}
		}
	}
