/*
 * Holds one integer, LastUpdate, tagged for server storage; it is a plain get and set with no
 * checks and no change notification.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SharedServices.Params
{
	public class Journal
	{
		private int m_iLastUpdate;

		[SerializeAttribute(StorageRelevancy.Server)]
		public int LastUpdate
		{
			get
			{
				return m_iLastUpdate;
			}
			set
			{
				m_iLastUpdate = value;
			}
		}
	}
}
