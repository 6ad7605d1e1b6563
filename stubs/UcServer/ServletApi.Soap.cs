// Stand-in for the UC server (ixdefen-servlets REST API and its WebSocket) that ServletConnector talks to.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UcServer
{
    /// <summary>What the SOAP side shares with the servlet side: its user's rule profiles and journal.</summary>
    public partial class ServletApi
    {
        /// <summary>The rule profiles (id, name, active) of the user; another user has none here.</summary>
        public List<Tuple<string, string, bool>> RuleProfiles(string user)
        {
            lock (_lock)
            {
                return user != _userId ? new List<Tuple<string, string, bool>>()
                    : _ruleProfiles.Items.Select(p => Tuple.Create((string)p["id"], (string)p["name"], (bool?)p["active"] == true)).ToList();
            }
        }

        /// <summary>Makes the known profile the active one, as the servlet call does.</summary>
        public bool ActivateRuleProfile(string user, string id)
        {
            lock (_lock)
            {
                if (user != _userId || id == null || _ruleProfiles.Get(id) == null) return false;
                ActivateProfile(new JObject { ["id"] = id });
                return true;
            }
        }

        public List<JObject> JournalRecords(string user)
        {
            lock (_lock) return user != _userId ? new List<JObject>() : _journal.Items.OrderByDescending(e => (long)e["createdTime"]).ToList();
        }

        public int DeleteJournalRecords(string user, string[] ids)
        {
            lock (_lock) return user != _userId ? 0 : ids.Count(id => _journal.Remove(id) != null);
        }
    }
}
