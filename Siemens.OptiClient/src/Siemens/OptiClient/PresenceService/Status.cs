namespace Siemens.OptiClient.PresenceService
{
  /// <summary>
  /// A presence status of a presence service: its id (e.g. "osc_available"), its text and whether
  /// the user may choose it.
  /// </summary>
  public class Status
  {
    public Status(string sServiceId, bool bSelectable, string sId, string sText)
    {
      ServiceId = sServiceId;
      Selectable = bSelectable;
      Id = sId;
      Text = sText;
    }

    public string ServiceId { get; private set; }

    public bool Selectable { get; private set; }

    public string Id { get; set; }

    public string Text { get; set; }

    public override string ToString()
    {
      return Id;
    }
  }
}
