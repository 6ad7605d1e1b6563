namespace Siemens.OptiClient.TellMeWhenService
{
  /// <summary>
  /// How a tell-me-when tells the user (e-mail, pop-up, connect), by its server id.
  /// </summary>
  public class TellMeWhenNotificationType
  {
    public TellMeWhenNotificationType(string sId, string sText)
    {
      ID = sId;
      Text = sText;
    }

    public string ID { get; private set; }

    public string Text { get; private set; }

    public override string ToString()
    {
      return Text;
    }
  }
}
