/*
 * Describes how the creator of a conference takes part through a dial-in flag, a role and a
 * participant type, fixed at construction and read back through getters.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary>
	/// Class to hold ConferenceManager attributes.
	/// </summary>
	public sealed class ConferenceCreatorAttributes
	{
		private bool isDialInField;
		private ConferenceParticipant.ParticipantRole roleField;
		private ConferenceParticipant.ParticipantType typeField;

		public ConferenceCreatorAttributes(bool isDialIn, ConferenceParticipant.ParticipantRole role,
			   ConferenceParticipant.ParticipantType type)
		{
			this.isDialInField = isDialIn;
			this.roleField = role;
			this.typeField = type;
		}
		/// <summary>
		/// Shorthand for a moderator who is a domain user; for example, new
		/// ConferenceCreatorAttributes(true) gives role 0 and type 0.
		/// </summary>
		public ConferenceCreatorAttributes(bool isDialIn)
		{	
			this.isDialInField = isDialIn;
			this.roleField = ConferenceParticipant.ParticipantRole.MODERATOR;
			this.typeField = ConferenceParticipant.ParticipantType.DOMAIN_USER;
		}

		public bool isDialIn()
		{
			return this.isDialInField;
		}

		public ConferenceParticipant.ParticipantRole getRole()
		{
			return this.roleField;
		}

		public ConferenceParticipant.ParticipantType getType()
		{
			return this.typeField;
		}
	}
}
