namespace Siemens.OptiClient.Base.Contacts
{
  using System;

  /// <summary>
  /// The user's own contact, the groups and teams on the UC server and the team invitations.
  /// </summary>
  public static partial class ContactManager
  {
    public enum SortOrder
    {
      firstname,
      surname,
      FirstName = firstname,
      LastName = surname
    }

    public enum DisplayNameOrder
    {
      FirstLast,
      LastFirst
    }

    /// <summary>
    /// How contact names are written: first name first, or last name first.
    /// </summary>
    public static DisplayNameOrder DisplayNameOrderSetting { get; set; }

    /// <summary>
    /// Whether joining a team takes the user's calls by default.
    /// </summary>
    public static bool TeamShallTakeMyCallsDefault { get; set; }

    /// <summary>
    /// How contact names are shown: first name first, or surname first.
    /// </summary>
    public static SortOrder SortOrderSetting { get; set; }

    public static readonly Contact MyOwn = new Contact();

    /// <summary>
    /// The free fields the contact manager keeps beside the contacts'.
    /// </summary>
    public static readonly CustomFields CustomFields = new CustomFields();

    public static readonly UCGroupCollection UCGroups = new UCGroupCollection();

    public static readonly UCGroupCollection UCTeams = new UCGroupCollection();

    /// <summary>
    /// Told when the user answers a team invitation.
    /// </summary>
    public static event UCTeamMemberInvitationAcceptedEventHandler Accepted;

    /// <summary>
    /// Notes the invitation to the team (by sInviter), for the user to answer.
    /// </summary>
    public static void TeamMemberInvitation(string sInviter, string sTeamId, string sTeamName)
    {
      UCTeams.AddNotification(sTeamId);
    }

    /// <summary>
    /// The user's answer to the team invitation.
    /// </summary>
    public static void AnswerTeamMemberInvitation(string sTeamId, bool bAccepted, bool bTakeMyCalls)
    {
      UCTeams.RemoveNotification(sTeamId);
      if (Accepted != null)
        Accepted(null, new UCTeamMemberInvitationAcceptedEventArgs(sTeamId, bAccepted, bTakeMyCalls));
    }
  }
}
