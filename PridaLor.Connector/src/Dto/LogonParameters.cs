/*
 * Logon settings passed to IConnector.ConnectServer. They hold the server and port, two user ids
 * and a password, plus switches for HTTPS, single sign-on, Windows authentication and the standard
 * proxy.
 */
namespace PridaLor.Connector.Dto
{
    public class LogonParameters
    {
        public string Password { get; set; }
        public int Port { get; set; }
        public string Server { get; set; }
        public bool SingleSignOn { get; set; }
        public string SymUserId { get; set; }
        public bool UseHttps { get; set; }
        public string UserId { get; set; }
        public bool UseStandardProxy { get; set; }
        public bool UseWinAuth { get; set; }
    }
}
