namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    /// <summary>
    /// Event that is fired by ODC when the client lifecycle status changes.
    /// </summary>
    public class LifecycleStatusChangedEvent : LifecycleEvent
    {
        /// <summary>
        /// Gets the lifecycle status.
        /// </summary>
        /// <returns> The lifecycle status.</returns>
        public OdcConnectionStatus getLifecycleStatus()
        {
            // Returns the default OdcConnectionStatus value, CONNECTED, until setLifecycleStatus
            // has been called, because that is the first enum member.
            return this.status;
        }

        /// <summary>
        /// Sets the lifecycle status.
        /// </summary>
        /// <param name="status"> The lifecycle status.</param>
        public void setLifecycleStatus(OdcConnectionStatus status)
        {
            this.status = status;
        }

        /// the lifecycle status
        private OdcConnectionStatus status;
    }
}
