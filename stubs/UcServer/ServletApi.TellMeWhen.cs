// Stand-in for the UC server (ixdefen-servlets REST API and its WebSocket): the end of a tell-me-when observation.
using Newtonsoft.Json.Linq;

namespace UcServer
{
    public partial class ServletApi
    {
        /// <summary>The time an observation set now ends, from its minutes (none given or negative: never, -1).</summary>
        private static long ExpireTimeMillis(JObject observation)
        {
            int minutes = (int?)observation["expireMinutes"] ?? -1;
            return minutes < 0 ? -1 : Now + minutes * 60000L;
        }

        /// <summary>OBSERVATION_REMOVED, as the observer hears of an observation that is gone.</summary>
        private static JObject ObservationRemoved(JObject observation)
        {
            return new JObject
            {
                ["type"] = "OBSERVATION_REMOVED",
                ["observationRemoved"] = new JObject
                {
                    ["observationId"] = observation["observationId"], ["observer"] = observation["observer"],
                    ["observed"] = observation["observed"], ["eventType"] = "OBSERVATION_REMOVED"
                }
            };
        }
    }
}
