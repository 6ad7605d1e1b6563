/*
 * Holds a record for one presence target (a device or named device list id, a presence status
 * string, a target type and a user service action) and an abstract plugin service that reads and
 * writes arrays of these records. The service also reports a license flag and turns an int status
 * id into a string. Subclasses implement the four abstract members.
 */
namespace Siemens.OptiClient.PresenceTargetService
{
	public class PresenceTargetInfo
	{
		public const int PRESENCE_STATUS_AVAILABLE = 10;
		public const int PRESENCE_STATUS_BE_RIGHT_BACK = 2;
		public const int PRESENCE_STATUS_IN_MEETING = 5;
		public const int PRESENCE_STATUS_DO_NOT_DISTURB = 1;
		public const int PRESENCE_STATUS_BUSY = 4;
		public const int PRESENCE_STATUS_UNAVAILABLE = 3;

		private int userServiceAction;
		private string userPresenceStatus;
		private string deviceIDOrNamedDeviceListID;
		private int type;

		/// <summary>
		/// Strings start empty rather than null, userServiceAction starts at 1 and the type stays
		/// 0.
		/// </summary>
		public PresenceTargetInfo()
		{
			userServiceAction = 1;
			userPresenceStatus = string.Empty;
			deviceIDOrNamedDeviceListID = string.Empty;

		}
		public string DeviceOrNamedDeviceListID
		{
			get
			{
				return deviceIDOrNamedDeviceListID;
			}
			set
			{
				deviceIDOrNamedDeviceListID = value;
			}
		}
		public string UserPresenceStatus
		{
			get
			{
				return userPresenceStatus;
			}
			set
			{
				userPresenceStatus = value;
			}
		}
		public int TargetType
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}
		public int UserServiceAction
		{
			get
			{
				return userServiceAction;
			}
			set
			{
				userServiceAction = value;
			}
		}
	}

	public abstract class PresenceTargetService : Siemens.OptiClient.Plugins.Services.Service
	{
		/// <summary>
		/// Passes plugin, id and text unchanged to the base Service constructor.
		/// </summary>
		public PresenceTargetService(Siemens.OptiClient.Plugins.Plugin plugin, string sId, string sText)
			: base(plugin, sId, sText)
		{
		}
		public abstract void CreateUpdateTargetInfoForPresenceStates(PresenceTargetInfo[] presenceTargetDevicesList);
		public abstract PresenceTargetInfo[] GetTargetInfoForPresenceStates();
		public abstract bool PresenceLicense { get; }
		public abstract string GetStatusStringById(int statusId);

	}
}
