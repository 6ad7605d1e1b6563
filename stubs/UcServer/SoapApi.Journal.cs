// Stand-in for the UC server's SOAP web services (discovery, logon and the services behind them) that the proxies of Siemens.Symphonia.Services call.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using CC = Siemens.Symphonia.Services.ContactConfigurationWebService;
using EB = Siemens.Symphonia.Services.EventBrokerWebService;
using J = Siemens.Symphonia.Services.JournalFacadeWebService;

namespace UcServer
{
    /// <summary>The journal's switch and events, and the contact directories' defaults.</summary>
    public partial class SoapApi
    {
        /// <summary>The users who asked for journal entries, with the records they have been told of.</summary>
        private readonly Dictionary<string, HashSet<string>> _journalKnown = new Dictionary<string, HashSet<string>>();

        private void RegisterJournal()
        {
            // from the switch on, the user's new and removed records come as events; only a known user has a journal
            On<J.CreatJournalEntriesRequest>((r, u) =>
            {
                string user = r.userID ?? u;
                if (!r.createEntries) _journalKnown.Remove(user);
                else if (!_journalKnown.ContainsKey(user)) _journalKnown[user] = new HashSet<string>(Servlet.JournalRecords(user).Select(j => (string)j["recordId"]));
                return new J.CreateJournalEntriesReply { jfJournalResponse = new J.JFJournalResponse { status = _passwords.ContainsKey(user) ? 0 : 1 } };
            });
            // the directory of the server's users is the one global directory; no user has a private one here
            On<CC.GetGlobalContactSystemDefaultRequest>((r, u) => new[] { new CC.GlobalContactDirectoryConnectorDTO { id = "global", name = "Global directory" } });
            On<CC.GetPrivateContactSystemDefaultRequest>((r, u) => new CC.PrivateContactDirectoryConnectorDTO[0]);
        }

        /// <summary>Publishes the records added to and removed from the user's journal since it was last told.</summary>
        private void JournalChanges(string user)
        {
            HashSet<string> known;
            if (!_journalKnown.TryGetValue(user, out known)) return;
            List<JObject> records = Servlet.JournalRecords(user);
            foreach (JObject j in records.Where(j => known.Add((string)j["recordId"])))
            {
                Publish(user, "Journal", user, new EB.JournalAddedEvent
                {
                    journalRecord = new EB.JFJournalRecord
                    {
                        recordId = (string)j["recordId"], createdTime = ((long)j["createdTime"]).ToString(), duration = (string)j["duration"],
                        deviceB = (string)j["deviceB"], intDevB = (string)j["deviceB"],
                        direction = new EB.JFDirection { enumValue = JournalDirection(j) }, callType = new EB.JFCallType { enumValue = JournalCallType(j) },
                        callerInfoB = new[] { new EB.JFCallerInfo { displayName = (string)j["deviceB"] } }
                    }
                });
            }
            string[] removed = known.Except(records.Select(j => (string)j["recordId"])).ToArray();
            if (removed.Length == 0) return;
            known.ExceptWith(removed);
            Publish(user, "Journal", user, new EB.JournalDeletedEvent { recordIds = removed, scope = 1 });
        }

        /// <summary>The servlet record's direction as the SOAP journal names it.</summary>
        private static string JournalDirection(JObject record)
        {
            return (string)record["direction"] == "INCOMING" ? "IN" : "OU";
        }

        /// <summary>Busy, blocked and unanswered calls by their SOAP codes; any other call was established.</summary>
        private static string JournalCallType(JObject record)
        {
            switch ((string)record["callType"])
            {
                case "BUSY": return "BY";
                case "BLOCKED": return "IB";
                case "NOT_RESPONDING": return "NR";
                default: return "ES";
            }
        }
    }
}
