namespace Siemens.OptiClient.JournalService
{
  using System;
  using Siemens.OptiClient.Base.Contacts;

  /// <summary>
  /// Journal entries from the server: an entry of the contact at a time (with its media and record
  /// id), or the ids of the entries deleted.
  /// </summary>
  public class JournalReceivedEventArgs : EventArgs
  {
    public JournalReceivedEventArgs()
      : this(null, DateTime.Now, null, (string[])null)
    {
    }

    public JournalReceivedEventArgs(Contact contact, DateTime dateTime, string sMediaType, string sRecordId)
      : this(contact, dateTime, sMediaType, sRecordId == null ? null : new[] { sRecordId })
    {
    }

    public JournalReceivedEventArgs(Contact contact, DateTime dateTime, string sMediaType, string[] asRecordIds)
    {
      Contact = contact;
      DateTime = dateTime;
      MediaType = sMediaType;
      RecordIds = asRecordIds;
    }

    public Contact Contact { get; private set; }

    public DateTime DateTime { get; private set; }

    public string MediaType { get; private set; }

    public string[] RecordIds { get; private set; }
  }
}
