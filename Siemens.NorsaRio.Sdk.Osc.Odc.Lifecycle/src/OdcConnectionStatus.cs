namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    /// <summary>
    /// This enum is a representation of the connection status of the ODC lifecycle status.
    /// </summary>
    public enum OdcConnectionStatus
    {
        /// Client is connected.
        CONNECTED, /// Client is disconnected.
        /// <summary>
        /// CONNECTED is the first member and therefore the default value, so an unset status reads
        /// as connected.
        /// </summary>
        DISCONNECTED
    }
}
