/*
 * Passes the user's answer to a team invitation to the handlers as one Answer object.
 */
namespace Siemens.OptiClient.Base.Contacts
{
  using System;

  public delegate void UCTeamMemberInvitationAcceptedEventHandler(object sender, UCTeamMemberInvitationAcceptedEventArgs e);

  /// <summary>
  /// The user's answer to an invitation to join a team.
  /// </summary>
  public class UCTeamMemberInvitationAcceptedEventArgs : EventArgs
  {
    public UCTeamMemberInvitationAcceptedEventArgs(string sTeamId, bool bAccepted, bool bTakeMyCalls)
    {
      // Packs the three values into one Answer, whose properties stay settable for the handlers.
      UCTeamMemberInvitationAccepted = new Answer { TeamId = sTeamId, Accepted = bAccepted, TakeMyCalls = bTakeMyCalls };
    }

    public Answer UCTeamMemberInvitationAccepted { get; private set; }

    public class Answer
    {
      public string TeamId { get; set; }

      public bool Accepted { get; set; }

      public bool TakeMyCalls { get; set; }
    }
  }
}
