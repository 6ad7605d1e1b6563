namespace Siemens.OptiClient.Options
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Serialization;

  /// <summary>
  /// The options dialog: one tab for each option page that the loaded parts hand it.
  /// </summary>
  public class OptionsDialog : Form
  {
    /// <summary>
    /// Adds a source of option pages; it is asked for its pages each time the dialog opens, and
    /// a page's Text is its tab's title.
    /// </summary>
    public static void AddPageSource(Func<Control[]> source)
    {
      lock (s_pageSources)
      {
        s_pageSources.Add(source);
      }
    }

    /// <summary>
    /// bRuntime: opened from the running client (over its window, out of the task bar) rather
    /// than while it starts (on its own, in the task bar).
    /// </summary>
    public OptionsDialog(bool bRuntime)
    {
      IsRuntime = bRuntime;
      Text = "Options";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = false;
      MaximizeBox = false;
      ClientSize = new Size(480, 360);
      ShowInTaskbar = !bRuntime;
      StartPosition = bRuntime ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;

      TabControl tabs = new TabControl();
      tabs.Location = new Point(8, 8);
      tabs.Size = new Size(464, 308);
      tabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      foreach (Control page in CreatePages())
      {
        TabPage tab = new TabPage(page.Text);
        page.Dock = DockStyle.Fill;
        tab.Controls.Add(page);
        tabs.TabPages.Add(tab);
      }
      Controls.Add(tabs);

      Button ok = new Button();
      ok.Text = "OK";
      ok.DialogResult = DialogResult.OK;
      ok.Click += (sender, e) => ApplyChanges(tabs);
      ok.Location = new Point(316, 326);
      ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      Controls.Add(ok);
      AcceptButton = ok;

      Button cancel = new Button();
      cancel.Text = "Cancel";
      cancel.DialogResult = DialogResult.Cancel;
      cancel.Location = new Point(397, 326);
      cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      Controls.Add(cancel);
      CancelButton = cancel;
    }

    public bool IsRuntime { get; private set; }

    private static List<Control> CreatePages()
    {
      List<Func<Control[]>> sources;
      lock (s_pageSources)
      {
        sources = new List<Func<Control[]>>(s_pageSources);
      }
      List<Control> pages = new List<Control>(PluginManager.CreateOptionControls());
      foreach (Func<Control[]> source in sources)
      {
        Control[] created = source();
        if (created != null)
          pages.AddRange(created);
      }
      return pages;
    }

    /// <summary>
    /// Takes the changes of every page into its parameters, then writes the parameters of the
    /// plug-ins' pages.
    /// </summary>
    private static void ApplyChanges(TabControl tabs)
    {
      List<OptionControl> pages = tabs.TabPages.Cast<TabPage>().SelectMany(tab => tab.Controls.OfType<OptionControl>()).ToList();
      foreach (OptionControl page in pages)
        page.ApplyChanges();
      foreach (Parameter param in pages.Select(page => page.Owner).Where(owner => owner != null).Distinct())
        param.Write();
    }

    private static readonly List<Func<Control[]>> s_pageSources = new List<Func<Control[]>>();
  }
}
