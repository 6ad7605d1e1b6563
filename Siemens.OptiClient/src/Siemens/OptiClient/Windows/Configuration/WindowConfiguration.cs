namespace Siemens.OptiClient.Windows.Configuration
{
  using System.Collections.Generic;

  /// <summary>
  /// The panels a window of the client shows.
  /// </summary>
  public class WindowConfiguration
  {
    public List<PanelConfiguration> Panels
    {
      get { return m_panels; }
    }

    private readonly List<PanelConfiguration> m_panels = new List<PanelConfiguration>();
  }
}
