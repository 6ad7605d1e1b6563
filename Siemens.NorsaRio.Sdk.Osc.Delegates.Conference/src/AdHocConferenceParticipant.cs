namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary> Represents a Ad Hoc Conference Participant.
	/// For starting an Ad Hoc Conference using method &lt;see cref="ConferenceDelegate.startAdHocConference"/&gt; 
	/// </summary>
	public sealed class AdHocConferenceParticipant
	{
		private string phoneNumberField;
		private string displayNameField;

		/// <summary>
		/// Creates a new Ad Hoc Conference Participant object.
		/// </summary>
		/// <param name="displayName">The display name of the Ad Hoc Conference Participant. If no display name is give, the phone number is used for display.</param>
		/// <param name="phoneNo">The phone number of the Ad Hoc Conference Participant. A phone number must be given for creating an AdHocConferenceParticipant object.</param>
		public AdHocConferenceParticipant(string displayName, string phoneNo)
		{
			this.displayNameField = displayName;
			this.phoneNumberField = phoneNo;
		}

		/// <summary>
		/// Returns the display name of this Ad Hoc Conference Participant object.
		/// </summary>
		public string getDisplayName()
		{
			return this.displayNameField;
		}

		/// <summary>
		/// Returns the phone number of this Ad Hoc Conference Participant object.
		/// </summary>
		public string getPhoneNo()
		{
			return this.phoneNumberField;
		}

		/// <summary>
		/// Returns list Ad Hoc Conference Participant details
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The display name is written after the phone number, and a null field prints as
			// empty.
			return "<AdHocConferenceParticipant PhoneNumber=\"" + this.phoneNumberField + "\" DisplayName=\"" + this.displayNameField + "</AdHocConferenceParticipant>\n";
		}
	}
}
