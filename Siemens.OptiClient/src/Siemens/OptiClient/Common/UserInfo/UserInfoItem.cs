namespace Siemens.OptiClient.Common.UserInfo
{
  using System;

  /// <summary>
  /// A message for the user (a failure, a warning, a note) with its caption.
  /// </summary>
  public class UserInfoItem
  {
    public enum InfoStates
    {
      INFO,
      User,
      Warning,
      Error,
      Failure,
      FAILED
    }

    public UserInfoItem(InfoStates eState, string sCaption, string sText)
      : this(eState, sCaption, sText, null)
    {
    }

    /// <summary>
    /// A message with what the user may do about it.
    /// </summary>
    public UserInfoItem(InfoStates eState, string sCaption, string sText, Siemens.PluginModel.InfoAction action)
    {
      Action = action;
      State = eState;
      Caption = sCaption;
      Text = sText;
      Time = DateTime.Now;
    }

    public InfoStates State { get; private set; }

    public string Caption { get; private set; }

    public string Text { get; private set; }

    public DateTime Time { get; private set; }

    public Siemens.PluginModel.InfoAction Action { get; private set; }

    public override string ToString()
    {
      return State.ToString() + ": " + Caption + " - " + Text;
    }
  }
}
