namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary> Interface for receiving conference event callbacks from the Conference API.
	/// </summary>
	public interface ConferenceEventListener
	{
		
		/// <summary> Received when the someone else creates a conference.
		/// </summary>
		/// <param name="conference">The conference.
		/// </param>
		void  onConferenceCreated(ConferenceRecord conference);
		
		/// <summary> Received when a conference is changed
		/// </summary>
		/// <param name="conferenceId">The id of the conference.
		/// </param>
		void  onConferenceChanged(string conferenceId);
		
		/// <summary> Received when a conference is deleted 
		/// </summary>
		/// <param name="conferenceId">The id of the conference.
		/// </param>
		void  onConferenceDeleted(string conferenceId);
		
		/// <summary> Received when a conference is started
		/// </summary>
		/// <param name="conferenceId">The id of the conference.
		/// </param>
		/// <param name="startTime">start time of the conference.
		/// </param>
		void  onConferenceStarted(string conferenceId, string startTime);
		
		/// <summary> Received when the conference is terminated
		/// </summary>
		/// <param name="conferenceId">The id of the conference.
		/// </param>
		void  onConferenceStopped(string conferenceId);

	}
}
