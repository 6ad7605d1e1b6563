/*
 * Declares the handler type and the event data that carry one contact for contact events.
 */
namespace Siemens.OptiClient.Base.Contacts
{
  using System;

  public delegate void ContactEventHandler(object sender, ContactEventArgs e);

  public class ContactEventArgs : EventArgs
  {
    public ContactEventArgs(Contact contact)
    {
      Contact = contact;
    }

    public Contact Contact { get; private set; }
  }
}
