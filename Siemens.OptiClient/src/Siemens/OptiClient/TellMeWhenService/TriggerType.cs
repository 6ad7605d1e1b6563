namespace Siemens.OptiClient.TellMeWhenService
{
  /// <summary>
  /// What a tell-me-when watches (e.g. voice or presence availability), by its server id.
  /// </summary>
  public class TriggerType
  {
    public TriggerType(string sId, string sText)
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
