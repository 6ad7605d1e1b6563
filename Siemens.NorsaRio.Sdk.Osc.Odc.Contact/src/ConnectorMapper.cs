/*
 * Singleton mapper that copies client connector records, singly or as arrays, into API Connector
 * objects field by field.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using OdcConnector = Siemens.OptiClient.RemoteControlObjects.Connector;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact
{
    public sealed class ConnectorMapper
    {
        /* ============================== Constants ============================= */
        private static readonly ConnectorMapper INSTANCE = new ConnectorMapper();

        private static LogDispatcher log = LogDispatcher.Instance;

        /* ============================ Constructors ============================ */
        private ConnectorMapper()
        {
        }

        /* ============================= Publics ================================ */

        public static ConnectorMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Copies id, name, enabled and writable in that order; a null connector maps to null.
        /// </summary>
        public Connector mapToAPIObject(OdcConnector odcConnector)
        {
            if (odcConnector != null)
            {
                return new Connector(
                    odcConnector.id,
                    odcConnector.name,
                    odcConnector.enabled,
                    odcConnector.writable);
            }
            return null;
        }

        /// <summary>
        /// The result has the same length and order as the input, and null entries stay null at
        /// their index. For example, three connectors with a null in the middle give three results
        /// with a null at index 1.
        /// </summary>
        public Connector[] mapToAPIObject(OdcConnector[] odcConnectors)
        {
            if (odcConnectors != null)
            {
                Connector[] apiConnectors = new Connector[odcConnectors.Length];
                int i = 0;
                foreach (OdcConnector odcConnector in odcConnectors)
                {
                    apiConnectors[i] = this.mapToAPIObject(odcConnector);
                    i++;
                }
                return apiConnectors;
            }
            // A null array maps to null, not to an empty array.
            return null;
        }
    }
}
