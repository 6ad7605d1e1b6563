namespace Siemens.OptiClient.EventBroker
{
  using System;
  using System.Collections.Generic;
  using System.Reflection;
  using System.Runtime.ExceptionServices;
  using System.Threading;

  /// <summary>
  /// Joins the running components by topic: raising an event marked [EventPublication(topic)]
  /// calls every method marked [EventSubscription(topic, ...)] on the registered components, on
  /// the thread its option names. The client registers itself when it starts; the parts it loads
  /// are registered the same way.
  /// </summary>
  public sealed class Broker
  {
    public static Broker Instance
    {
      get { return s_instance; }
    }

    /// <summary>
    /// Joins the component's publications and subscriptions (public or not, of its class and its
    /// base classes) to their topics. A component registered already is left as it is.
    /// </summary>
    public void Register(object component)
    {
      lock (m_lock)
      {
        if (m_components.Contains(component))
          return;
        m_components.Add(component);

        for (Type type = component.GetType(); type != null; type = type.BaseType)
        {
          foreach (EventInfo eventInfo in type.GetEvents(Members))
          {
            foreach (EventPublicationAttribute publication in eventInfo.GetCustomAttributes(typeof(EventPublicationAttribute), false))
            {
              Publication p = new Publication(this, component, eventInfo, publication.Topic);
              eventInfo.GetAddMethod(true).Invoke(component, new object[] { p.Handler });
              m_publications.Add(p);
            }
          }
          foreach (MethodInfo method in type.GetMethods(Members))
          {
            foreach (EventSubscriptionAttribute subscription in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), false))
            {
              m_subscriptions.Add(new Subscription(component, method, subscription.Topic, subscription.Thread));
            }
          }
        }
      }
    }

    /// <summary>
    /// Parts the component from its topics: its events no longer publish and its methods are no
    /// longer called.
    /// </summary>
    public void Unregister(object component)
    {
      lock (m_lock)
      {
        if (!m_components.Remove(component))
          return;
        foreach (Publication p in m_publications.FindAll(x => x.Component == component))
        {
          p.Event.GetRemoveMethod(true).Invoke(component, new object[] { p.Handler });
        }
        m_publications.RemoveAll(x => x.Component == component);
        m_subscriptions.RemoveAll(x => x.Component == component);
      }
    }

    /// <summary>
    /// Calls the subscriptions of the topic; a subscription on the publisher's thread or the UI
    /// thread has run when this returns.
    /// </summary>
    private void Publish(string topic, object sender, EventArgs e)
    {
      List<Subscription> subscriptions;
      lock (m_lock)
      {
        subscriptions = m_subscriptions.FindAll(x => string.Equals(x.Topic, topic, StringComparison.Ordinal));
      }
      if (Siemens.Diagnostics.Trace.Active)
        Siemens.Diagnostics.Trace.WriteLine("Publishing '" + topic + "' to " + subscriptions.Count.ToString() + " subscription(s).", TraceCategory);

      foreach (Subscription subscription in subscriptions)
      {
        object[] args = new object[] { sender, e };
        switch (subscription.Thread)
        {
          case ThreadOption.UserInterface:
            SynchronizationContext context = Runtime.Application.SyncContext;
            // already on the UI thread (or no UI yet): call at once
            if (context == null || Thread.CurrentThread == Runtime.Application.UiThread)
              subscription.Invoke(args);
            else
              context.Send(state => subscription.Invoke(args), null);
            break;
          case ThreadOption.BackgroundThread:
            ThreadPool.QueueUserWorkItem(state => subscription.Invoke(args));
            break;
          default:
            subscription.Invoke(args);
            break;
        }
      }
    }

    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    private const string TraceCategory = "EVBRO";
    private static readonly Broker s_instance = new Broker();
    private readonly object m_lock = new object();
    private readonly List<object> m_components = new List<object>();
    private readonly List<Publication> m_publications = new List<Publication>();
    private readonly List<Subscription> m_subscriptions = new List<Subscription>();

    /// <summary>
    /// The handler added to a published event: raising the event publishes the topic.
    /// </summary>
    private sealed class Publication
    {
      public Publication(Broker broker, object component, EventInfo eventInfo, string topic)
      {
        m_broker = broker;
        m_topic = topic;
        Component = component;
        Event = eventInfo;
        Handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, typeof(Publication).GetMethod("OnEvent", BindingFlags.Instance | BindingFlags.NonPublic));
      }

      public object Component { get; private set; }
      public EventInfo Event { get; private set; }
      public Delegate Handler { get; private set; }

      private void OnEvent(object sender, EventArgs e)
      {
        m_broker.Publish(m_topic, sender, e);
      }

      private readonly Broker m_broker;
      private readonly string m_topic;
    }

    private sealed class Subscription
    {
      public Subscription(object component, MethodInfo method, string topic, ThreadOption thread)
      {
        Component = component;
        Method = method;
        Topic = topic;
        Thread = thread;
      }

      public object Component { get; private set; }
      public MethodInfo Method { get; private set; }
      public string Topic { get; private set; }
      public ThreadOption Thread { get; private set; }

      /// <summary>
      /// Calls the method; what it throws reaches the caller as thrown.
      /// </summary>
      public void Invoke(object[] args)
      {
        try
        {
          Method.Invoke(Component, args);
        }
        catch (TargetInvocationException e)
        {
          ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
      }
    }
  }
}
