namespace Siemens.NorsaRio.Sdk.Osc.Delegates.BCom
{

    /// <summary>
	/// Enumeration: ConnectionEventType
	/// </summary>
	public enum ConnectionEventType
	{
		/// <summary>
		/// The call is alerting to the called number or address
		/// </summary>
		TYPE_ALERTING,
		/// <summary>
		/// The call cannot be delivered because the called party is busy.
		/// </summary>
		TYPE_BUSY,
		/// <summary>
		/// The call is connected either inbound or outbound.
		/// </summary>
		TYPE_CONNECTED,
		/// <summary>
		/// The call failed for some reason.
		/// </summary>
		TYPE_FAILED,
		/// <summary>
		/// The call is initiated.
		/// </summary>
		TYPE_INITIATED,
		/// <summary>
		/// All the parties of an outbound call are disconnected.
		/// </summary>
		TYPE_TERMINATED,
		/// <summary>
		/// Indicates that a call is proceeding to its destination and the called party has performed a Flash Hook to
		/// go and get dialTone ready to dial a new call.
		/// </summary>
		TYPE_DIALTONE,
		/// <summary>
		/// Indicates that a call has been put on hold by the called party, typically via a Flash Hook operation.
		/// </summary>
		TYPE_HELD,
		/// <summary>
		/// Indicates that a call cannot be complete at this time, but will be delivered later.
		/// </summary>
		TYPE_RINGBACK,
		/// <summary>
		/// Indicates that a call was successfully placed on hold and transferred but the transfer has yet
		/// to complete.
		/// </summary>
		TYPE_TRANSFER_PENDING,
		/// <summary>
		/// Indicates that a call was successfully placed on hold and transferred and the transfer has completed.
		/// </summary>
		TYPE_MOVED,
		/// <summary>
		/// The supplemental information for the call such as diversion/redirection information has changed
		/// since the last notification.
		/// </summary>
		TYPE_DISPLAY_INFO_CHANGED,
		/// <summary>
		/// All the above 12 events needs to be added to the filter.
		/// </summary>
		TYPE_ALL,
		/// <summary>
		/// None of the above events needs to be added to the filter.
		/// </summary>
		TYPE_NONE
	}
}
