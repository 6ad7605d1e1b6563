using System;
using System.Linq;
using System.Text;
using Siemens.Symphonia.Services.ConferencingWebService;

namespace Siemens.Symphonia.Services.ConferencingService
{
	/// <summary>
	/// Class <see cref="AddWebConferenceResultArgs"/> defines
	/// the result of adding a web conference. 
	/// </summary>
	public class AddWebConferenceResultArgs : ServiceResultArgs
	{
		/// <summary>
		/// Field <see cref="m_AddWebConferenceReply"/>
		/// stores the AddWebConferenceReply.
		/// </summary>
		private AddWebConferenceReply m_AddWebConferenceReply;

		/// <summary>
		/// Class contructor.
		/// </summary>
		public AddWebConferenceResultArgs()
			: base(false)
		{}

		/// <summary>
		/// Property <see cref="AddWebConferenceReply"/> gets
		/// the AddWebConferenceReply.
		/// </summary>
		public AddWebConferenceReply AddWebConferenceReply
		{
			get
			{
				return m_AddWebConferenceReply;
			}//get
		}

		/// <summary>
		/// Method <see cref="ChangeTo"/> changes the result arguments
		/// with the corresponding exception.
		/// </summary>
		/// <param name="ex"></param>
		internal new void ChangeTo(Exception ex)
		{
			// The new modifier hides the base member and makes it internal to this class, so
			// callers outside the assembly cannot set an error state.
			base.ChangeTo(ex);
		}//ChangeTo

		/// <summary>
		/// Method <see cref="ChangeTo"/> changes the result arguments
		/// with the information held by the given AddWebConferenceReply.
		/// </summary>
		/// <param name="AddWebConferenceReply">Can by null, changes accordingly.</param>
		internal void ChangeTo(AddWebConferenceReply AddWebConferenceReply)
		{
			// A null reply is recorded as a failed result carrying a fixed message and an empty
			// second text, and the stored reply is left unchanged.
			if (AddWebConferenceReply == null)
			{
				ChangeTo(@"No valid AddWebConferenceReply was found", @"");
				return;
			}//if
			// The success flag is set before the reply is stored, so the flag and the data change
			// together within this call.
			ChangeTo(true);
			m_AddWebConferenceReply = AddWebConferenceReply;
		}//ChangeTo

		/// <summary>
		/// Method <see cref="ToString"/> provides a nice
		/// string representation.
		/// </summary>
		/// <returns>ConferenceId = '' if successful, otherwise the base representation.</returns>
		public override string ToString()
		{
			if (!Successful)
			{
				return base.ToString();
			}//if
			StringBuilder sbString = new StringBuilder();
			// After a successful ChangeTo the reply is never null, so this branch only applies if
			// the success state was set some other way.
			if (m_AddWebConferenceReply == null)
			{
				sbString.Append("No AddWebConferenceReply");
			}
			else
			{
				// The reply's conference is dereferenced without a check, so a reply with a null
				// conference makes ToString throw.
				sbString.Append("ConferenceId = " + "'" + m_AddWebConferenceReply.conference.conferenceId + "'");
			}//if-else
			return sbString.ToString();
		}//ToString
	}//class AddWebConferenceResultArgs
}//namespace Siemens.Symphonia.Services.ConferencingService
