/*
 * Result objects for two web-service replies. Each starts unsuccessful through base(false); its
 * ChangeTo overload stores the reply and then calls ChangeTo(true). The reply property is filled
 * only through ChangeTo, so it holds a reply only after the result has been switched to success.
 */
using Siemens.Runtime;
using Siemens.Symphonia.Services.JournalFacadeWebService;

namespace Siemens.Symphonia.Services.JournalFacadeService
{
	public class JfJournalResponceResultArgs : ServiceResultArgs
	{
		private JFJournalResponse m_JfJournalResponce;

		public JfJournalResponceResultArgs ()
			: base(false)
		{
		}

		public JFJournalResponse JfJournalResponce
		{
			get
			{
				return m_JfJournalResponce;
			}
		}

		public void ChangeTo (JFJournalResponse JFJournalResponse)
		{
			m_JfJournalResponce = JFJournalResponse;
			ChangeTo (true);
		}
	}

	public class GetConferenceParticipantsResultArgs : ServiceResultArgs
	{
		private GetConferenceParticipantsReply m_replyGetConferenceParticipants;

		internal GetConferenceParticipantsResultArgs ()
			: base (false)
		{
		}

		public GetConferenceParticipantsReply GetConferenceParticipantsReply
		{
			get
			{
				return m_replyGetConferenceParticipants;
			}
		}

		/// <summary>
		/// This overload is internal, unlike the public one of the journal result, so only code in
		/// this assembly can fill the reply.
		/// </summary>
		internal void ChangeTo (GetConferenceParticipantsReply replyGetConferenceParticipants)
		{
			m_replyGetConferenceParticipants = replyGetConferenceParticipants;
			ChangeTo (true);
		}
	}
}
