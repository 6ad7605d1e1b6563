/*
 * Request bodies for login and logoff. LoginRequest is a DataContract whose private userId and
 * password are marked DataMember, so contract-based serializers include them even though they are
 * not public.
 */
using System.Runtime.Serialization;

namespace net.pridalor.clientapi.ServletConnector.proto
{
    [DataContract]
    public class LoginRequest
    {
        [DataMember]
        private string userId { get; set; }
        [DataMember]
        private string password { get; set; }

        public LoginRequest(string userId, string password)
        {
            this.userId = userId;
            this.password = password;
        }
    }

    public class LogoutRequest
    {
        private string userId { get; set; }

        public LogoutRequest(string userId)
        {
            this.userId = userId;
        }
    }
}
