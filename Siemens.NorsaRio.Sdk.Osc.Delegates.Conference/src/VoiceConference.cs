/*
 * Holds the voice side of a conference: bridge number, state, the must-record-name flag, call-out
 * mode and PIN. Each value is stored as given and returned through a getter, with no checks.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary>
	/// Class to hold VoiceConference attributes
	/// </summary>
	public class VoiceConference
	{
		private string bridgeNumberField;
		private ConferenceState stateField;
		private bool mustRecordNameField;
		private CallOutMode callOutModeField;
		private string pinField;

		public VoiceConference(string bridgeNumber, ConferenceState state, bool mustRecordName,
			   CallOutMode callOutMode, string pin)
		{
			this.bridgeNumberField = bridgeNumber;
			this.stateField = state;
			this.mustRecordNameField = mustRecordName;
			this.callOutModeField = callOutMode;
			this.pinField = pin;
		}
		/// <summary>
		/// For a voice part not yet set up: bridge number and PIN become empty strings, and the
		/// state becomes IS_CREATED (1), which is also the value of Idle.
		/// </summary>
		public VoiceConference(bool mustRecordName, CallOutMode callOutMode)
		{
			this.bridgeNumberField = "";
			this.stateField = ConferenceState.IS_CREATED;
			this.mustRecordNameField = mustRecordName;
			this.callOutModeField = callOutMode;
			this.pinField = "";
		}

		public string getBridgeNumber()
		{
			return this.bridgeNumberField;
		}
		public ConferenceState getState()
		{
			return this.stateField;
		}
		public bool mustRecordName()
		{
			return this.mustRecordNameField;
		}
		public CallOutMode getCallOutMode()
		{
			return this.callOutModeField;
		}
		public string getPIN()
		{
			return this.pinField;
		}
		
		public override string ToString()
		{
			return "<VoiceConference Bridge Number=\"" + this.bridgeNumberField + "\" State=\"" + this.stateField + "\" Must Record Name=\"" + this.mustRecordNameField +
				   "\" Call Out Mode=\"" + this. callOutModeField + "\" PIN=\"" + this.pinField +  "\" /VoiceConference>\n";
		}

		/// <summary>
		/// Active, Idle and Ready alias IS_ACTIVE (0), IS_CREATED (1) and IS_SCHEDULED (2), so a
		/// state set as Idle compares equal to IS_CREATED.
		/// </summary>
		public enum ConferenceState
		{
			IS_ACTIVE = 0, IS_CREATED = 1, IS_SCHEDULED = 2, IS_TERMINATED = 3, HAS_FAILED = 4,
			Locked = 5, Unknown = 6,
			Active = IS_ACTIVE, Idle = IS_CREATED, Ready = IS_SCHEDULED
		}
		/// <summary>
		/// MODETYPE_SEQUENTIAL equals ACCEPT_REJECT (0) and SIMULTEOUS equals ADD_ON_ANSWER (1);
		/// only the modes numbered 2 and 3 have no alias.
		/// </summary>
		public enum CallOutMode
		{
			ACCEPT_REJECT = 0, ADD_ON_ANSWER = 1,
			RecordableCallOut = 2, NonRecordableCallOut = 3,
			MODETYPE_SEQUENTIAL = ACCEPT_REJECT,
			SIMULTEOUS = ADD_ON_ANSWER // the Outlook add-in's name: all are called at once
		}

	}
}
