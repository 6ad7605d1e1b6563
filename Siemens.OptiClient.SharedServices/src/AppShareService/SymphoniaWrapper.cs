/*
 * Holds the conferencing controller and the connection parameters for one user, and caches the
 * replies to logging in and to fetching the server's web connectors. LoginOK is true only after
 * Login succeeded. HasWebConnector and WebConnectorId report a connector only after
 * InitWebConnectors succeeded, since WebConnectorId does not fetch connectors itself and yields -1
 * otherwise. Each failure clears the cached reply, so a non-null cached reply always stands for a
 * success.
 */
#region usings

using System;

using Siemens.Symphonia.Services.ConferencingWebService;
using Siemens.Symphonia.Services.AppShareService;
using Siemens.Symphonia.Services.ConferencingService;
using Siemens.Runtime;
using Siemens.Symphonia.Services;

#endregion

namespace Siemens.OptiClient.SharedServices.AppShareService
{

    class SymphoniaWrapper
    {
        private SharedServicesParameters param;
        private ServiceResultArgs loginResult;
        private GetAvailableWebConnectorsResultArgs webConnectorReply;
        /// <summary>
        /// Created once per wrapper and handed out through CCM, so AppShareSession works on the
        /// same controller that Login started.
        /// </summary>
        private ConferencingControllerManagement ccm = new ConferencingControllerManagement();

        public SymphoniaWrapper(SharedServicesParameters param)
        {
            this.param = param;
        }
        public String UserId
        {
            get
            {
                return param.Connection.SymUserId;
            }
        }
        public ConferencingControllerManagement CCM
        {
            get
            {
                return ccm;
            }
        }
        /// <summary>
        /// -1 when no connector reply is cached; otherwise the id of the first connector in the
        /// reply.
        /// </summary>
        public int WebConnectorId
        {
            get
            {
                if (HasWebConnector)
                {
                    return GetWebConnector().connectorId;
                }
                return -1;
            }
        }

        public ErrorState Login()
        {
            // Passes every connection setting, including the decrypted password, to ccm.Start; on
            // failure loginResult is dropped so LoginOK reads false.
            loginResult = ccm.Start(param.Connection.Server,
                                    param.Connection.Port,
                                    param.Connection.SymUserId,
                                    param.Connection.PasswordDecrypt,
                                    param.Connection.UseHttps,
                                    param.Connection.UseStandardProxy,
                                    param.Connection.SingleSignOn,
                                    param.Connection.WinAuth);
            if (LoginOK)
            {
                return ErrorState.Clean;
            }
            loginResult = null;
            return ErrorState.ConnectionError;
        }
        public ErrorState InitWebConnectors()
        {
            // Kept only for a successful reply with at least one connector; anything else clears
            // the reply and returns NoWebConnector.
            webConnectorReply = ccm.GetAvailableWebConnectors();
            if ((webConnectorReply != null) &&
                (webConnectorReply.Successful) &&
                (webConnectorReply.WebConnectorDtos != null) &&
                (webConnectorReply.WebConnectorDtos.Length >= 1))
            {
                return ErrorState.Clean;
            }
            webConnectorReply = null;
            return ErrorState.NoWebConnector;
        }

        public Boolean LoginOK
        {
            get
            {
                if (loginResult == null)
                {
                    return false;
                }
                return loginResult.Successful;
            }
        }
        public Boolean HasWebConnector
        {
            get
            {
                // Checking Successful is enough here, because InitWebConnectors keeps the reply
                // only when it is successful and non-empty.
                if (webConnectorReply == null)
                {
                    return false;
                }
                return webConnectorReply.Successful;
            }
        }

        /// <summary>
        /// Unlike WebConnectorId, this fetches connectors on demand when none are cached; an index
        /// past the end of the list gives null.
        /// </summary>
        private WebConnectorDTO GetWebConnector(int index = 0)
        {
            if (webConnectorReply == null)
            {
                if (InitWebConnectors() != ErrorState.Clean)
                {
                    return null;
                }
            }
            if (index > ((webConnectorReply.WebConnectorDtos.Length) - 1))
            {
                return null;
            }
            return webConnectorReply.WebConnectorDtos[index];
        }
    }
}
