namespace Siemens.OptiClient.Common.ComponentInfo
{
  /// <summary>
  /// One line of a component's state for the user: how it fares, the problem and what to do.
  /// </summary>
  public class InfoItem
  {
    public InfoItem(string sId, ComponentStates state, string sProblemText, string sSolutionText)
    {
      Id = sId;
      ChangeTo(state, sProblemText, sSolutionText);
    }

    public InfoItem(string sId, ComponentStates state)
      : this(sId, state, string.Empty, string.Empty)
    {
    }

    public string Id { get; private set; }

    public ComponentStates State { get; private set; }

    public string ProblemText { get; private set; }

    public string SolutionText { get; private set; }

    /// <summary>
    /// Changes the state (ComponentInfoManager tells it); the texts are cleared.
    /// </summary>
    public void ChangeTo(ComponentStates state)
    {
      ChangeTo(state, string.Empty, string.Empty);
    }

    public void ChangeTo(ComponentStates state, string sProblemText)
    {
      ChangeTo(state, sProblemText, string.Empty);
    }

    public void ChangeTo(ComponentStates state, string sProblemText, string sSolutionText)
    {
      State = state;
      ProblemText = sProblemText;
      SolutionText = sSolutionText;
      ComponentInfoManager.OnStateChanged(this);
    }
  }
}
