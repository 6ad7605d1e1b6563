namespace Siemens.OptiClient.EventBroker
{
  using System;

  /// <summary>
  /// Marks a method (object sender, EventArgs e) that is called when the topic is published, on
  /// the thread the option names.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
  public sealed class EventSubscriptionAttribute : Attribute
  {
    /// <summary>
    /// A subscription called on the publisher's thread.
    /// </summary>
    public EventSubscriptionAttribute(string topic)
      : this(topic, ThreadOption.Publisher)
    {
    }

    public EventSubscriptionAttribute(string topic, ThreadOption threadOption)
    {
      Topic = topic;
      Thread = threadOption;
    }

    public string Topic { get; private set; }

    public ThreadOption Thread { get; private set; }
  }
}
