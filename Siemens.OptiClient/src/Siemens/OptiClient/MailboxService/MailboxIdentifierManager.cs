/*
 * Keeps the user's mailbox identifiers in a lock-guarded list that subclasses change through Add,
 * Remove and Clear once their abstract add and remove requests are done. Each change raises
 * Changed after the lock is released. Readers get a copied snapshot from Items and the current
 * size from Count.
 */
namespace Siemens.OptiClient.MailboxService
{
  using System;
  using System.Collections.Generic;
  using Siemens.Runtime;

  /// <summary>
  /// The mailbox identifiers of the user; the provider adds and removes them with its server.
  /// </summary>
  public abstract class MailboxIdentifierManager
  {
    /// <summary>
    /// The success constructor carries the new identifier; the failure constructor leaves
    /// MailboxIdentifier null.
    /// </summary>
    public class MailboxIdentifierResultArgs : ResultArgs
    {
      public MailboxIdentifierResultArgs(MailboxIdentifier mailboxIdentifier)
        : base(true)
      {
        MailboxIdentifier = mailboxIdentifier;
      }

      public MailboxIdentifierResultArgs(string sProblemText, string sSolutionText)
        : base(sProblemText, sSolutionText)
      {
      }

      public MailboxIdentifier MailboxIdentifier { get; private set; }
    }

    public event EventHandler Changed;

    public MailboxIdentifier[] Items
    {
      // ToArray copies under the lock, so a caller looping over the array is unaffected by later
      // changes.
      get { lock (m_items) return m_items.ToArray(); }
    }

    public int Count
    {
      get { lock (m_items) return m_items.Count; }
    }

    public abstract MailboxIdentifierResultArgs AddMailboxIdentifierRequest(string phoneNumber);

    public abstract ResultArgs RemoveMailboxIdentifierRequest(MailboxIdentifier mailboxidentifier);

    protected void Add(MailboxIdentifier mailboxIdentifier)
    {
      lock (m_items)
        m_items.Add(mailboxIdentifier);
      // Raised outside the lock, so handlers that read Items or Count run without the lock held.
      OnChanged();
    }

    protected void Remove(MailboxIdentifier mailboxIdentifier)
    {
      lock (m_items)
        m_items.Remove(mailboxIdentifier);
      // Changed is raised even when Remove found no matching item.
      OnChanged();
    }

    protected void Clear()
    {
      lock (m_items)
        m_items.Clear();
      OnChanged();
    }

    private void OnChanged()
    {
      if (Changed != null)
        Changed(this, EventArgs.Empty);
    }

    private readonly List<MailboxIdentifier> m_items = new List<MailboxIdentifier>();
  }
}
