using System;
using Siemens.Symphonia.Services.ConferencingWebService;

namespace Siemens.Symphonia.Services.ConferencingService
{
	/// <summary>
	/// Class <see cref="ConferenceDtoResultArgs"/> defines a result interface
	/// to a <see cref="ConferenceDataDTO"/>.
	/// </summary>
	public class ConferenceDtoResultArgs : ServiceResultArgs
	{
		#region (Private data members)

		/// <summary>
		/// Field <see cref="m_dtoConference"/> stores the conference data.
		/// </summary>
		private ConferenceDataDTO m_dtoConference;

		#endregion (Private data members)

		#region (Constructors)

		/// <summary>
		/// Class constructor.
		/// </summary>
		public ConferenceDtoResultArgs()
			: base(false)
		{ }

		#endregion (Constructors)

		#region (Public properties)

		/// <summary>
		/// Property <see cref="Dto"/> gets the conference data.
		/// </summary>
		public ConferenceDataDTO Dto
		{
			get
			{
				return m_dtoConference;
			}//Dto
		}

		#endregion (Public properties)

		#region (Internal methdos)

		/// <summary>
		/// Method <see cref="ChangeTo"/> changes the result arguments
		/// with the corresponding exception.
		/// </summary>
		/// <param name="ex"></param>
		internal new void ChangeTo(Exception ex)
		{
			base.ChangeTo(ex);
		}//ChangeTo

		/// <summary>
		/// Method <see cref="ChangeTo"/> changes the result arguments
		/// with the information held by the given cdto.
		/// </summary>
		/// <param name="dtoConference">Can by null, changes accordingly.</param>
		internal void ChangeTo(ConferenceDataDTO dtoConference)
		{
			// A null DTO turns the result into a failure with a fixed message, and any previously
			// stored DTO is kept.
			if (dtoConference == null)
			{
				ChangeTo(@"No valid DTO was found", @"");
				return;
			}//if
			// On success the new DTO replaces any earlier one, and Successful becomes true.
			ChangeTo(true);
			m_dtoConference = dtoConference;
		}//ChangeTo 
		#endregion (Internal methdos)

		#region (Overrides)

		/// <summary>
		/// Method <see cref="ToString"/> provides a nice
		/// string representation.
		/// </summary>
		/// <returns>Id = '' - Creator = '' - Users.Count = n, otherwise the base representation.</returns>
		public override string ToString()
		{
			// The check is on the stored DTO, not on Successful, so a result that first succeeded
			// and then failed still prints the DTO.
			if (m_dtoConference != null)
			{
				// users is read without a null check, so a DTO with a null users array makes
				// ToString throw.
				return @"Id = '" + m_dtoConference.conferenceId + @"' - "
					+ @"Creator = '" + m_dtoConference.creator + @"' - "
					+ @"Users.Count = " + m_dtoConference.users.Length;
			}//if
			return base.ToString();
		}

		#endregion (Overrides)
	}//class ConferenceDtoResultArgs
}//namespace Siemens.Symphonia.Services.ConferencingService
