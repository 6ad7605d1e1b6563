namespace Siemens.OptiClient.MailboxService
{
  using Siemens.OptiClient.Common.Commands;

  /// <summary>
  /// A command of the mailbox menu.
  /// </summary>
  public class MailboxCommand : Command
  {
    public MailboxCommand(string sId, int iPriority, string sText, string sTooltipText)
      : base(sId, iPriority, sText, sTooltipText)
    {
    }
  }
}
