/*
 * Holds the reply of a modify-web-conference call, starting with false passed to the base.
 * ChangeTo records an exception, turns a null reply into a problem text, or passes true and stores
 * the reply. ToString gives the conference id only when Successful.
 */
using System;
using System.Text;
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;

namespace Siemens.Symphonia.Services.VirtualConferenceControllerService
{
	public class ModifyWebConferenceResultArgs : ServiceResultArgs
	{
		public ModifyWebConferenceResultArgs()
			: base(false)
		{
		}

		internal void ChangeTo(Exception ex)
		{
			base.ChangeTo(ex);
		}

		/// <summary>
		/// A null reply stores nothing and leaves the earlier value in place.
		/// </summary>
		internal void ChangeTo(ModifyWebConferenceReply ModifyWebConferenceReply)
		{
			if (ModifyWebConferenceReply == null)
			{
				ChangeTo("No valid ModifyWebConferenceReply was found", "");
				return;
			}

			ChangeTo(true);
			m_ModifyWebConferenceReply = ModifyWebConferenceReply;
		}

		public ModifyWebConferenceReply ModifyWebConferenceReply
		{
			get { return m_ModifyWebConferenceReply; }
		}

		public override string ToString()
		{
			if (!Successful)
			{
				return base.ToString();
			}

			var sb = new StringBuilder();
			// Guards the case where Successful is true without a stored reply.
			if (m_ModifyWebConferenceReply == null)
			{
				sb.Append("No ModifyWebConferenceReply");
			}
			else
			{
				sb.Append("ConferenceId = '" + m_ModifyWebConferenceReply.conferenceId + "'");
			}

			return sb.ToString();
		}

		#region Fields

		private ModifyWebConferenceReply m_ModifyWebConferenceReply;
		#endregion
	}

}
