namespace Siemens.OptiClient.TellMeWhenService
{
  using System;
  using Siemens.OptiClient.Base.Contacts;

  /// <summary>
  /// One tell-me-when: whom to watch (the contact), for which state (trigger type and value),
  /// how to tell (notification type) and until when.
  /// </summary>
  public class TellMeWhenInfo
  {
    public TellMeWhenInfo()
    {
      SetTMWExpiry = TimeSpan.FromMinutes(1440);
    }

    public string TellMeWhenID { get; set; }

    public string ContactUserID { get; set; }

    public string ObservingUserID { get; set; }

    public Contact ContactInfo { get; set; }

    public TriggerType TriggerType { get; set; }

    public TriggerValue TriggerValue { get; set; }

    public TellMeWhenNotificationType NotificationType { get; set; }

    /// <summary>
    /// How long the tell-me-when lasts from its creation.
    /// </summary>
    public TimeSpan SetTMWExpiry { get; set; }

    public DateTime NotificationExpiryDateTime { get; set; }

    public string EmailSubject { get; set; }

    public string EmailBody { get; set; }

    /// <summary>
    /// Forgets what the tell-me-when refers to (the object is no longer used).
    /// </summary>
    public void Clear()
    {
      ContactInfo = null;
      TriggerType = null;
      TriggerValue = null;
      NotificationType = null;
    }
  }
}
