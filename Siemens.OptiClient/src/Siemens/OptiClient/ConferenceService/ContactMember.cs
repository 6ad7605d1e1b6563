namespace Siemens.OptiClient.ConferenceService
{
  using Siemens.OptiClient.Base.Contacts;
  using Siemens.Runtime;

  /// <summary>
  /// A participant that is one of the contacts, reached at its address (Uri).
  /// </summary>
  public abstract class ContactMember : MemberNew
  {
    protected ContactMember(Conference conference, Contact contact)
      : base(conference)
    {
      Contact = contact;
    }

    public Uri Uri { get; protected set; }

    public string Text
    {
      get { return Contact != null ? Contact.FullName : (Uri != null ? Uri.Address : string.Empty); }
    }

    public abstract ResultArgs ChangeUriRequest(Uri uri);

    public abstract ResultArgs ChangeDialInRequest(bool bDialIn);

    public abstract ResultArgs ChangeModeratorRequest(bool bModerator);
  }
}
