namespace Siemens.OptiClient.Windows.Forms
{
  using System.Windows.Forms;
  using Siemens.OptiClient.Windows.Configuration;

  /// <summary>
  /// A window of the client that shows views in panels, as its configuration says.
  /// </summary>
  public class ViewForm : Form
  {
    public WindowConfiguration Configuration { get; set; }
  }
}
