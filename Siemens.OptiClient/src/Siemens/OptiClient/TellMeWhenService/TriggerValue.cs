namespace Siemens.OptiClient.TellMeWhenService
{
  /// <summary>
  /// The state a tell-me-when waits for, by its server id.
  /// </summary>
  public class TriggerValue
  {
    public TriggerValue(string sId, string sText)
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
