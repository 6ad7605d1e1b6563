namespace Siemens.Windows.Forms
{
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// The client's windows: the master window and the tray icon, which the runtime creates at
  /// start.
  /// </summary>
  public static class WindowManager
  {
    /// <summary>
    /// How the toolbars of the client's windows are drawn.
    /// </summary>
    public enum ToolBarStyles
    {
      Default
    }

    /// <summary>
    /// The master window; null before the client has started and after it has shut down.
    /// </summary>
    public static Form MasterForm { get; internal set; }

    /// <summary>
    /// The client's main window (the master window): closing it ends the client.
    /// </summary>
    public static Form MainForm
    {
      get { return MasterForm; }
    }

    /// <summary>
    /// Whether the desktop draws windows with the glass effect (Aero); never under Mono, which draws its own frames.
    /// </summary>
    public static bool IsAeroActive()
    {
      return System.Type.GetType("Mono.Runtime") == null && System.Environment.OSVersion.Platform == System.PlatformID.Win32NT && System.Environment.OSVersion.Version.Major >= 6;
    }

    /// <summary>
    /// How a window of the client is drawn.
    /// </summary>
    public enum WindowStyles
    {
      Default,
      BalloonSharpEffect
    }

    /// <summary>
    /// The current toolbar style.
    /// </summary>
    public static ToolBarStyles ToolBarStyle { get; internal set; }

    /// <summary>
    /// Changes the tray icon's picture; an icon given before the tray icon exists is used when it
    /// is created.
    /// </summary>
    public static void OnChangeNotifyIcon(Icon icon)
    {
      s_notifyIconImage = icon;
      if (s_notifyIcon != null && icon != null)
        s_notifyIcon.Icon = icon;
    }

    /// <summary>
    /// Shows the tray icon for the master window, with the picture given last or the window's,
    /// and the window's context menu as its menu.
    /// </summary>
    internal static void CreateNotifyIcon(Form masterForm)
    {
      s_notifyIcon = new NotifyIcon();
      s_notifyIcon.Text = masterForm.Text;
      s_notifyIcon.ContextMenuStrip = masterForm.ContextMenuStrip;
      s_notifyIcon.Icon = s_notifyIconImage ?? masterForm.Icon;
      s_notifyIcon.Visible = true;
    }

    internal static NotifyIcon NotifyIcon
    {
      get { return s_notifyIcon; }
    }

    /// <summary>
    /// Removes the tray icon, so none stays behind in the tray when the client ends.
    /// </summary>
    internal static void RemoveNotifyIcon()
    {
      if (s_notifyIcon != null)
      {
        s_notifyIcon.Visible = false;
        s_notifyIcon.Dispose();
        s_notifyIcon = null;
      }
    }

    private static NotifyIcon s_notifyIcon;
    private static Icon s_notifyIconImage;
  }
}
