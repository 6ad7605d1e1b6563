/*
 * Holds an array of profile DTOs for a service result. It is built with false passed to the base,
 * and ChangeTo fills it.
 */
using Siemens.Symphonia.Services.DomainLicenseWebService;

namespace Siemens.Symphonia.Services
{
	public class ProfileDtosResultArgs : ServiceResultArgs
	{
		#region Member
		private ProfileSoapDTO[] m_adtoProfile;
		#endregion

		#region Konstruktor
		internal ProfileDtosResultArgs() : base(false)
		{
		}

		#endregion

		#region Methoden
		/// <summary>
		/// Stores the array before passing true to the base. The reference is kept as given and may
		/// be null.
		/// </summary>
		internal void ChangeTo(ProfileSoapDTO[] adtoProfile)
		{
			m_adtoProfile = adtoProfile;
			base.ChangeTo(true);
		}

		#endregion

		#region Properties
		public ProfileSoapDTO[] ProfileDtos
		{
			get { return m_adtoProfile; }
		}

		#endregion

	}
}
