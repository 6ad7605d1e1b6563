/*
 * Base of a roster entry: the constructor fixes its presence service, id and text, while derived
 * classes set its contact, permission and subscription and implement refreshing, reciprocating and
 * changing the permission.
 */
namespace Siemens.OptiClient.PresenceService
{
  using Siemens.OptiClient.Base.Contacts;
  using Siemens.Runtime;

  /// <summary>
  /// A user in the roster: whether the user lets them watch (Permission) and whether they are
  /// watched back (Subscription).
  /// </summary>
  public abstract class RosterItem
  {
    /// <summary>
    /// A new item's Permission is None, this enum's first member, until a derived class sets it.
    /// </summary>
    public enum Permissions
    {
      None,
      Request,
      Allow,
      Deny,
      Blocked,
      Clear
    }

    /// <summary>
    /// Subscription likewise starts as None.
    /// </summary>
    public enum Subscriptions
    {
      None,
      Requested,
      Subscribed
    }

    protected RosterItem(PresenceService servicePresence, string sId, string sText)
    {
      PresenceService = servicePresence;
      Id = sId;
      Text = sText;
    }

    public PresenceService PresenceService { get; private set; }

    public string Id { get; private set; }

    public string Text { get; private set; }

    public Contact Contact { get; protected set; }

    public Permissions Permission { get; protected set; }

    public Subscriptions Subscription { get; protected set; }

    public abstract Permissions RefreshPermission(string sUserId);

    public abstract bool Reciprocate();

    public abstract ResultArgs ChangePermission(Permissions ePermission);
  }
}
