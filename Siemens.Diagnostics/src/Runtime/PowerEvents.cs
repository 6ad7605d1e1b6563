namespace Siemens.Runtime
{
  using Microsoft.Win32;

  /// <summary>
  /// Tells the parts when the machine goes to sleep or resumes, so that they drop and restore
  /// their server connections.
  /// </summary>
  public static class PowerEvents
  {
    public delegate void PowerModeChangedEventHandler(PowerModeChangedEventArgs e);

    public static event PowerModeChangedEventHandler PowerModeChanged
    {
      add
      {
        lock (s_lock)
        {
          if (s_handlers == null)
            SystemEvents.PowerModeChanged += OnPowerModeChanged;
          s_handlers += value;
        }
      }
      remove
      {
        lock (s_lock)
        {
          s_handlers -= value;
          if (s_handlers == null)
            SystemEvents.PowerModeChanged -= OnPowerModeChanged;
        }
      }
    }

    private static void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
    {
      PowerModeChangedEventHandler handlers = s_handlers;
      if (handlers != null)
        handlers(e);
    }

    private static readonly object s_lock = new object();
    private static PowerModeChangedEventHandler s_handlers;
  }
}
