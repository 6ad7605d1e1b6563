/*
 * Holds a single conference DTO. ChangeTo records an exception, turns a null DTO into a problem
 * text, or passes true and stores the DTO. Unlike the reply classes, ToString keys on whether a
 * DTO is stored rather than on Successful.
 */
using System;
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;

namespace Siemens.Symphonia.Services.VirtualConferenceControllerService
{
	/// <summary>
	/// Zusammenfassung für ConferenceDtoResultArgs.
	/// </summary>
	public class ConferenceDtoResultArgs : ServiceResultArgs
	{
		public ConferenceDtoResultArgs()
			: base(false)
		{
		}

		internal void ChangeTo(Exception ex)
		{
			base.ChangeTo(ex);
		}

		internal void ChangeTo(VirtualConferenceDTO dtoConference)
		{
			if (dtoConference == null)
			{
				ChangeTo("No valid DTO was found", "");
				return;
			}

			ChangeTo(true);
			m_dtoConference = dtoConference;
		}

		public VirtualConferenceDTO Dto
		{
			get { return m_dtoConference; }
		}

		public override string ToString()
		{
			if (m_dtoConference != null)
			{
				// Reads conferenceAttribute and users, so a stored DTO must have both non-null.
				return "Id = '" + m_dtoConference.id + "' - Creator = '" +
					m_dtoConference.conferenceAttribute.creator + "' - Users.Count = " + m_dtoConference.users.Length;
			}
			else
			{
				return base.ToString();
			}
		}

		#region Fields

		private VirtualConferenceDTO m_dtoConference;
		#endregion

	}
}
