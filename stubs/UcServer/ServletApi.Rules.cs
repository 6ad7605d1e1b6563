// Stand-in for the UC server (ixdefen-servlets REST API and its WebSocket) that ServletConnector talks to.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UcServer
{
    /// <summary>Rules, tell-me-when observations, teams and voicemails.</summary>
    public partial class ServletApi
    {
        private readonly Store _ruleCards = new Store("id", "rulecard-");
        private readonly Store _ruleProfiles = new Store("id", "profile-");
        private readonly Store _observations = new Store("observationId", "observation-", true);
        private readonly Store _teams = new Store("id", "team-");
        private readonly Store _voicemails = new Store("mailId", "voicemail-", true);

        private ApiReply Rules(ApiRequest r)
        {
            string path = r.Path;
            if (path == "rules" && r.Method == "GET")
            {
                return ApiReply.Ok(new JObject
                {
                    ["profiles"] = new JArray(_ruleProfiles.Items),
                    ["ruleCards"] = new JArray(_ruleCards.Items)
                });
            }
            if (path == "rules/forwarding") return Document(r, path);
            if (path == "rules/ruleprofile" && r.Method == "PUT") return ActivateProfile(r.Json as JObject);
            if (path.StartsWith("rules/rulecard")) return Collection(r, _ruleCards, 2, 2, "rules/rulecard", null);
            return NotServed(r);
        }

        /// <summary>
        /// The profile sent becomes the one active profile (known by its id, else kept as a new
        /// one); an empty body deactivates every profile.
        /// </summary>
        private ApiReply ActivateProfile(JObject profile)
        {
            foreach (JObject known in _ruleProfiles.Items) known["active"] = false;
            if (profile == null) return ApiReply.Ok(null);
            string id = (string)profile["id"];
            JObject active = id == null ? null : _ruleProfiles.Get(id);
            if (active == null) active = _ruleProfiles.Add(profile);
            active["active"] = true;
            return ApiReply.Ok(null);
        }

        private ApiReply TellMeWhen(ApiRequest r)
        {
            if (r.Method == "POST" && r.Segments.Length == 1)
            {
                var observation = (JObject)r.Json;
                if (observation == null || string.IsNullOrEmpty((string)observation["observed"]))
                {
                    return ApiReply.Error(400, "_error.User-ObservedMissing_");
                }
                observation["observer"] = _userId;
                observation["expireTimeMillis"] = ExpireTimeMillis(observation); // ServletApi.TellMeWhen.cs
            }
            return Collection(r, _observations, 1, 2, "tellmewhen/id", (change, observation) =>
            {
                if (change == "added")
                    _push("TellMeWhen", new JObject { ["type"] = "OBSERVATION_SET", ["observationSet"] = new JObject { ["observation"] = observation, ["eventType"] = "OBSERVATION_SET" } });
                else if (change == "removed")
                    _push("TellMeWhen", ObservationRemoved(observation));
            });
        }

        /// <summary>
        /// A user who becomes available meets the observations of that user: each observer is told
        /// (OBSERVATION_NOTIFICATION) and the observation is done (OBSERVATION_REMOVED).
        /// </summary>
        private void Observed(string user, string state)
        {
            if (state != "AVAILABLE") return;
            foreach (JObject observation in _observations.Items.Where(o => (string)o["observed"] == user))
            {
                _observations.Remove((string)observation["observationId"]);
                _pushTo((string)observation["observer"], "TellMeWhen", new JObject
                {
                    ["type"] = "OBSERVATION_NOTIFICATION",
                    ["observationNotification"] = new JObject
                    {
                        ["observationId"] = observation["observationId"], ["observer"] = observation["observer"], ["observed"] = user,
                        ["eventType"] = "OBSERVATION_NOTIFICATION", ["eventCause"] = observation["trigger"], ["eventAction"] = observation["notification"]
                    }
                });
                _pushTo((string)observation["observer"], "TellMeWhen", ObservationRemoved(observation));
            }
        }

        private ApiReply Team(ApiRequest r)
        {
            string[] s = r.Segments;
            if (s.Length == 2 && s[1].StartsWith("get"))
            {
                // Invitations, declines and removals come from other users; this server has one.
                return ApiReply.With(204);
            }
            if (s.Length == 1 && r.Method == "POST")
            {
                var team = (JObject)r.Json;
                team["creatorUserId"] = _userId;
                team["members"] = new JArray(Member(_userId, "ACTIVE", true));
            }
            if (s.Length >= 3 && s[2] == "member") return TeamMember(r, _teams.Get(s[1]));
            return Collection(r, _teams, 1, 1, "team", null);
        }

        private JObject Member(string userId, string state, bool owner)
        {
            return new JObject { ["userId"] = userId, ["state"] = state, ["owner"] = owner, ["me"] = userId == _userId };
        }

        /// <summary>team/{id}/member[/{userId}[/grantAdmin|revokeAdmin]] and member/accept|decline.</summary>
        private ApiReply TeamMember(ApiRequest r, JObject team)
        {
            if (team == null) return ApiReply.Error(404, "_error.Team-NotFound_");
            var members = (JArray)(team["members"] ?? (team["members"] = new JArray()));
            string[] s = r.Segments;
            bool ownCommand = s.Length == 4 && (s[3] == "accept" || s[3] == "decline");
            string userId = s.Length > 3 && !ownCommand ? s[3] : _userId;
            string command = s.Length == 5 ? s[4] : ownCommand ? s[3] : "";
            JObject member = members.OfType<JObject>().FirstOrDefault(m => (string)m["userId"] == userId);

            switch (r.Method + " " + command)
            {
                case "POST ":
                    if (member != null) return ApiReply.Error(409, "_error.Team-AddMemberFailed_");
                    member = Member(userId, "INVITED", false);
                    members.Add(member);
                    return ApiReply.Created(string.Join("/", s), member);
                case "GET ":
                    return member == null ? ApiReply.Error(404, "_error.Team-NotFound_") : ApiReply.Ok(member);
                case "DELETE ":
                    if (member == null) return ApiReply.Error(404, "_error.Team-NotFound_");
                    member.Remove();
                    return ApiReply.Ok(null);
                case "POST grantAdmin":
                case "POST revokeAdmin":
                    if (member == null) return ApiReply.Error(404, "_error.Team-NotFound_");
                    member["owner"] = command == "grantAdmin";
                    return ApiReply.Ok(null);
                case "POST accept":
                case "POST decline":
                    if (member == null) return ApiReply.Error(404, "_error.Team-NotFound_");
                    member["state"] = command == "accept" ? "ACTIVE" : "DECLINED";
                    return ApiReply.Ok(null);
                case "PUT ":
                    if (s.Length == 3 && r.Json is JObject update)
                    {
                        JObject own = members.OfType<JObject>().FirstOrDefault(m => (string)m["userId"] == _userId);
                        if (own != null) own.Merge(update);
                        return ApiReply.Ok(null);
                    }
                    break;
            }
            return NotServed(r);
        }

        /// <summary>Voicemails are left by callers; this server has none until one is stored.</summary>
        private ApiReply Voicemail(ApiRequest r)
        {
            string[] s = r.Segments;
            if (s.Length == 1 && r.Method == "GET")
            {
                long since;
                long.TryParse(r.Query["modSince"], out since);
                return ApiReply.List(_voicemails.Items.Where(v => (long?)v["modified"] > since || since == 0));
            }
            if (s.Length == 3 && r.Method == "PUT")
            {
                JObject voicemail = _voicemails.Get(s[2]);
                if (voicemail == null) return ApiReply.Error(404, "_error.Voicemail-NotFound_");
                voicemail["read"] = r.Json["read"];
                voicemail["modified"] = Now;
                return ApiReply.Ok(null);
            }
            // POST voicemail: the mailbox system leaves a new (unread) voicemail; the user hears of the unread count.
            return Collection(r, _voicemails, 1, 2, "voicemail/id", (change, voicemail) =>
            {
                if (change != "added") return;
                voicemail["read"] = false;
                voicemail["timestamp"] = voicemail["modified"] = Now;
                _push("Voicemail", new JObject
                {
                    ["type"] = "NEW",
                    ["newMailsWaiting"] = new JObject { ["eventType"] = "NEW", ["newMails"] = _voicemails.Items.Count(v => !(bool)v["read"]) }
                });
            });
        }
    }
}
