/*
 * Holds one participant's contact data with a role and a type. The contact data are call-out
 * address, dial-in flag, email, web conference URL, user id, display name and locale.
 * ConferenceRecord carries an array of these, and ConferenceDelegate accepts them when creating or
 * starting a conference. The shorter constructors fill the text fields they omit with empty
 * strings, not null.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary>
	/// Class to hold ConferenceParticipant attributes.
	/// </summary>
	public class ConferenceParticipant
	{
		private string callOutAddressField;
		private bool isDialInField;
		private string emailAddressField;
		private ParticipantRole roleField;
		private string userIdField;
		private ParticipantType typeField;
		private string webConferenceURLField;
		private string displayNameField;
		private string localeField;

		public ConferenceParticipant(string callOutAddress, bool isDialIn, string emailAddress, string webConferenceURL, ParticipantRole role,
			   string userId, ParticipantType type, string displayName, string locale)
		{
			this.callOutAddressField = callOutAddress;
			this.isDialInField = isDialIn;
			this.emailAddressField = emailAddress;
			this.webConferenceURLField = webConferenceURL;
			this.roleField = role;
			this.userIdField = userId;
			this.typeField = type;
			this.displayNameField = displayName;
			this.localeField = locale;
		}

		/// <summary>
		/// Same as the full constructor but sets the web conference URL to an empty string.
		/// </summary>
		public ConferenceParticipant(string callOutAddress, bool isDialIn, string emailAddress, ParticipantRole role,
			   string userId, ParticipantType type, string displayName, string locale)
		{
			this.callOutAddressField = callOutAddress;
			this.isDialInField = isDialIn;
			this.emailAddressField = emailAddress;
			this.webConferenceURLField = "";
			this.roleField = role;
			this.userIdField = userId;
			this.typeField = type;
			this.displayNameField = displayName;
			this.localeField = locale;
		}

		/// <summary>
		/// For a dial-in participant: the call-out address and web URL become empty strings, and
		/// isDialIn is forced to true.
		/// </summary>
		public ConferenceParticipant(string emailAddress, ParticipantRole role,
			   string userId, ParticipantType type, string displayName, string locale)
		{
			this.callOutAddressField = "";
			this.isDialInField = true;
			this.emailAddressField = emailAddress;
			this.webConferenceURLField = "";
			this.roleField = role;
			this.userIdField = userId;
			this.typeField = type;
			this.displayNameField = displayName;
			this.localeField = locale;
		}

		public string getCallOutAddress()
		{
			return this.callOutAddressField;
		}
		public bool isDialIn()
		{
			return this.isDialInField;
		}
		public string getEmailAddress()
		{
			return this.emailAddressField;
		}
		public string getWebConferenceURL()
		{
			return this.webConferenceURLField;
		}
		public ParticipantRole getRole()
		{
			return this.roleField;
		}
		public string getUserId()
		{
			return this.userIdField;
		}
		public ParticipantType getType()
		{
			return this.typeField;
		}
		public string getDisplayName()
		{
			return this.displayNameField;
		}
		public string getLocale()
		{
			return this.localeField;
		}
		
		/// <summary>
		/// Role and type print by enum name; because values are aliased, the printed name is one of
		/// the aliases, so a HOST role may print as MODERATOR.
		/// </summary>
		public override string ToString()
		{
			return "<ConferenceParticipant Call Out Address=\"" + this.callOutAddressField + "\" Dial In=\"" + this.isDialInField +
				   "\" Email=\"" + this.emailAddressField + "\" Web Conference URL=\"" + this.webConferenceURLField + "\" Role=\"" + this.roleField +
				   "\" User ID=\"" + this.userIdField + "\" Type=\"" + this.typeField + "\" Display Name=\"" + this.displayNameField +
				   "\" Locale=\"" + this.localeField + "\" /ConferenceParticipant>\n";
		}

		/// <summary>
		/// Only two distinct values exist: MODERATOR, HOST and MANDATORY are 0, while PARTICIPANT,
		/// STANDARD, EXTENDED_PARTICIPANT and OPTIONAL are 1, so comparisons cannot tell the
		/// aliases apart.
		/// </summary>
		public enum ParticipantRole
		{			
			MODERATOR = 0, PARTICIPANT = 1,
			STANDARD = PARTICIPANT,
			HOST = MODERATOR, EXTENDED_PARTICIPANT = PARTICIPANT,
			MANDATORY = MODERATOR, OPTIONAL = PARTICIPANT // the Outlook add-in's names
		}
		/// <summary>
		/// Also only two values: EXTERNAL_USER and GUEST are 1 and every other name is 0, so VOICE
		/// and VOICE_AND_WEB compare equal.
		/// </summary>
		public enum ParticipantType
		{
			DOMAIN_USER = 0, EXTERNAL_USER = 1,
			NORMAL = DOMAIN_USER, GUEST = EXTERNAL_USER,
			INITIAL_PARTICIPANT = DOMAIN_USER, MEMBER = DOMAIN_USER,
			VOICE = DOMAIN_USER, VOICE_AND_WEB = DOMAIN_USER // the Outlook add-in's names
		}
	}
}
