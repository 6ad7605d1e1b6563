namespace Siemens.OptiClient.Whiteboard.Client
{
  using System.Collections.Generic;
  using System.Windows.Forms;

  /// <summary>
  /// A page of the web client shown in a window of its own; one window a key, shown again and
  /// led to the new address when the key comes again.
  /// </summary>
  public class WebAccessWrapper
  {
    public WebAccessWrapper(string sKey, string sCaption, string sAddress)
    {
      m_sKey = sKey;
      m_sCaption = sCaption;
      m_sAddress = sAddress;
    }

    public void showWebDialog()
    {
      Form form;
      if (!s_forms.TryGetValue(m_sKey, out form) || form.IsDisposed)
      {
        form = new Form { Width = 600, Height = 650 };
        form.Controls.Add(new WebBrowser { Dock = DockStyle.Fill });
        s_forms[m_sKey] = form;
      }
      form.Text = m_sCaption;
      ((WebBrowser)form.Controls[0]).Navigate(m_sAddress);
      form.Show();
      form.Activate();
    }

    private static readonly Dictionary<string, Form> s_forms = new Dictionary<string, Form>();

    private readonly string m_sKey;
    private readonly string m_sCaption;
    private readonly string m_sAddress;
  }
}
