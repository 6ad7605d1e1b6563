/*
 * Translates notification types in both directions between the delegate API enumeration and the
 * remote-control enumeration, through one shared, stateless instance. Both methods are plain
 * switch lookups, and neither throws on a value it does not recognise.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.TellMeWhen
{
	/// <summary>
	/// Maps between API and Message Based Notification types.
	/// </summary>
	internal sealed class NotificationTypeMapper
	{

		/// <summary>
		/// Created once when the type is initialised; getInstance returns this same object.
		/// </summary>
		internal static readonly NotificationTypeMapper INSTANCE = new NotificationTypeMapper();

		private static readonly LogDispatcher log = LogDispatcher.Instance;

		private NotificationTypeMapper()
		{
		}

		public static NotificationTypeMapper getInstance()
		{
			return INSTANCE;
		}

		internal OptiClient.RemoteControlObjects.NotificationType mapToODCObject(Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen.NotificationType objectToMap)
		{
			switch(objectToMap)
			{
					case Delegates.TellMeWhen.NotificationType.MESSAGE_BASED:
						return OptiClient.RemoteControlObjects.NotificationType.MESSAGE_BASED;

					case Delegates.TellMeWhen.NotificationType.SYNCHRONOUS:
						return OptiClient.RemoteControlObjects.NotificationType.SYNCHRONOUS;

					case Delegates.TellMeWhen.NotificationType.HYBRID:
						return OptiClient.RemoteControlObjects.NotificationType.HYBRID;

					// An unmatched API value falls back to SYNCHRONOUS, so mapping towards the
					// remote side always yields a defined member.
					default:
						return OptiClient.RemoteControlObjects.NotificationType.SYNCHRONOUS;
			}
		}

		internal Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen.NotificationType mapToAPIObject(OptiClient.RemoteControlObjects.NotificationType objectToMap)
		{
			switch(objectToMap)
			{
				case OptiClient.RemoteControlObjects.NotificationType.HYBRID:
					return Delegates.TellMeWhen.NotificationType.HYBRID;
				case OptiClient.RemoteControlObjects.NotificationType.MESSAGE_BASED:
					return Delegates.TellMeWhen.NotificationType.MESSAGE_BASED;
				case OptiClient.RemoteControlObjects.NotificationType.SYNCHRONOUS:
					return Delegates.TellMeWhen.NotificationType.SYNCHRONOUS;
				default:
					// An unmatched remote value yields default(), the API member whose underlying
					// value is zero, which need not be SYNCHRONOUS.
					return default(Delegates.TellMeWhen.NotificationType);
			}
		}
	}
}
