/*
 * Collects the user messages in one static list guarded by its own lock, and hands them out as
 * snapshots.
 */
namespace Siemens.OptiClient.Common.UserInfo
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// The messages for the user, newest last; tells when one comes.
  /// </summary>
  public static class UserInfoManager
  {
    public static event EventHandler Added;

    public static UserInfoItem[] Items
    {
      get { lock (s_items) return s_items.ToArray(); }
    }

    public static void Add(UserInfoItem item)
    {
      lock (s_items)
        s_items.Add(item);
      if (Siemens.Diagnostics.Trace.Active)
        Siemens.Diagnostics.Trace.WriteLine(item.ToString(), "USRINF");
      // Added fires after the item is stored and traced, outside the lock, with the item as
      // sender, so a handler already finds it in Items.
      if (Added != null)
        Added(item, EventArgs.Empty);
    }

    private static readonly List<UserInfoItem> s_items = new List<UserInfoItem>();
  }
}
