/*
 * Platform services report how they fare through ServiceInfoItem objects; the enum gives the
 * possible states.
 */
namespace Siemens.Platform.Services
{
  public enum ServiceInfoState
  {
    Valid,
    ReachMaxAmount,
    Error
  }

  /// <summary>
  /// How a platform service fares, with the problem and what to do.
  /// </summary>
  public class ServiceInfoItem
  {
    /// <summary>
    /// Goes through ChangeTo, so problem and solution texts start empty rather than null.
    /// </summary>
    public ServiceInfoItem(string sName, ServiceInfoState eState)
    {
      Name = sName;
      ChangeTo(eState);
    }

    public string Name { get; private set; }

    public ServiceInfoState State { get; private set; }

    public string ProblemText { get; private set; }

    public string SolutionText { get; private set; }

    public void ChangeTo(ServiceInfoState eState)
    {
      ChangeTo(eState, string.Empty, string.Empty);
    }

    public void ChangeTo(ServiceInfoState eState, string sProblemText)
    {
      ChangeTo(eState, sProblemText, string.Empty);
    }

    /// <summary>
    /// Both shorter overloads end here, and all three fields are replaced, so a call without texts
    /// clears earlier ones to empty.
    /// </summary>
    public void ChangeTo(ServiceInfoState eState, string sProblemText, string sSolutionText)
    {
      State = eState;
      ProblemText = sProblemText;
      SolutionText = sSolutionText;
    }

    public override string ToString()
    {
      // The problem text is added only when non-empty, e.g. "Mail: Error - no server"; the
      // solution text is never shown.
      return Name + ": " + State.ToString() + (string.IsNullOrEmpty(ProblemText) ? "" : " - " + ProblemText);
    }
  }
}
