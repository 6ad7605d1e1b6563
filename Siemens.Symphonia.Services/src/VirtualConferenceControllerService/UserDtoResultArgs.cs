/*
 * Holds one conference user DTO, starting with false passed to the base. ChangeTo records an
 * exception, turns a null DTO into a problem text, or passes true and stores the DTO. ToString
 * shows the user id only when Successful.
 */
using System;
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;

namespace Siemens.Symphonia.Services.VirtualConferenceControllerService
{
	/// <summary>
	/// Zusammenfassung für UserDtoResultArgs.
	/// </summary>
	public class UserDtoResultArgs : ServiceResultArgs
	{
		public UserDtoResultArgs()
			: base(false)
		{
		}

		internal void ChangeTo(Exception ex)
		{
			base.ChangeTo(ex);
		}

		/// <summary>
		/// The same problem text as the conference DTO class is used here. A null DTO leaves Dto
		/// unchanged.
		/// </summary>
		internal void ChangeTo(ConferenceUserDTO dtoUser)
		{
			if (dtoUser == null)
			{
				ChangeTo("No valid DTO was found", "");
				return;
			}

			ChangeTo(true);
			m_dtoUser = dtoUser;
		}

		public ConferenceUserDTO Dto
		{
			get { return m_dtoUser; }
		}

		public override string ToString()
		{
			if (!Successful)
			{
				return base.ToString();
			}

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			if (m_dtoUser == null)
			{
				sb.Append("No ConferenceUserDTO");
			}
			else
			{
				sb.Append("UserId = '" + m_dtoUser.userId + "'");
			}

			return sb.ToString();
		}

		#region Fields

		private ConferenceUserDTO m_dtoUser;
		#endregion
	}

}
