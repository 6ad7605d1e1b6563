/*
 * Groups user request bodies; ChangePassword sends the current and the new password as plain JSON
 * strings.
 */
using Newtonsoft.Json;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class UserAction
    {
        public class ChangePassword
        {
            [JsonProperty("currentPassword")]
            public string CurrentPassword { get; set; }
            [JsonProperty("newPassword")]
            public string NewPassword { get; set; }
        }        
    }
}
