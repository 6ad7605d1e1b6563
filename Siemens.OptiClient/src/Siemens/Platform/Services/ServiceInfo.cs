namespace Siemens.Platform.Services
{
  using System.Collections.Generic;

  /// <summary>
  /// The state items of the platform's services.
  /// </summary>
  public class ServiceInfo
  {
    public void Add(ServiceInfoItem item)
    {
      lock (m_items)
        m_items.Add(item);
    }

    public ServiceInfoItem[] Items
    {
      get { lock (m_items) return m_items.ToArray(); }
    }

    private readonly List<ServiceInfoItem> m_items = new List<ServiceInfoItem>();
  }
}
