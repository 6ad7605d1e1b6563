namespace Siemens.OptiClient.Common.ComponentInfo
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// The info items of the running parts; tells when one comes or goes and when one changes its
  /// state.
  /// </summary>
  public static class ComponentInfoManager
  {
    public static event EventHandler ComponentItemCountChanged;
    public static event EventHandler ComponentItemStateChanged;

    public static InfoItem[] Items
    {
      get { lock (s_items) return s_items.ToArray(); }
    }

    public static void Add(InfoItem item)
    {
      lock (s_items)
      {
        if (s_items.Contains(item))
          return;
        s_items.Add(item);
      }
      Raise(ComponentItemCountChanged, item);
    }

    public static void Remove(InfoItem item)
    {
      bool bRemoved;
      lock (s_items)
        bRemoved = s_items.Remove(item);
      if (bRemoved)
        Raise(ComponentItemCountChanged, item);
    }

    internal static void OnStateChanged(InfoItem item)
    {
      Raise(ComponentItemStateChanged, item);
    }

    private static void Raise(EventHandler handler, InfoItem item)
    {
      if (handler != null)
        handler(item, EventArgs.Empty);
    }

    private static readonly List<InfoItem> s_items = new List<InfoItem>();
  }
}
