namespace Siemens.OptiClient.Base
{
  using Siemens.OptiClient.Common.Commands;

  /// <summary>
  /// A command the user may give on a connection (e.g. drop, join).
  /// </summary>
  public class ConnectionCommand : Command
  {
    public ConnectionCommand(string sId, int iPriority, string sText, string sTooltipText)
      : base(sId, iPriority, sText, sTooltipText)
    {
    }
  }
}
