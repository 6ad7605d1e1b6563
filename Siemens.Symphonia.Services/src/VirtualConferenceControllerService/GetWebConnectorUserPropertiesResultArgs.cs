/*
 * Holds the reply of a web connector user properties request, starting with false passed to the
 * base. ChangeTo either records an exception, turns a null reply into a problem text, or passes
 * true and then stores the reply. ToString shows only the connectorValid value from a stored
 * reply, or the base text when not Successful.
 */
using System;
using System.Text;
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;

namespace Siemens.Symphonia.Services.VirtualConferenceControllerService
{
	/// <summary>
	/// Zusammenfassung für GetWebConnectorUserPropertiesResultArgs.
	/// </summary>
	public class GetWebConnectorUserPropertiesResultArgs : ServiceResultArgs
	{
		public GetWebConnectorUserPropertiesResultArgs():base(false)
		{
		}

		internal void ChangeTo(Exception ex)
		{
			base.ChangeTo(ex);
		}

		/// <summary>
		/// A null reply stores nothing, so WebConnectorUserProperties keeps whatever it held
		/// before.
		/// </summary>
		internal void ChangeTo(GetWebConnectorUserPropertiesReply WebConnectorUserProperties)
		{
			if (WebConnectorUserProperties == null)
			{
				ChangeTo("No valid WebConnectorUserProperties was found", "");
				return;
			}

			ChangeTo(true);
			m_WebConnectorUserProperties = WebConnectorUserProperties;
		}

        public GetWebConnectorUserPropertiesReply WebConnectorUserProperties
		{
            get { return m_WebConnectorUserProperties; }
		}

		public override string ToString()
		{
			if (!Successful)
			{
				return base.ToString();
			}

            var sb = new StringBuilder();
            if (m_WebConnectorUserProperties == null)
			{
                sb.Append("No WebConnectorUserProperties");
			}
			else
			{
                // Only connectorValid is shown; the reply's other members are left out of the
                // text.
                sb.Append("connectorValid = '" + m_WebConnectorUserProperties.connectorValid.ToString() + "'");
			}

			return sb.ToString();
		}

		#region Fields

		private GetWebConnectorUserPropertiesReply m_WebConnectorUserProperties;
		#endregion
	}

}
