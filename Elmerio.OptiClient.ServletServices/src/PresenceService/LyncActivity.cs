/*
 * Same activity names and numbers as the contact service enum, declared separately and internal to
 * its assembly.
 */
namespace Elmerio.OptiClient.ServletServices.PresenceService
{
  internal enum LyncActivity
  {
    None = 0,
    Away = 1,
    BeRightBack = 2,
    Busy = 3,
    DoNotDisturb = 4,
    Free = 5,
    InAConference = 6,
    Inactive = 7,
    InAMeeting = 8,
    InPresentation = 9,
    OffWork = 10,
    OnThePhone = 11,
  }
}
