using System;
using System.Collections.Generic;
using Siemens.Symphonia.Services.ConferencingWebService;

namespace Siemens.Symphonia.Services.ConferencingService
{	
	/// <summary>
	/// Class <see cref="ConferenceDtosResultArgs"/> defines a result interface
	/// to a list of <see cref="ConferenceDataDTO"/>.
	/// </summary>
	public class ConferenceDtosResultArgs : ServiceResultArgs
	{
		#region (Private data members)

		/// <summary>
		/// Field <see cref="m_adtoConference"/> contains the conference data.
		/// </summary>
		private ConferenceDataDTO[] m_adtoConference;

		#endregion (Private data members)

		#region (Constructors)

		/// <summary>
		/// Class constructor.
		/// </summary>
		public ConferenceDtosResultArgs()
			: base(false)
		{ }

		#endregion (Constructors)

		#region (Public properties)

		/// <summary>
		/// Property <see cref="Dtos"/> gets the conference data.
		/// </summary>
		public ConferenceDataDTO[] Dtos
		{
			get
			{
				return m_adtoConference;
			}//get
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
		/// with the information held by the given cdtos.
		/// </summary>
		/// <param name="adtoConference">Can by null, changes accordingly.</param>
		internal void ChangeTo(ConferenceDataDTO[] adtoConference)
		{
			// Unlike the single-DTO result, a null or empty array still counts as success and
			// yields an empty array.
			ChangeTo(true);
			List<ConferenceDataDTO> listConferences = new List<ConferenceDataDTO>();
			// Null entries are dropped, so Dtos is never null after this call and holds only
			// non-null items in the original order; for example, {a, null, b} becomes {a, b}.
			if (adtoConference != null)
			{
				foreach (ConferenceDataDTO conf in adtoConference)
				{
					if (conf != null)
					{
						listConferences.Add(conf);
					}//if
				}//foreach
			}//if
			// A new array is built, so later changes to the caller's array do not affect Dtos.
			m_adtoConference = listConferences.ToArray();
		}//ChangeTo 
		#endregion (Internal methdos)

		#region (Overrides)

		/// <summary>
		/// Method <see cref="ToString"/> provides the base
		/// string representation.
		/// </summary>
		/// <returns>The base representation.</returns>
		public override string ToString()
		{
			// The DTO list is not included, so the output matches the base result regardless of
			// how many conferences were returned.
			return base.ToString();
		}

		#endregion (Overrides)
	}//class ConferenceDtosResultArgs
}//namespace Siemens.Symphonia.Services.ConferencingService
