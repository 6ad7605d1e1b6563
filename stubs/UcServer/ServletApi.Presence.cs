// Stand-in for the UC server (ixdefen-servlets REST API and its WebSocket): the presence of a directory user as its watchers hear it.
using Newtonsoft.Json.Linq;

namespace UcServer
{
    public partial class ServletApi
    {
        /// <summary>
        /// A change of the user's presence also reaches those who watch the user's entry in the
        /// directory (the global contact list) as CONTACT_PRESENCE_CHANGE; the user is the only one
        /// here, so the user's own sessions hear it.
        /// </summary>
        private void PushContactPresence()
        {
            _push("Contacts", new JObject
            {
                ["type"] = "CONTACT_PRESENCE_CHANGE",
                ["presenceChangedEvent"] = new JObject
                {
                    ["presenceuid"] = _userId, ["imaddress"] = _user["imAddress"],
                    ["newState"] = _user["state"].DeepClone(), ["eventType"] = "CONTACT_PRESENCE_CHANGE"
                }
            });
        }
    }
}
