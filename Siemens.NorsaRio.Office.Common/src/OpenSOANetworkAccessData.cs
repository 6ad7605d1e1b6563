namespace Siemens.NorsaRio.Office.Common
{
    /// <summary>
    /// The server access the first-run network dialog asks for: server, port, credentials and the
    /// ways to log on.
    /// </summary>
    public class OpenSOANetworkAccessData
    {
        public OpenSOANetworkAccessData(string userId, string password, string host, string port, bool useWinAuth, bool useSSO, bool useHttps)
        {
            UserId = userId;
            Password = password;
            Host = host;
            Port = port;
            UseWinAuth = useWinAuth;
            UseSSO = useSSO;
            UseHttps = useHttps;
        }

        public string UserId { get; private set; }
        public string Password { get; private set; }
        public string Host { get; private set; }
        public string Port { get; private set; }
        public bool UseWinAuth { get; private set; }
        public bool UseSSO { get; private set; }
        public bool UseHttps { get; private set; }

        /// <summary>
        /// The configuration these settings make (the other options at their defaults).
        /// </summary>
        public ConfigurationData ToConfigurationData()
        {
            int port;
            int.TryParse(Port, out port);
            return new ConfigurationData(Host, port, UserId, Password ?? "", UseWinAuth, UseSSO, UseHttps);
        }

        public override string ToString()
        {
            return string.Format("OpenSOANetworkAccessData: user={0} host={1} port={2} winAuth={3} sso={4} https={5}", UserId, Host, Port, UseWinAuth, UseSSO, UseHttps);
        }
    }
}
