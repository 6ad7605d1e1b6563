namespace Siemens.PluginModel
{
  using System;

  /// <summary>
  /// An action of an info entry (e.g. in the tray's menu) that the user may start when it is
  /// enabled.
  /// </summary>
  public abstract class InfoAction
  {
    public event EventHandler EnabledChanged;

    public bool Enabled
    {
      get { return m_bEnabled; }
      set
      {
        if (m_bEnabled == value)
          return;
        m_bEnabled = value;
        if (EnabledChanged != null)
          EnabledChanged(this, EventArgs.Empty);
      }
    }

    public string Text { get; set; }

    public string TooltipText { get; set; }

    public string TooltipTitle { get; set; }

    public abstract void Run();

    private bool m_bEnabled;
  }
}
