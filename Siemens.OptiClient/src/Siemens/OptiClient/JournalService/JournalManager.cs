namespace Siemens.OptiClient.JournalService
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// The entries of the call journal; tells when one comes or goes and when a bulk update starts
  /// and ends.
  /// </summary>
  public abstract class JournalManager
  {
    public event EventHandler<JournalItemEventArgs> ItemAdded;
    public event EventHandler<JournalItemEventArgs> ItemRemoved;
    public event EventHandler UpdateStarted;
    public event EventHandler UpdateFinished;

    public JournalItem[] Items
    {
      get { lock (m_items) return m_items.ToArray(); }
    }

    /// <summary>
    /// Adds the entry; false when it is there already.
    /// </summary>
    protected bool Add(JournalItem item)
    {
      lock (m_items)
      {
        if (item == null || m_items.Contains(item))
          return false;
        m_items.Add(item);
      }
      if (ItemAdded != null)
        ItemAdded(this, new JournalItemEventArgs(item));
      return true;
    }

    protected void Remove(JournalItem item)
    {
      bool bRemoved;
      lock (m_items)
        bRemoved = m_items.Remove(item);
      if (bRemoved && ItemRemoved != null)
        ItemRemoved(this, new JournalItemEventArgs(item));
    }

    protected void OnUpdateStarted()
    {
      if (UpdateStarted != null)
        UpdateStarted(this, EventArgs.Empty);
    }

    protected void OnUpdateFinished()
    {
      if (UpdateFinished != null)
        UpdateFinished(this, EventArgs.Empty);
    }

    private readonly List<JournalItem> m_items = new List<JournalItem>();
  }

  public class JournalItemEventArgs : EventArgs
  {
    public JournalItemEventArgs(JournalItem item)
    {
      Item = item;
    }

    public JournalItem Item { get; private set; }
  }
}
