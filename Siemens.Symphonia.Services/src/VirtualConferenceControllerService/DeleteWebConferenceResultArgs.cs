/*
 * Holds the reply of a delete-web-conference call, starting with false passed to the base.
 * ChangeTo records an exception, turns a null reply into a problem text, or passes true and stores
 * the reply. ToString gives the base text on failure and the conference id on success.
 */
using System;
using System.Text;
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;

namespace Siemens.Symphonia.Services.VirtualConferenceControllerService
{
	/// <summary>
	/// Zusammenfassung für DeleteWebConferenceResultArgs.
	/// </summary>
	public class DeleteWebConferenceResultArgs : ServiceResultArgs
	{
		public DeleteWebConferenceResultArgs()
			: base(false)
		{
		}

		internal void ChangeTo(Exception ex)
		{
			base.ChangeTo(ex);
		}

		/// <summary>
		/// A null reply stores nothing and leaves DeleteWebConferenceReply at its previous value.
		/// </summary>
		internal void ChangeTo(DeleteWebConferenceReply DeleteWebConferenceReply)
		{
			if (DeleteWebConferenceReply == null)
			{
				ChangeTo("No valid DeleteWebConferenceReply was found", "");
				return;
			}

			ChangeTo(true);
			m_DeleteWebConferenceReply = DeleteWebConferenceReply;
		}

		public DeleteWebConferenceReply DeleteWebConferenceReply
		{
			get { return m_DeleteWebConferenceReply; }
		}

		public override string ToString()
		{
			if (!Successful)
			{
				return base.ToString();
			}

			var sb = new StringBuilder();
			// Guards the case where Successful is true but no reply was stored.
			if (m_DeleteWebConferenceReply == null)
			{
				sb.Append("No DeleteWebConferenceReply");
			}
			else
			{
				sb.Append("ConferenceId = '" + m_DeleteWebConferenceReply.conferenceId + "'");
			}

			return sb.ToString();
		}

		#region Fields

		private DeleteWebConferenceReply m_DeleteWebConferenceReply;
		#endregion
	}

}
