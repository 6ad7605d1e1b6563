// Stand-in for the UC server (ixdefen-servlets REST API): what the conference add-in (Siemens.NorsaRio.Office.Conference through PridaLor.Connector) asks of scheduled conferences.
using Newtonsoft.Json.Linq;

namespace UcServer
{
    public partial class ServletApi
    {
        private int _lastPin = 400100;

        /// <summary>
        /// A new conference gets its dial-in numbers and a PIN of its own; getMailContent answers
        /// the invitation text of a conference. Null lets the other handlers answer.
        /// </summary>
        private ApiReply Conference(ApiRequest r)
        {
            if (r.Path == "callcontrol/conf" && r.Method == "POST" && r.Json is JObject created)
            {
                created["pin"] = (++_lastPin).ToString();
                created["bridgeNumbers"] = new JObject { ["toll"] = "+4989700900", ["tollfree"] = "0800700900" };
                return null;
            }
            var mailContent = r.Path == "callcontrol/control" && r.Method == "POST" ? r.Json?["getMailContent"] as JObject : null;
            if (mailContent == null) return null;
            JObject conference = _conferences.Get((string)mailContent["conferenceId"]);
            if (conference == null) return ApiReply.Error(404, "_error.Conference-NotFound_");
            return ApiReply.Ok(new JObject
            {
                ["subject"] = conference["title"],
                ["body"] = new JArray(
                    "Conference: " + conference["title"],
                    "Dial-in: " + conference["bridgeNumbers"]?["toll"] + " (toll free " + conference["bridgeNumbers"]?["tollfree"] + ")",
                    "PIN: " + conference["pin"])
            });
        }
    }
}
