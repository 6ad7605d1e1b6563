namespace Siemens.OptiClient.MailboxService
{
  using Siemens.Runtime;

  /// <summary>
  /// A number the user's mailbox knows the user by (ANI identifier).
  /// </summary>
  public abstract class MailboxIdentifier
  {
    public string Identifier { get; protected set; }

    public abstract ResultArgs ChangeIdentifierRequest(string sIdentifier);
  }
}
