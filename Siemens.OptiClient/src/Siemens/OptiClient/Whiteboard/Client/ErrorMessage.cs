namespace Siemens.OptiClient.Whiteboard.Client
{
  using System.Windows.Forms;

  /// <summary>
  /// An error told to the user in a dialog of its own.
  /// </summary>
  public class ErrorMessage
  {
    public ErrorMessage(string sTitle, string sText)
    {
      m_sTitle = sTitle;
      m_sText = sText;
    }

    public DialogResult ShowDialog()
    {
      return System.Windows.Forms.MessageBox.Show(m_sText, m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    private readonly string m_sTitle;
    private readonly string m_sText;
  }
}
