/*
 * Holds a list of location strings tagged for client storage. The setter replaces the list object,
 * so code that still holds the old list no longer affects what is stored.
 */
using Siemens.OptiClient.Serialization;
using Siemens.Collections.Generic;

namespace Siemens.OptiClient.SharedServices.Params
{
	public class UserData
	{
		private List<string> m_Location = new Siemens.Collections.Generic.List<string>();

		[SerializeAttribute(StorageRelevancy.Client)]
		public List<string> Location
		{
			get
			{
				return m_Location;
			}
			set
			{
				m_Location = value;
			}
		}
	}
}
