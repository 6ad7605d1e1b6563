namespace Siemens.OptiClient.ConferenceService
{
  /// <summary>
  /// A participant of a conference that the conference manages (contact or external).
  /// </summary>
  public abstract class MemberNew : Member
  {
    protected MemberNew(Conference conference)
      : base(conference)
    {
    }
  }
}
