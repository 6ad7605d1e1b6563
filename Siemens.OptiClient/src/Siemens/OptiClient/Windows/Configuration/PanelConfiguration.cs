namespace Siemens.OptiClient.Windows.Configuration
{
  /// <summary>
  /// A panel of a window: the view it shows and whether it is visible.
  /// </summary>
  public class PanelConfiguration
  {
    public string ViewId { get; set; }

    public string SecondaryViewId { get; set; }

    public bool Visible { get; set; }

    public string ViewIdCombindWithSecondaryViewId
    {
      get { return ViewId + "." + SecondaryViewId; }
    }
  }
}
