/*
 * Converts remote-control observation records into API observations. The concrete type is chosen
 * by which presence field is set, and notification-type and state conversion go to their own
 * mappers. The array overload maps each element with the single-record method, so results keep the
 * input order and length. A null record or a null array maps to null.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.TellMeWhen
{
	/// <summary>
	/// Maps ODC Observation Objects (Presence/Media Observations) into API Observation Objects.
	/// </summary>
	internal sealed class ObservationMapper
	{

		private static readonly ObservationMapper INSTANCE = new ObservationMapper();

		private static readonly LogDispatcher log = LogDispatcher.Instance;

		private ObservationMapper()
		{
		}

		public static ObservationMapper getInstance()
		{
			return INSTANCE;
		}

		internal Delegates.TellMeWhen.Observation mapToAPIObject(OptiClient.RemoteControlObjects.Observation objectToMap)
		{
			if (objectToMap != null)
			{
				// A set mediaPresence wins: a record carrying both fields becomes a
				// MediaObservation and its userPresence is ignored.
				if(objectToMap.mediaPresence != null)
				{
					return new MediaObservation(objectToMap.observatioId, 
						objectToMap.user.userID,
						NotificationTypeMapper.getInstance().mapToAPIObject(objectToMap.notificationType), 
						MediaStateMapper.getInstance().mapToAPIState(objectToMap.mediaPresence), 
						objectToMap.expiryDate);
				}
				// Every other record becomes a PresenceObservation, even when userPresence is
				// null. Both branches read user.userID, so the record needs a non-null user.
				return new PresenceObservation(objectToMap.observatioId, 
					objectToMap.user.userID,
					NotificationTypeMapper.getInstance().mapToAPIObject(objectToMap.notificationType), 
					UserPresenceStateMapper.getInstance().mapToAPIState(objectToMap.userPresence), 
					objectToMap.expiryDate);

			}

			return null;
		}
	
		internal Delegates.TellMeWhen.Observation[] mapToAPIObject(OptiClient.RemoteControlObjects.Observation[] objectsToMap)
		{
			if(objectsToMap != null)
			{
				Delegates.TellMeWhen.Observation[] result = new Delegates.TellMeWhen.Observation[objectsToMap.Length];
				for(int index = 0;index < objectsToMap.Length;index++)
				{
					// A null element becomes a null entry rather than being dropped, so result[i]
					// always matches objectsToMap[i].
					result[index] = mapToAPIObject(objectsToMap[index]);
				}
				return result;
			}
			return null;

		}

	}
}
