// Stand-in for the Lync client model (Microsoft.Lync.Model): the client's states and the kinds of contact information.
namespace Microsoft.Lync.Model
{
  public enum ClientState
  {
    Invalid = -1,
    Uninitialized = 0,
    SignedOut = 1,
    SigningIn = 2,
    SignedIn = 3,
    SigningOut = 4
  }

  public enum ContactAvailability
  {
    Invalid = -1,
    None = 0,
    Free = 3500,
    FreeIdle = 5000,
    Busy = 6500,
    BusyIdle = 7500,
    DoNotDisturb = 9500,
    TemporarilyAway = 12500,
    Away = 15500,
    Offline = 18500
  }

  public enum ContactInformationType
  {
    Availability,
    Activity,
    ActivityId,
    DisplayName,
    FirstName,
    LastName,
    EmailAddress
  }

  public enum PublishableContactInformationType
  {
    Availability,
    ActivityId
  }
}
