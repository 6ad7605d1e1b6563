namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary>
	/// Provides skeletons for the various callbacks for monitoring conference events. 
	/// This class is provided as a convenience for those developers
	/// not wanting to implement the entire set of methods, by basically defaulting
	/// unimplemented methods. You may implement your own interface from scratch or
	/// from this base class easily reducing the work having to be done in your class
	/// considerably.
	/// </summary>
	public class ConferenceEventAdapter : ConferenceEventListener
	{
		/// <summary>
		/// All event callbacks here are empty. A subclass overrides only the events it wants, and
		/// the others are ignored.
		/// </summary>
		public virtual void onConferenceCreated(ConferenceRecord conference)
		{
		}
		
		public virtual void onConferenceChanged(string conferenceId)
		{
		}
		public virtual void onConferenceDeleted(string conferenceId)
		{
		}
		/// <summary>
		/// The start time arrives as a string in the server's format. It is passed through without
		/// being parsed.
		/// </summary>
		public virtual void onConferenceStarted(string conferenceId, string startTime)
		{
		}
		
		public virtual void  onConferenceStopped(string conferenceId)
		{
		}
	}
}
