/*
 * Event data for the conference classes: one carries a single conference, the other an array of
 * contacts, each set once by its constructor.
 */
namespace Siemens.OptiClient.ConferenceService
{
  using System;
  using Siemens.OptiClient.Base.Contacts;

  public class ConferenceEventArgs : EventArgs
  {
    public ConferenceEventArgs(Conference conference)
    {
      Conference = conference;
    }

    public Conference Conference { get; private set; }
  }

  public class ContactsEventArgs : EventArgs
  {
    public ContactsEventArgs(Contact[] contacts)
    {
      Contacts = contacts;
    }

    public Contact[] Contacts { get; private set; }
  }
}
