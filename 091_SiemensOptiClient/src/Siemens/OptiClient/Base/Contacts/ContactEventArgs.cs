namespace Siemens.OptiClient.Base.Contacts
{
  using System;

  public class ContactEventArgs : EventArgs
  {
    public ContactEventArgs(Contact contact)
    {
      Contact = contact;
    }

    public Contact Contact { get; private set; }
  }
}
