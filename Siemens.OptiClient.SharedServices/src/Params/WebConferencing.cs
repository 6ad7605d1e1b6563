/*
 * Keeps the web conferencing connectors and reads or writes named configuration properties on them
 * by connector name and key. Connectors come in one at a time through AddWebConferencingConnector
 * and all go at once through ClearWebConferenceConnectors. The property methods search in
 * insertion order and act on the first matching key. The change event is raised only through
 * OnWebConferencingConnectorPropertyChanged, which none of these methods call.
 */
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;
using System;
using System.Collections.Generic;

namespace Siemens.OptiClient.SharedServices.Params
{
	public class WebConferencing
	{
		private List<WebConferencingConnector> m_listWebConferenceConnectors = new List<WebConferencingConnector>();

		public event EventHandler WebConferencingConnectorPropertyChanged;

		/// <summary>
		/// Returns a new array on each call, so changing the array does not change the list, but
		/// the connector objects inside it are the live ones.
		/// </summary>
		public WebConferencingConnector[] Connectors
		{
			get
			{
				return m_listWebConferenceConnectors.ToArray();
			}
		}

		public bool AddWebConferencingConnector(WebConferencingConnector Connector)
		{
			// WebConferencingConnector defines no Equals, so Contains compares references: two
			// separate objects with the same Name are both accepted, and only re-adding the same
			// instance returns false.
			if (m_listWebConferenceConnectors.Contains(Connector))
			{
				return false;
			}
			m_listWebConferenceConnectors.Add(Connector);
			return true;
		}

		public void ClearWebConferenceConnectors()
		{
			m_listWebConferenceConnectors.Clear();
		}

		protected internal void OnWebConferencingConnectorPropertyChanged()
		{
			if (this.WebConferencingConnectorPropertyChanged != null)
			{
				this.WebConferencingConnectorPropertyChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Names and keys are compared case-sensitively. Null comes back when no connector has the
		/// name or none of its properties has the key.
		/// </summary>
		public string GetWebConferencingConnectorProperty(string ConnectorName, string KeyName)
		{
			foreach (WebConferencingConnector connector in m_listWebConferenceConnectors)
			{
				if (connector.Name == ConnectorName)
				{
					ConfigurationPropertyDTO[] properties = connector.Properties;
					foreach (ConfigurationPropertyDTO configurationPropertyDTO in properties)
					{
						if (configurationPropertyDTO.key == KeyName)
						{
							return configurationPropertyDTO.value;
						}
					}
				}
			}
			return null;
		}

		public bool SetWebConferencingConnectorProperty(string ConnectorName, string KeyName, string setValue)
		{
			foreach (WebConferencingConnector connector in m_listWebConferenceConnectors)
			{
				if (!(connector.Name == ConnectorName))
				{
					continue;
				}
				// A key of "VALID" in any letter case sets the Valid flag instead of a property,
				// and only "true" in any case sets it true; "yes", for example, sets it false.
				if (KeyName.ToUpper() == "VALID")
				{
					connector.Valid = (setValue.ToUpper() == "TRUE");
					continue;
				}
				ConfigurationPropertyDTO[] properties = connector.Properties;
				foreach (ConfigurationPropertyDTO configurationPropertyDTO in properties)
				{
					if (configurationPropertyDTO.key == KeyName)
					{
						if (configurationPropertyDTO.value != setValue)
						{
							configurationPropertyDTO.value = setValue;
						}
						// True is returned once the key is found, even when the value was already
						// equal.
						return true;
					}
				}
			}
			return false;
		}
	}
}
