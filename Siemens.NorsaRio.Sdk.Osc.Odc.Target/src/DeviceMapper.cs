/*
 * Translates single devices and device arrays between the ODC remote-control Device and the API
 * Device, copying the scalar fields and translating the type and subtype enums case by case. Each
 * direction has its own switch, and unlisted enum values fall back to UNKNOWN for the type and
 * NONE for the subtype instead of failing. The array overloads call the single overload for each
 * element, so DeviceListMapper and the event handling in TargetDelegateImpl reuse the same rules.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Target
{
	using Siemens.OptiClient.RemoteControlObjects;
	using ODCDeviceType = Siemens.OptiClient.RemoteControlObjects.DeviceType;
	using ODCDeviceSubType = Siemens.OptiClient.RemoteControlObjects.DeviceSubType;
	using DeviceType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType;
	using DeviceSubType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType;
	using Device = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.Device;


	/// <summary>
	/// @since V1.0
	/// </summary>
	internal sealed class DeviceMapper
	{
		internal static Device mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.Device objectToMap)
		{
			if(objectToMap != null)
			{
				DeviceType type;
				switch(objectToMap.type)
				{
					case ODCDeviceType.FIXED:
						type = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.FIXED;
						break;
					case ODCDeviceType.WORKPOINT:
						type = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.WORKPOINT;
						break;
					case ODCDeviceType.MOBILE:
						type = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.MOBILE;
						break;
					case ODCDeviceType.OTHER:
						type = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.OTHER;
						break;
					case ODCDeviceType.HOTELING:
						type = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.HOTELING;
						break;
					case ODCDeviceType.PUBLIC:
						type = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.PUBLIC;
						break;
					case ODCDeviceType.NAMED_DEVICE_LIST:
						type = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.NAMED_DEVICE_LIST;
						break;
					// Any ODC type value without a case here becomes UNKNOWN instead of throwing,
					// so the mapping never fails on the type.
					default:
						type = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.UNKNOWN;
						break;
				}
				DeviceSubType subType;
				switch(objectToMap.subType)
				{
					case ODCDeviceSubType.USERDEFINED:
						subType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.USERDEFINED;
						break;
					case ODCDeviceSubType.AUTO_ANSWER:
						subType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.AUTO_ANSWER;
						break;
					case ODCDeviceSubType.FORWARDED:
						subType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.FORWARDED;
						break;
					case ODCDeviceSubType.LOCAL:
						subType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.LOCAL;
						break;
					case ODCDeviceSubType.PHONE:
						subType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.PHONE;
						break;
					case ODCDeviceSubType.RECENT_FORWARDING:
						subType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.RECENT_FORWARDING;
						break;
					case ODCDeviceSubType.DECTAPP:
						subType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.DECTAPP;
						break;
					case ODCDeviceSubType.UNIFIED:
						subType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.UNIFIED;
						break;
					// ODC subtypes without a case, including ODC NONE itself, become the API NONE.
					default:
						subType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.NONE;
						break;
				}
				// Id, name, number, rnaTimeout, isReadOnly and isONS are passed through unchanged;
				// only type and subtype are translated.
				return new Device(objectToMap.id, type, subType, objectToMap.name, objectToMap.number, objectToMap.rnaTimeout, objectToMap.isReadOnly, objectToMap.isONS);
			}
			return null;
		}

		internal static Device[] mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.Device[] objectToMap)
		{
			if(objectToMap != null)
			{
				int length = objectToMap.Length;
				Device[] devices = new Device[length];
				for(int i=0; i < length; i++)
				{
					// Each element maps on its own, so a null entry yields a null entry at the
					// same index.
					devices[i] = mapToAPIObject(objectToMap[i]);
				}
				return devices;
			}
			// A null ODC array becomes an empty array, so callers such as DeviceListMapper and the
			// device events pass a non-null array to the API.
			return new Device[0];
		}

		internal static Siemens.OptiClient.RemoteControlObjects.Device mapToODCObject(Device objectToMap)
		{
			if(objectToMap != null)
			{
				ODCDeviceType type;
				switch(objectToMap.getType())
				{
					case Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.FIXED:
						type = ODCDeviceType.FIXED;
						break;
					case Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.WORKPOINT:
						type = ODCDeviceType.WORKPOINT;
						break;
					case Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.MOBILE:
						type = ODCDeviceType.MOBILE;
						break;
					case Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.OTHER:
						type = ODCDeviceType.OTHER;
						break;
					case Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.HOTELING:
						type = ODCDeviceType.HOTELING;
						break;
					case Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType.PUBLIC:
						type = ODCDeviceType.PUBLIC;
						break;
					// API types with no case here, such as NAMED_DEVICE_LIST or UNKNOWN, become
					// ODC UNKNOWN, so a NAMED_DEVICE_LIST device mapped to the API and back comes
					// out as UNKNOWN.
					default:
						type = ODCDeviceType.UNKNOWN;
						break;
				}
				ODCDeviceSubType subType;
				switch(objectToMap.getSubType())
				{
					case Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.USERDEFINED:
						subType = ODCDeviceSubType.USERDEFINED;
						break;
					case Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.AUTO_ANSWER:
						subType = ODCDeviceSubType.AUTO_ANSWER;
						break;
					case Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.FORWARDED:
						subType = ODCDeviceSubType.FORWARDED;
						break;
					case Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.LOCAL:
						subType = ODCDeviceSubType.LOCAL;
						break;
					case Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType.PHONE:
						subType = ODCDeviceSubType.PHONE;
						break;
					// Subtypes without a case here, such as RECENT_FORWARDING, DECTAPP and
					// UNIFIED, become ODC NONE; for example an API DECTAPP device is sent with
					// subtype NONE.
					default:
						subType = ODCDeviceSubType.NONE;
						break;
				}
				// The ODC Device is built empty and then filled field by field from the API
				// getters.
				Siemens.OptiClient.RemoteControlObjects.Device device = new Siemens.OptiClient.RemoteControlObjects.Device();

				device.id = objectToMap.getID();
				device.type = type;
				device.subType = subType;
				device.name = objectToMap.getName();
				device.number = objectToMap.getNumber();
				device.rnaTimeout = objectToMap.getRNATimeout();
				device.isReadOnly = objectToMap.isReadOnly();

				return device;
			}
			return null;
		}

		internal static Siemens.OptiClient.RemoteControlObjects.Device[] mapToODCObject(Device[] objectToMap)
		{
			if(objectToMap != null)
			{
				int length = objectToMap.Length;
				Siemens.OptiClient.RemoteControlObjects.Device[] devices = new Siemens.OptiClient.RemoteControlObjects.Device[length];
				for(int i=0; i < length; i++)
				{
					devices[i] = mapToODCObject(objectToMap[i]);
				}
				return devices;
			}
			// Unlike the ODC-to-API array overload, a null input returns null here instead of an
			// empty array.
			return null;
		}
	}

}
