namespace Siemens.Communication
{
  /// <summary>
  /// A phone line of a provider, registered for its user id (the line's number).
  /// </summary>
  public class Line
  {
    public Line(string sUserId)
    {
      UserId = sUserId;
    }

    public string UserId { get; private set; }
  }
}
