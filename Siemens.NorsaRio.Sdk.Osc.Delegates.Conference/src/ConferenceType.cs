namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary>
	/// ConferenceType holds different conference types.
	/// </summary>
	public enum ConferenceType
	{
		/// <summary>
		/// The explicit numbers keep the values exchanged with the server fixed. VOICE_AND_WEB is
		/// 0, so it is the default.
		/// </summary>
		VOICE_AND_WEB = 0,    //Type Voice and Web conference
		VOICE_ONLY = 1, //Type Voice only conference
		WEB_ONLY = 2 //Type Web only conference
	}
}
