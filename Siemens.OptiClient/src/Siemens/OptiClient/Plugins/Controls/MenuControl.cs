namespace Siemens.OptiClient.Plugins.Controls
{
  using System;

  /// <summary>
  /// A menu entry that can be checked; invoking it runs its action.
  /// </summary>
  public class MenuControl
  {
    public event EventHandler CheckedChanged;

    public event EventHandler Invoked;

    public bool Checked
    {
      get { return m_bChecked; }
      set
      {
        if (m_bChecked == value)
          return;
        m_bChecked = value;
        if (CheckedChanged != null)
          CheckedChanged(this, EventArgs.Empty);
      }
    }

    public void Invoke()
    {
      if (Invoked != null)
        Invoked(this, EventArgs.Empty);
    }

    private bool m_bChecked;
  }
}
