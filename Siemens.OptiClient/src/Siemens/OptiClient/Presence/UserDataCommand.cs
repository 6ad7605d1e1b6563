namespace Siemens.OptiClient.Presence
{
  using Siemens.OptiClient.Common.Commands;

  /// <summary>
  /// A command of the user data menu (e.g. a location the user can set); it may be checked.
  /// </summary>
  public class UserDataCommand : Command
  {
    public UserDataCommand(string sId, int iPriority, string sText, string sTooltipText)
      : base(sId, iPriority, sText, sTooltipText)
    {
    }

    /// <summary>
    /// Checks or unchecks the command; false when it may not be.
    /// </summary>
    public virtual bool ChangeChecked(bool bChecked)
    {
      return false;
    }
  }
}
