namespace Siemens.OptiClient.ConferenceService
{
  /// <summary>
  /// Who is called when the user joins a running conference.
  /// </summary>
  public enum JoinOptions
  {
    JoinParticipant,
    OnlyFirstParticipant
  }
}
