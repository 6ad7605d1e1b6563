/*
 * Builds the borderless, topmost, centred start-up window that shows the product name, tinted with
 * the default scheme color if one is set.
 */
namespace Siemens.OptiClient.Forms
{
  using System.Drawing;
  using System.Windows.Forms;
  using Siemens.OptiClient.Runtime;

  /// <summary>
  /// The start-up picture, shown while the client starts.
  /// </summary>
  public class SplashForm : Form
  {
    public SplashForm()
    {
      FormBorderStyle = FormBorderStyle.None;
      StartPosition = FormStartPosition.CenterScreen;
      ShowInTaskbar = false;
      TopMost = true;
      ClientSize = new Size(360, 180);
      Color scheme = ColorScheme.Default;
      // Empty means no scheme name or an unknown one; the form then keeps its standard color.
      if (!scheme.IsEmpty)
        BackColor = scheme;

      Label label = new Label();
      label.Dock = DockStyle.Fill;
      label.TextAlign = ContentAlignment.MiddleCenter;
      label.Font = new Font(label.Font.FontFamily, 14f);
      label.Text = Runtime.Application.ProductName;
      Controls.Add(label);
    }
  }
}
