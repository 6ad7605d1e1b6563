/*
 * Holds two dial-in conference defaults, both starting true and tagged for client storage. Each
 * setter raises ConferencePropertyChanged through OnConferencePropertyChanged, with an empty
 * EventArgs, so listeners learn that something changed but not which value.
 */
using System;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SharedServices.Params
{
	public class Conference
	{
		private bool m_bDialInDefaultOpenConference = true;

		private bool m_bDialInDefaultModeratedConference = true;

		public event EventHandler ConferencePropertyChanged;

		protected internal void OnConferencePropertyChanged()
		{
			if (this.ConferencePropertyChanged != null)
			{
				this.ConferencePropertyChanged(this, EventArgs.Empty);
			}
		}

		[SerializeAttribute(StorageRelevancy.Client)]
		public bool DialInDefaultOpenConference
		{
			get
			{
				return m_bDialInDefaultOpenConference;
			}
			set
			{
				// Only a real change raises the event, so assigning the value the property already
				// holds notifies nobody.
				if (m_bDialInDefaultOpenConference != value)
				{
					m_bDialInDefaultOpenConference = value;
					OnConferencePropertyChanged();
				}
			}
		}

		[SerializeAttribute(StorageRelevancy.Client)]
		public bool DialInDefaultModeratedConference
		{
			get
			{
				return m_bDialInDefaultModeratedConference;
			}
			set
			{
				if (m_bDialInDefaultModeratedConference != value)
				{
					m_bDialInDefaultModeratedConference = value;
					OnConferencePropertyChanged();
				}
			}
		}
	}
}
