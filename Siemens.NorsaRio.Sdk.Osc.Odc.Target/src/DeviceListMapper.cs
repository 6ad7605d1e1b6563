/*
 * Converts device lists between the ODC remote-control form and the API form in both directions,
 * handing each contained device array to DeviceMapper. A single null list maps to null in both
 * directions. A null array maps to an empty API array but to null in the ODC direction.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Target
{
	using DeviceType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceType;
	using DeviceSubType = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceSubType;
	using Device = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.Device;
	using DeviceList = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceList;


	/// <summary>
	/// @since V1.0
	/// </summary>
	internal sealed class DeviceListMapper
	{
		internal static DeviceList mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.DeviceList objectToMap)
		{
			if(objectToMap != null)
			{
				// DeviceMapper turns a null devices array into an empty one, so the API list
				// always gets a non-null device array.
				Device[] devices = DeviceMapper.mapToAPIObject(objectToMap.devices);
				return new DeviceList(objectToMap.id, objectToMap.name, devices);
			}
			return null;
		}

		internal static DeviceList[] mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.DeviceList[] objectToMap)
		{
			if(objectToMap != null)
			{
				int length = objectToMap.Length;
				DeviceList[] deviceLists = new DeviceList[length];
				for(int i=0; i < length; i++)
				{
					// Null elements stay null in the result, because the single-list overload
					// returns null for them; length and order match the input.
					deviceLists[i] = mapToAPIObject(objectToMap[i]);
				}
				return deviceLists;
			}
			return new DeviceList[0];
		}

		internal static Siemens.OptiClient.RemoteControlObjects.DeviceList mapToODCObject(DeviceList objectToMap)
		{
			if(objectToMap != null)
			{
				Siemens.OptiClient.RemoteControlObjects.DeviceList deviceList = new Siemens.OptiClient.RemoteControlObjects.DeviceList();
				Siemens.OptiClient.RemoteControlObjects.Device[] devices = DeviceMapper.mapToODCObject(objectToMap.getDevices());
				deviceList.devices = devices;
				deviceList.id = objectToMap.getID();
				deviceList.name = objectToMap.getName();
				return deviceList;
			}
			return null;
		}

		internal static Siemens.OptiClient.RemoteControlObjects.DeviceList[] mapToODCObject(DeviceList[] objectToMap)
		{
			if(objectToMap != null)
			{
					int length = objectToMap.Length;
					Siemens.OptiClient.RemoteControlObjects.DeviceList[] deviceLists = new Siemens.OptiClient.RemoteControlObjects.DeviceList[length];
					for(int i = 0; i < length; i++)
					{
						deviceLists[i] = mapToODCObject(objectToMap[i]);
					}
					return deviceLists;
			}
			return null;
		}
	}

}
