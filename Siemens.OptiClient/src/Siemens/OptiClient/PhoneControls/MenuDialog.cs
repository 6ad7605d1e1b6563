namespace Siemens.OptiClient.PhoneControls
{
  using System.Windows.Forms;

  /// <summary>
  /// A drop-down menu of a button with a contact search box; keys can be sent to the box.
  /// </summary>
  public class MenuDialog : Form
  {
    public MenuDialog()
    {
      FormBorderStyle = FormBorderStyle.None;
      ShowInTaskbar = false;
      m_textSearch.Dock = DockStyle.Top;
      Controls.Add(m_textSearch);
    }

    /// <summary>
    /// Sends the keys (SendKeys notation, e.g. "{TAB}") to the search box.
    /// </summary>
    public void SendKeyViaSearchForContact(string sKeys)
    {
      m_textSearch.Focus();
      SendKeys.Send(sKeys);
    }

    private readonly TextBox m_textSearch = new TextBox();
  }
}
