namespace Siemens.Windows.Forms
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// Shows a form as a popup at a screen point and hides it again when its parent closes or the
  /// popup loses the focus, as its options say.
  /// </summary>
  public class ShowPopupWindow
  {
    [Flags]
    public enum HideOptions
    {
      None = 0,
      HideOnParentClose = 1,
      HideOnWindowDeactivate = 2
    }

    public delegate void WindowHideHandler(Form window);

    public event WindowHideHandler WindowHide;

    public ShowPopupWindow(Form parent)
    {
      m_parent = parent;
    }

    public HideOptions HideOption { get; set; }

    public bool IsShown
    {
      get { return m_window != null; }
    }

    /// <summary>
    /// Shows the window with its top-left corner at the screen point.
    /// </summary>
    public void Show(Control owner, Point parentLocation, Form window, Point location)
    {
      m_window = window;
      window.StartPosition = FormStartPosition.Manual;
      window.Location = location;
      if ((HideOption & HideOptions.HideOnWindowDeactivate) != 0)
        window.Deactivate += Window_Hide;
      if ((HideOption & HideOptions.HideOnParentClose) != 0 && m_parent != null)
        m_parent.FormClosed += Window_Hide;
      window.Show();
      window.Activate();
    }

    public void Hide()
    {
      Form window = m_window;
      if (window == null)
        return;
      m_window = null;
      window.Deactivate -= Window_Hide;
      if (m_parent != null)
        m_parent.FormClosed -= Window_Hide;
      window.Hide();
      if (WindowHide != null)
        WindowHide(window);
    }

    private void Window_Hide(object sender, EventArgs e)
    {
      Hide();
    }

    private readonly Form m_parent;
    private Form m_window;
  }
}
