/*
 * Builds a fixed-size, centered dialog titled with the entry assembly's name, with one label that
 * fills it and shows that name and version.
 */
namespace Siemens.OptiClient.Runtime.Base
{
  using System.Reflection;
  using System.Windows.Forms;

  /// <summary>
  /// Shows the program's name and version.
  /// </summary>
  public class AboutDialog : Form
  {
    public AboutDialog()
    {
      // Falls back to this class's assembly when there is no entry assembly, as when an unmanaged
      // host starts the code.
      AssemblyName entry = (Assembly.GetEntryAssembly() ?? typeof(AboutDialog).Assembly).GetName();
      Text = entry.Name;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterScreen;
      MaximizeBox = false;
      MinimizeBox = false;
      Controls.Add(new Label { Name = "labelVersion", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Text = entry.Name + " " + entry.Version });
    }
  }
}
