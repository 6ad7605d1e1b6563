namespace Siemens.OptiClient.Common.Commands
{
  using System;
  using Siemens.Runtime;

  /// <summary>
  /// An entry a service offers to the user's menus: its id, place (priority), text and tooltip.
  /// </summary>
  public class Command
  {
    public Command(string sId, int iPriority, string sText, string sTooltipText)
    {
      Id = sId;
      Priority = iPriority;
      Text = sText;
      TooltipText = sTooltipText;
    }

    public string Id { get; private set; }

    public int Priority { get; private set; }

    public string Text { get; protected set; }

    public string TooltipText { get; protected set; }

    public delegate void InvokedEventHandler(object sender, InvokedEventArgs e);

    /// <summary>
    /// The user gave the command.
    /// </summary>
    public event InvokedEventHandler Invoked;

    public event EventHandler Changed;

    public bool Available { get; protected set; }

    public bool Enabled { get; protected set; }

    public bool Checked { get; protected set; }

    public void SetAvailable(bool bAvailable)
    {
      Available = bAvailable;
      OnChanged();
    }

    public void SetEnabled(bool bEnabled)
    {
      Enabled = bEnabled;
      OnChanged();
    }

    public void SetToolTipText(string sTooltipText)
    {
      TooltipText = sTooltipText;
      OnChanged();
    }

    /// <summary>
    /// Gives the command: tells the ones listening by Invoked.
    /// </summary>
    public virtual ResultArgs Invoke()
    {
      if (Invoked != null)
        Invoked(this, new InvokedEventArgs(this));
      return new ResultArgs(true);
    }

    private void OnChanged()
    {
      if (Changed != null)
        Changed(this, EventArgs.Empty);
    }
  }
}
