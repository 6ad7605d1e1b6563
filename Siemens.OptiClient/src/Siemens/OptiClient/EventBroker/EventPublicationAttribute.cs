namespace Siemens.OptiClient.EventBroker
{
  using System;

  /// <summary>
  /// Marks an event whose raising publishes the topic to every subscription of the same topic.
  /// </summary>
  [AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
  public sealed class EventPublicationAttribute : Attribute
  {
    public EventPublicationAttribute(string topic)
    {
      Topic = topic;
    }

    public string Topic { get; private set; }
  }
}
