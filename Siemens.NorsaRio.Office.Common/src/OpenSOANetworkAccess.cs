using System;
using PridaLor.Connector;
using PridaLor.Connector.Dto;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Office.Common
{
    /// <summary>
    /// Logs the add-in on to the conference server with the configured credentials, through the
    /// connector ResolveConnector picks (the server directly, or the desktop client).
    /// </summary>
    public static class OpenSOANetworkAccess
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public static bool IsLogged()
        {
            return ResolveConnector.Instance.IsLogged;
        }

        /// <summary>
        /// Logs on with the credentials of data. On success the user id and login type the logon
        /// reports are written back into data; a failed logon throws
        /// NoOSCServerConnectionException with the reason, which the options dialog shows.
        /// </summary>
        /// <param name="data">the configuration to log on with</param>
        /// <param name="serverChanged">whether the server differs from the one logged on to before</param>
        public static bool testCredentials(ref ConfigurationData data, bool serverChanged)
        {
            LogonParameters credentials = new LogonParameters()
            {
                Server = data.Host,
                Port = data.Port,
                UserId = data.OscUser,
                Password = data.DecryptedPassword(),
                SymUserId = data.SymUserId,
                SingleSignOn = data.UseSSO,
                UseHttps = data.UseHttps,
                UseWinAuth = data.UseWinAuth
            };

            TestLogonResultArgs result = ResolveConnector.Instance.ConnectServer(credentials, serverChanged);
            if (result == null || !result.Successful)
            {
                string reason = result == null ? null : (result.ProblemText ?? (result.Exception == null ? null : result.Exception.Message));
                log.error("logon to {0}:{1} failed: {2}", data.Host, data.Port, reason);
                throw new NoOSCServerConnectionException(string.IsNullOrEmpty(reason) ? "Logon to " + data.Host + " failed." : reason);
            }

            data.SymUserId = result.SymUserId;
            data.LoginType = result.LoginType;
            return true;
        }
    }
}
