namespace Siemens.OptiClient.EventBroker
{
  /// <summary>
  /// Joins an object created outside the plug-in life cycle (a page, a conference) to the event
  /// broker: its publications and subscriptions take part from then on.
  /// </summary>
  public static class EventInspector
  {
    public static void Register(object component)
    {
      Broker.Instance.Register(component);
    }
  }
}
