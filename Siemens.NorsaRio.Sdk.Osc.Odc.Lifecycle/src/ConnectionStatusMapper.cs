using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    /// <summary>
    /// Maps API to ODC and ODC to API ConnectionStatuses.
    /// </summary>
    public class ConnectionStatusMapper
    {
        /// singleton instance
        private static readonly ConnectionStatusMapper INSTANCE = new ConnectionStatusMapper();

        /// <summary>
        /// Hide constructor.
        /// </summary>
        private ConnectionStatusMapper()
        {
        }

        /// <summary>
        /// Get singleton instance.
        /// </summary>
        /// <returns> The instance.</returns>
        public static ConnectionStatusMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Map ODC status to API status.
        /// </summary>
        /// <param name="odcStatus"> ODC status.</param>
        /// <returns> The mapped API status. ConnectionStatus.CONNECTED if status was unknown.</returns>
        public ConnectionStatus mapODCToAPIStatus(OdcConnectionStatus odcStatus)
        {
            // Any ODC status other than the two handled here falls through and is reported as
            // CONNECTED, not DISCONNECTED.
            var connectionStatus = ConnectionStatus.CONNECTED;
            // Only CONNECTED and DISCONNECTED are mapped explicitly, so a new enum member must be
            // added here or it silently maps to CONNECTED.
            switch ( odcStatus )
            {
                case OdcConnectionStatus.CONNECTED:
                    connectionStatus = ConnectionStatus.CONNECTED;
                    break;
                case OdcConnectionStatus.DISCONNECTED:
                    connectionStatus = ConnectionStatus.DISCONNECTED;
                    break;
            }

            return connectionStatus;
        }

        /// <summary>
        /// Map API status to ODC status.
        /// </summary>
        /// <param name="apiStatus"> API status.</param>
        /// <returns> The mapped ODC status. OdcConnectionStatus.CONNECTED if status was unknown.</returns>
        public OdcConnectionStatus mapAPIToODCStatus(ConnectionStatus apiStatus)
        {
            // An unrecognised API status maps to CONNECTED, matching the default used by
            // mapODCToAPIStatus.
            var odcConnectionStatus = OdcConnectionStatus.CONNECTED;
            switch ( apiStatus )
            {
                case ConnectionStatus.CONNECTED:
                    odcConnectionStatus = OdcConnectionStatus.CONNECTED;
                    break;
                case ConnectionStatus.DISCONNECTED:
                    odcConnectionStatus = OdcConnectionStatus.DISCONNECTED;
                    break;
            }

            return odcConnectionStatus;
        }

        /// <summary>
        /// Map IPC status to API status.
        /// </summary>
        /// <param name="connectionState"> IPC status.</param>
        /// <returns> The mapped API status. ConnectionStatus.CONNECTED if status was unknown.</returns>
        public ConnectionStatus mapIPCToAPIStatus(ConnectionState connectionState)
        {
            // An unrecognised IPC state maps to CONNECTED, so only an explicit DISCONNECTED state
            // reaches the caller as disconnected.
            var connectionStatus = ConnectionStatus.CONNECTED;
            switch ( connectionState )
            {
                case ConnectionState.CONNECTED:
                    connectionStatus = ConnectionStatus.CONNECTED;
                    break;
                case ConnectionState.DISCONNECTED:
                    connectionStatus = ConnectionStatus.DISCONNECTED;
                    break;
            }

            return connectionStatus;
        }

        /// <summary>
        /// Map API status to IPC status.
        /// </summary>
        /// <param name="apiStatus"> API status.</param>
        /// <returns> The mapped IPC status. ConnectionState.DISCONNECTED if status was unknown.</returns>
        public ConnectionState mapAPIToIPCStatus(ConnectionStatus apiStatus)
        {
            // Unlike the other three mappings, an unrecognised API status maps to DISCONNECTED
            // here, so the IPC direction defaults to the disconnected side.
            var connectionStatus = ConnectionState.DISCONNECTED;
            switch ( apiStatus )
            {
                case ConnectionStatus.CONNECTED:
                    connectionStatus = ConnectionState.CONNECTED;
                    break;
                case ConnectionStatus.DISCONNECTED:
                    connectionStatus = ConnectionState.DISCONNECTED;
                    break;
            }

            return connectionStatus;
        }
    }
}
