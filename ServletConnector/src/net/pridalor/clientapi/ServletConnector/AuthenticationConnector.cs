/*
 * Logs a user in and out of the servlet by building request objects and handing them to the shared
 * WebRequestHandler as JSON POSTs to the "login" and "logoff" endpoints. AuthenticateByPassword
 * encodes the plain password and passes it on to AuthenticateByPreEncodedPassword, so both entry
 * points send the same payload shape. Each request is wrapped in trace entries, and the exit entry
 * sits in a finally block so it is written even when the handler throws.
 */
using System;
using System.Text;
using net.pridalor.clientapi.ServletConnector.proto;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    class AuthenticationConnector : IAuthenticationConnector
    {
        private readonly WebRequestHandler _webHandler;
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        public AuthenticationConnector(WebRequestHandler webHandler)
        {
            _webHandler = webHandler;
        }

        public void AuthenticateByPassword(string userId, string password)
        {
            // The password's UTF-8 bytes are Base64-encoded before sending, e.g. "secret" becomes
            // "c2VjcmV0"; a null password throws in Encoding.UTF8.GetBytes before any request is
            // made.
            AuthenticateByPreEncodedPassword(userId, Convert.ToBase64String(Encoding.UTF8.GetBytes(password)));
        }

        public void AuthenticateByPreEncodedPassword(string userId, string password)
        {
            Logger.Trace(">>> AuthenticateByPreEncodedPassword <{0}>", userId);
            try
            {
                LoginRequest loginRequest = new LoginRequest(userId, password);
                _webHandler.TriggerPostRequestStringResponse("login", loginRequest, "application/json");
            }
            finally
            {
                Logger.Trace("<<< AuthenticateByPreEncodedPassword <{0}>", userId);
            }
        }

        /// <summary>
        /// This methos logs out the user
        /// </summary>
        public void Logout()
        {
            Logger.Trace(">>> Logout");
            try
            {
                // The logoff body is built with an empty user id; nothing about the logged-in user
                // is passed in.
                LogoutRequest logoutRequest = new LogoutRequest("");
                _webHandler.TriggerPostRequestStringResponse("logoff", logoutRequest, "application/json");
            }
            finally
            {
                Logger.Trace("<<< Logout");
            }
        }
    }
}
