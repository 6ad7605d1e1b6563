namespace Siemens.OptiClient.PresenceService
{
  using System;
  using Siemens.OptiClient.Base.Contacts;

  /// <summary>
  /// The server asks the user (by id, with the user's contact) to set a presence.
  /// </summary>
  public class PresencePromptingEventArgs : EventArgs
  {
    public PresencePromptingEventArgs(string sUserId, Contact contact)
    {
      UserId = sUserId;
      Contact = contact;
    }

    public string UserId { get; private set; }

    public Contact Contact { get; private set; }
  }
}
