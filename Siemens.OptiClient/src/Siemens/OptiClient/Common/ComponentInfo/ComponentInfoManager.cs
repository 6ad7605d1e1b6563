namespace Siemens.OptiClient.Common.ComponentInfo
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// The info items of the running parts; tells when one comes or goes and when one changes its
  /// state.
  /// </summary>
  public static class ComponentInfoManager
  {
    public static event EventHandler ComponentItemCountChanged;
    public static event EventHandler ComponentItemStateChanged;

    /// <summary>
    /// The same as ComponentItemCountChanged and ComponentItemStateChanged, for the menus.
    /// </summary>
    public static event EventHandler InfoItemCountChanged
    {
      add { ComponentItemCountChanged += value; }
      remove { ComponentItemCountChanged -= value; }
    }

    public static event EventHandler InfoItemChanged
    {
      add { ComponentItemStateChanged += value; }
      remove { ComponentItemStateChanged -= value; }
    }

    /// <summary>
    /// The items added here and those of the running providers.
    /// </summary>
    public static InfoItem[] Items
    {
      get { lock (s_items) return s_items.Concat(Plugins.PluginManager.Plugins.OfType<Plugins.Providers.Provider>().SelectMany(p => p.InfoItems.ToArray())).ToArray(); }
    }

    public static InfoItem[] Errors
    {
      get { return Array.FindAll(Items, item => item.State == ComponentStates.Error || item.State == ComponentStates.ERROR || item.State == ComponentStates.error || item.State == ComponentStates.Failed || item.State == ComponentStates.FAILED || item.State == ComponentStates.Failure); }
    }

    public static InfoItem[] Warnings
    {
      get { return Array.FindAll(Items, item => item.State == ComponentStates.Warning); }
    }

    /// <summary>
    /// Shows the problems and their solutions of the errors and warnings.
    /// </summary>
    public static void ShowInfoDialog(System.Windows.Forms.IWin32Window owner, ComponentStates states, bool bModal)
    {
      System.Text.StringBuilder text = new System.Text.StringBuilder();
      foreach (InfoItem item in Errors)
        text.AppendLine(item.Id + ": " + item.ProblemText + " " + item.SolutionText);
      foreach (InfoItem item in Warnings)
        text.AppendLine(item.Id + ": " + item.ProblemText + " " + item.SolutionText);
      System.Windows.Forms.MessageBox.Show(owner, text.ToString());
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
