/*
 * Maps team operations onto the servlet's "team" paths: creating, reading, updating and deleting
 * teams, inviting and removing members, answering invitations, and changing admin rights and ONS
 * monitoring. Each method forwards to the shared WebRequestHandler and traces entry and exit. The
 * exit line sits in finally, so it is written on failure as well. Creation and invitation results
 * arrive as CreatedException: CreateTeam reads the new id from its Location, while
 * InviteTeamMember treats the absence of that exception as a failure. Read methods deserialize the
 * reply text with Json.NET and rewrap parse failures in IxdefenServletConnectorException carrying
 * the raw text.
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
    /// Member paths are built as team/{teamId}/member/{userId}, with both ids concatenated exactly
    /// as given.
    /// </summary>
    public class TeamConnector : ITeamConnector
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Handler injected by the constructor and shared by every call.
        /// </summary>
        private readonly WebRequestHandler _reqHandler;

        public TeamConnector(WebRequestHandler reqHandler)
        {
            _reqHandler = reqHandler;
        }

        public void AcceptInvitationToJoinATeam(string teamId, bool monitorOns = false)
        {
            Logger.Trace(">>> AcceptInvitationToJoinATeam <{0}> <{1}>", teamId, monitorOns);

            try
            {
                // With monitorOns true, the accept request carries a Member whose only set field
                // is MonitorOns. With the default false, no body is sent at all, so a false flag
                // is never sent explicitly here; UpdateOnsMonitoring, by contrast, always sends
                // the flag.
                if (monitorOns)
                {
                    Member member = new Member {MonitorOns = true};
                    _reqHandler.TriggerPostRequestStringResponse("team/" + teamId + "/member/accept", member);
                }
                else
                {
                    _reqHandler.TriggerPostRequestStringResponse("team/" + teamId + "/member/accept", null);
                }
            }
            finally
            {
                Logger.Trace("<<< AcceptInvitationToJoinATeam <{0}> <{1}>", teamId, monitorOns);
            }
        }

        public string CreateTeam(string name, string description)
        {
            Logger.Trace(">>> CreateTeam <{0}> <{1}>", name, description);

            // Type is fixed to TeamType.Team, and name and description are passed through without
            // checks. No Id is set, unlike UpdateTeam.
            Team team = new Team {Type = Team.TeamType.Team, Name = name, Description = description};

            string teamId = "";

            try
            {
                // As with rule cards, a successful creation surfaces as a CreatedException. A
                // normal return leaves teamId as "", and that empty string is what the method
                // returns.
                _reqHandler.TriggerPostRequestStringResponse("team", team);
            }
            catch (CreatedException ce)
            {
                if (ce.GetLocation() == null ||
                    string.IsNullOrEmpty(ce.GetLocation().AbsolutePath))
                {
                    throw new IxdefenServletConnectorException("Team was created but it's location is missing");
                }
                // The last segment of the Location path is the team id: /team/abc gives "abc".
                teamId = ce.GetLocation().AbsolutePath.Split('/').Last();
            }
            finally
            {
                Logger.Trace("<<< CreateTeam <{0}> <{1}> -> <{2}>", name, description, teamId);
            }

            return teamId;
        }

        public void DeclineInvitationToJoinATeam(string teamId)
        {
            Logger.Trace(">>> DeclineInvitationToJoinATeam <{0}>", teamId);

            try
            {
                // Declining uses the same member path shape as accepting, with a decline suffix
                // and no body.
                _reqHandler.TriggerPostRequestStringResponse("team/" + teamId + "/member/decline", null);
            }
            finally
            {
                Logger.Trace("<<< DeclineInvitationToJoinATeam <{0}>", teamId);
            }
        }

        public void DeleteTeam(string teamId)
        {
            Logger.Trace(">>> DeleteTeam <{0}>", teamId);

            try
            {
                // HTTP DELETE by team id; the reply text is ignored.
                _reqHandler.TriggerDeleteRequestStringResponse("team/" + teamId);
            }
            finally
            {
                Logger.Trace("<<< DeleteTeam <{0}>", teamId);
            }
        }

        public DeclinedPrompt[] GetAndRemoveDecliningMembersFromTeams()
        {
            Logger.Trace(">>> GetAndRemoveDecliningMembersFromTeams");

            string response = "";

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("team/getAndRemoveDecliningMembersFromTeams");

                // Parse failures become IxdefenServletConnectorException with the raw reply in the
                // message. Errors from the request itself propagate unchanged, with response still
                // "" in the exit trace.
                return (DeclinedPrompt[])JsonConvert.DeserializeObject(response, typeof(DeclinedPrompt[]));
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to DeclinedPrompt[]: <{1}>",
                    response, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetAndRemoveDecliningMembersFromTeams -> <{0}>", response);
            }
        }

        public Team[] GetAndRemoveDeletedMemberFromTeams()
        {
            Logger.Trace(">>> GetAndRemoveDeletedMemberFromTeams");

            string response = "";

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("team/getAndRemoveDeletedMemberFromTeams");

                // Same pattern as the declining-members read, but the reply is deserialized into
                // Team[] instead.
                return (Team[])JsonConvert.DeserializeObject(response, typeof(Team[]));
            }
            catch (JsonException e)
            {
                var msg =
                    String.Format("JsonException occured when trying to deserialize <{0}> to Team[]: <{1}>",
                        response, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetAndRemoveDeletedMemberFromTeams -> <{0}>", response);
            }
        }

        public Content[] GetInvitedToJoinTeams()
        {
            Logger.Trace(">>> GetInvitedToJoinTeams");

            string response = "";

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("team/getInvitedToTeams");

                // The reply is parsed as Content[]. Unlike GetAllObservations in
                // TellMeWhenConnector, no NoContentException is caught here, so one thrown by the
                // handler reaches the caller.
                return (Content[])JsonConvert.DeserializeObject(response, typeof(Content[]));
            }
            catch (JsonException e)
            {
                var msg =
                    String.Format("JsonException occured when trying to deserialize <{0}> to Content[]: <{1}>", response,
                        e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetInvitedToJoinTeams -> <{0}>", response);
            }
        }

        public Team[] GetTeams()
        {
            Logger.Trace(">>> GetTeams");

            string response = "";

            try
            {
                // GET on the bare "team" path lists teams, the same path CreateTeam POSTs to.
                response = _reqHandler.TriggerGetRequestStringResponse("team");

                return (Team[])JsonConvert.DeserializeObject(response, typeof(Team[]));
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to Team[]: <{1}>",
                    response, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetTeams -> <{0}>", response);
            }
        }

        public Team GetTeam(string teamId)
        {
            Logger.Trace(">>> GetTeam <{0}>", teamId);

            string response = "";

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("team/" + teamId);

                return (Team)JsonConvert.DeserializeObject(response, typeof(Team));
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to Team: <{1}>",
                    response, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetTeam <{0}> -> <{1}>", teamId, response);
            }
        }

        public Member GetTeamMember(string teamId, string teamMemberUserId)
        {
            Logger.Trace(">>> GetTeamMember <{0}> <{1}>", teamId, teamMemberUserId);

            string response = "";

            try
            {
                // Member lookup path: team/{teamId}/member/{teamMemberUserId}.
                response =
                    _reqHandler.TriggerGetRequestStringResponse("team/" + teamId +
                                                                "/member/" + teamMemberUserId);

                return (Member)JsonConvert.DeserializeObject(response, typeof(Member));
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to Member: <{1}>",
                    response, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetTeamMember <{0}> <{1}> -> <{2}>", teamId, teamMemberUserId, response);
            }
        }

        public void GrantAdminPrivilegesToTeamMember(string teamId, string teamMemberUserId)
        {
            Logger.Trace(">>> GrantAdminPrivilegesToTeamMember <{0}> <{1}>", teamId, teamMemberUserId);

            try
            {
                // Granting and revoking differ only in the final path segment (grantAdmin or
                // revokeAdmin). Both are POSTs with no body.
                _reqHandler.TriggerPostRequestStringResponse("team/" + teamId + "/member/" + teamMemberUserId + "/grantAdmin", null);
            }
            finally
            {
                Logger.Trace("<<< GrantAdminPrivilegesToTeamMember <{0}> <{1}>", teamId, teamMemberUserId);
            }
        }

        public void InviteTeamMember(string teamId, string teamMemberUserId)
        {
            Logger.Trace(">>> InviteTeamMember <{0}> <{1}>", teamId, teamMemberUserId);

            // Set only when the handler reports creation, and read in finally to decide success.
            bool wasCreated = false;

            try
            {
                // The invitation counts as successful only if this POST ends in a
                // CreatedException. The Location it carries is not read.
                _reqHandler.TriggerPostRequestStringResponse("team/" + teamId + "/member/" + teamMemberUserId, null);
            }
            catch (CreatedException)
            {
                wasCreated = true;
            }
            finally
            {
                Logger.Trace("<<< InviteTeamMember <{0}> <{1}> -> <{2}>", teamId, teamMemberUserId, wasCreated);

                // Because this throw sits in finally, it also runs when the request threw
                // something other than a CreatedException. In that case it replaces that exception
                // with an InternalServerErrorException carrying TeamAddMemberFailed. A normal
                // return from the POST is reported as the same failure.
                if (!wasCreated)
                {
                    throw new InternalServerErrorException(new List<ErrorCode> { ErrorCode.TeamAddMemberFailed });
                }
            }
        }

        public void RemoveTeamMember(string teamId, string teamMemberUserId)
        {
            Logger.Trace(">>> RemoveTeamMember <{0}> <{1}>", teamId, teamMemberUserId);

            try
            {
                // DELETE on the member path, the same path InviteTeamMember POSTs to.
                _reqHandler.TriggerDeleteRequestStringResponse("team/" + teamId + "/member/" +
                                                               teamMemberUserId);
            }
            finally
            {
                Logger.Trace("<<< RemoveTeamMember <{0}> <{1}>", teamId, teamMemberUserId);
            }
        }

        public void RevokeAdminPrivilegesFromTeamMember(string teamId, string teamMemberUserId)
        {
            Logger.Trace(">>> RevokeAdminPrivilegesFromTeamMember <{0}> <{1}>", teamId, teamMemberUserId);

            try
            {
                _reqHandler.TriggerPostRequestStringResponse("team/" + teamId + "/member/" + teamMemberUserId + "/revokeAdmin", null);
            }
            finally
            {
                Logger.Trace("<<< RevokeAdminPrivilegesFromTeamMember <{0}> <{1}>", teamId, teamMemberUserId);
            }
        }

        public void UpdateTeam(string teamId, string name, string description)
        {
            Logger.Trace(">>> UpdateTeam <{0}> <{1}> <{2}>", teamId, name, description);

            // Unlike CreateTeam, the body carries Id as well as Type, Name and Description, and
            // the same id also appears in the path.
            Team team = new Team { Id = teamId, Type = Team.TeamType.Team, Name = name, Description = description };

            try
            {
                _reqHandler.TriggerPutRequestStringResponse("team/" + teamId, team);
            }
            finally
            {
                Logger.Trace("<<< UpdateTeam <{0}> <{1}> <{2}>", teamId, name, description);
            }
        }

        public void UpdateOnsMonitoring(string teamId, bool monitorOns)
        {
            Logger.Trace(">>> UpdateOnsMonitoring <{0}> <{1}>", teamId, monitorOns);

            // The flag is always sent, whether true or false, as the only set field of the Member
            // body.
            Member member = new Member { MonitorOns = monitorOns };

            try
            {
                // This path ends at "member" with no user id segment, unlike the other member
                // operations.
                _reqHandler.TriggerPutRequestStringResponse("team/" + teamId + "/member", member);
            }
            finally
            {
                Logger.Trace("<<< UpdateOnsMonitoring <{0}> <{1}>", teamId, monitorOns);
            }
        }
    }
}
