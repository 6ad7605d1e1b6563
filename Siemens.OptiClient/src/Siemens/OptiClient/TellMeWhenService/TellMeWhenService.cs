/*
 * Abstract base a provider derives from to keep the user's tell-me-whens. Callers create, update
 * and delete TellMeWhenInfo objects and read the choices they can set (notification types, trigger
 * types, the values of one trigger type) through the abstract methods. The provider reports
 * changes and met conditions by calling the protected On methods, which raise the four events.
 */
namespace Siemens.OptiClient.TellMeWhenService
{
  using System;
  using Siemens.OptiClient.Base.Contacts;
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;

  /// <summary>
  /// The user's tell-me-whens; a provider keeps them with its server and tells the changes and
  /// the met conditions by the events.
  /// </summary>
  public abstract class TellMeWhenService : Service
  {
    protected TellMeWhenService(Plugin plugin, string sId, string sText)
      : base(plugin, sId, sText)
    {
    }

    /// <summary>
    /// Each event carries the affected TellMeWhenInfo; in this class they are raised only through
    /// the On methods below.
    /// </summary>
    public event EventHandler<TellMeWhenListEventArgs> TellMeWhenAdded;
    public event EventHandler<TellMeWhenListEventArgs> TellMeWhenUpdated;
    public event EventHandler<TellMeWhenListEventArgs> TellMeWhenDeleted;
    public event EventHandler<TellMeWhenListEventArgs> TellMeWhenTriggered;

    /// <summary>
    /// Whether the user's licence allows tell-me-when.
    /// </summary>
    public bool LicenseTellMeWhen { get; protected set; }

    public abstract void CreateTellMeWhen(TellMeWhenInfo tellMeWhenInfo);
    public abstract void DeleteTellMeWhen(TellMeWhenInfo tellMeWhenInfo);
    public abstract void UpdateTellMeWhen(TellMeWhenInfo tellMeWhenInfo);
    public abstract TellMeWhenInfo GetTellMeWhenByContact(Contact contact);
    public abstract TellMeWhenInfo[] GetAllTellMeWhen();
    public abstract TellMeWhenNotificationType[] GetNotificationTypes();
    public abstract TriggerType[] GetTriggerTypes();
    /// <summary>
    /// Takes the chosen trigger type, so the values are asked for one trigger type at a time.
    /// </summary>
    public abstract TriggerValue[] GetTriggerValues(TriggerType triggerType);

    /// <summary>
    /// Each On method is virtual so a provider can override it; it raises the event with this
    /// service as sender and does nothing when no handler is attached.
    /// </summary>
    protected virtual void OnTellMeWhenAdded(TellMeWhenListEventArgs e)
    {
      if (TellMeWhenAdded != null)
        TellMeWhenAdded(this, e);
    }

    protected virtual void OnTellMeWhenUpdated(TellMeWhenListEventArgs e)
    {
      if (TellMeWhenUpdated != null)
        TellMeWhenUpdated(this, e);
    }

    protected virtual void OnTellMeWhenDeleted(TellMeWhenListEventArgs e)
    {
      if (TellMeWhenDeleted != null)
        TellMeWhenDeleted(this, e);
    }

    protected virtual void OnTellMeWhenTriggered(TellMeWhenListEventArgs e)
    {
      if (TellMeWhenTriggered != null)
        TellMeWhenTriggered(this, e);
    }
  }
}
