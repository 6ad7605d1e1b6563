namespace Siemens.Collections.Generic
{
  using System;

  /// <summary>
  /// A list that tells when an item is added or removed.
  /// </summary>
  public class List<T>
  {
    public delegate void ItemEventHandler(object sender, ItemEventArgs e);

    public class ItemEventArgs : EventArgs
    {
      public ItemEventArgs(T value)
      {
        Value = value;
      }

      public T Value { get; private set; }
    }

    public event ItemEventHandler ItemAdded;
    public event ItemEventHandler ItemRemoved;

    public void Add(T item)
    {
      m_items.Add(item);
      if (ItemAdded != null)
        ItemAdded(this, new ItemEventArgs(item));
    }

    /// <summary>
    /// Removes the first equal item; nothing is told when there is none.
    /// </summary>
    public void Remove(T item)
    {
      if (m_items.Remove(item) && ItemRemoved != null)
        ItemRemoved(this, new ItemEventArgs(item));
    }

    public int Count
    {
      get { return m_items.Count; }
    }

    public T[] ToArray()
    {
      return m_items.ToArray();
    }

    public bool Contains(T item)
    {
      return m_items.Contains(item);
    }

    /// <summary>
    /// A copy of the items in their order.
    /// </summary>
    public T[] Items
    {
      get { return m_items.ToArray(); }
    }

    private readonly System.Collections.Generic.List<T> m_items = new System.Collections.Generic.List<T>();
  }
}
