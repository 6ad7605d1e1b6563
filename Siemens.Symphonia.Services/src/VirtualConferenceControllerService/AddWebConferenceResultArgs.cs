/*
 * Holds the reply of an add-web-conference call and starts with false passed to the base. ChangeTo
 * records an exception, turns a null reply into a problem text, or passes true and stores the
 * reply. ToString reports the conference id only when Successful.
 */
using System;
using System.Text;
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;

namespace Siemens.Symphonia.Services.VirtualConferenceControllerService
{
	/// <summary>
	/// Zusammenfassung für AddWebConferenceResultArgs.
	/// </summary>
	public class AddWebConferenceResultArgs : ServiceResultArgs
	{
		public AddWebConferenceResultArgs()
			: base(false)
		{
		}

		internal void ChangeTo(Exception ex)
		{
			base.ChangeTo(ex);
		}

		/// <summary>
		/// A null reply stores nothing, so AddWebConferenceReply keeps its previous value.
		/// </summary>
		internal void ChangeTo(AddWebConferenceReply AddWebConferenceReply)
		{
			if (AddWebConferenceReply == null)
			{
				ChangeTo("No valid AddWebConferenceReply was found", "");
				return;
			}

			ChangeTo(true);
			m_AddWebConferenceReply = AddWebConferenceReply;
		}

		public AddWebConferenceReply AddWebConferenceReply
		{
			get { return m_AddWebConferenceReply; }
		}

		public override string ToString()
		{
			if (!Successful)
			{
				return base.ToString();
			}

			var sb = new StringBuilder();
			// Guards the case where Successful is true but no reply was stored.
			if (m_AddWebConferenceReply == null)
			{
				sb.Append("No AddWebConferenceReply");
			}
			else
			{
				sb.Append("ConferenceId = '" + m_AddWebConferenceReply.conferenceId + "'");
			}

			return sb.ToString();
		}

		#region Fields

		private AddWebConferenceReply m_AddWebConferenceReply;
		#endregion
	}

}
