namespace Siemens.NorsaRio.Sdk.Osc.Delegates.BCom
{

    /// <summary>
    /// Enumeration: CallFeature type.
    /// </summary>
    public enum CallFeature
    {
        /// <summary>
        /// Initiation of a Callback Call waiting event.
        /// </summary>
        ADDCALLBACK,
        /// <summary>
        /// Alternates between two calls and puts both on hold.
        /// </summary>
        ALTERNATE,
        /// <summary>
        /// Answers a call that is alerting on a line of a device
        /// </summary>
        ANSWER,
        /// <summary>
        /// Diverts a call that is alerting on a line of a device to another device.
        /// </summary>
        DEFLECT,
        /// <summary>
        /// Diverts an incoming call to the device, which has a diversion feature activated.
        /// </summary>
        DEFLECTONS,
        /// <summary>
        /// Drops one or more parties from an existing connection.
        /// </summary>
        DROP,
        /// <summary>
        /// Places a call on hold that is active on a device.
        /// </summary>
        HOLD,
        /// <summary>
        /// Joins all parties on hold connections that are active on a device.
        /// </summary>
        RETRIEVE,
        /// <summary>
        /// Transfers a call that is active, associated to a second call, or is alerting on a device.
        /// </summary>
        TRANSFER,
        /// <summary>
        /// Transfers an incoming call to the device, which has a transfer feature activated.
        /// </summary>
        TRANSFERONS,
        /// <summary>
        /// Unknown Call feature.
        /// </summary>
        NONE

    }
}
