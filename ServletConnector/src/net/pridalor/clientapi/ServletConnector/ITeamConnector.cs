/*
 * Declares the team calls a connector user can make: creating, reading, changing and deleting
 * teams, inviting, removing and promoting members, answering invitations, and setting the
 * monitorOns flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// What TeamConnector offers to the users of IxdefenServletConnector; one method a request.
    /// </summary>
    public interface ITeamConnector
    {
        /// <summary>
        /// Omitting monitorOns passes false; UpdateOnsMonitoring takes a value of the same name for
        /// a team afterwards.
        /// </summary>
        void AcceptInvitationToJoinATeam(string teamId, bool monitorOns = false);

        string CreateTeam(string name, string description);

        void DeclineInvitationToJoinATeam(string teamId);

        void DeleteTeam(string teamId);

        DeclinedPrompt[] GetAndRemoveDecliningMembersFromTeams();

        Team[] GetAndRemoveDeletedMemberFromTeams();

        Content[] GetInvitedToJoinTeams();

        Team[] GetTeams();

        Team GetTeam(string teamId);

        /// <summary>
        /// Members are addressed by team id plus the member's user id, as in every member call
        /// below.
        /// </summary>
        Member GetTeamMember(string teamId, string teamMemberUserId);

        void GrantAdminPrivilegesToTeamMember(string teamId, string teamMemberUserId);

        void InviteTeamMember(string teamId, string teamMemberUserId);

        void RemoveTeamMember(string teamId, string teamMemberUserId);

        void RevokeAdminPrivilegesFromTeamMember(string teamId, string teamMemberUserId);

        void UpdateTeam(string teamId, string name, string description);

        void UpdateOnsMonitoring(string teamId, bool monitorOns);
    }
}
