/*
 * Holds conference DTOs with the null entries removed. ChangeTo passes true to the base before
 * filtering, and ToString adds nothing to the base text.
 */
using System;
using System.Collections.Generic;
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;

namespace Siemens.Symphonia.Services.VirtualConferenceControllerService
{
	/// <summary>
	/// Zusammenfassung für ConferenceDtosResultArgs.
	/// </summary>
	public class ConferenceDtosResultArgs : ServiceResultArgs
	{
		public ConferenceDtosResultArgs()
			: base(false)
		{
		}

		internal void ChangeTo(Exception ex)
		{
			base.ChangeTo(ex);
		}

		/// <summary>
		/// adtoConference must not be null. Example: [a, null, b] stores [a, b]; an empty array
		/// stores an empty array, not null.
		/// </summary>
		internal void ChangeTo(VirtualConferenceDTO[] adtoConference)
		{
			base.ChangeTo(true);
			var listConferenceDtos = new List<VirtualConferenceDTO>();
			foreach (VirtualConferenceDTO conference in adtoConference)
			{
				if (conference != null)
				{
					listConferenceDtos.Add(conference);
				}
			}
			m_adtoConference = listConferenceDtos.ToArray();
		}

		public VirtualConferenceDTO[] Dtos
		{
			get { return m_adtoConference; }
		}

		public override string ToString()
		{
			return base.ToString();
		}

		#region Fields

		private VirtualConferenceDTO[] m_adtoConference;
		#endregion

	}
}
