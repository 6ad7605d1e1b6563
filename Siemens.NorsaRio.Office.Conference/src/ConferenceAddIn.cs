using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Siemens.NorsaRio.Office.Common;
using Siemens.NorsaRio.Office.Configuration;

namespace Siemens.NorsaRio.Office.Conference
{
    /// <summary>
    /// The add-in Outlook loads. On connection it keeps Outlook's application for the add-in, asks
    /// for the server on the first start, adds the conference plug-in to the add-in modules and
    /// starts watching the server connection (which refreshes the modules on each logon). On
    /// disconnection it stops them and logs off the server.
    /// </summary>
    public class ConferenceAddIn
    {
        private ConnectionChecker connectionChecker;

        public void OnConnection(Microsoft.Office.Interop.Outlook.Application application)
        {
            AddinUtil.OutlookInstance = application;
            OlExchangeConnectionMode mode = application.Session.ExchangeConnectionMode;
            AddinUtil.CachedMode = mode >= OlExchangeConnectionMode.olCachedOffline && mode <= OlExchangeConnectionMode.olCachedConnectedFull
                                   && mode != OlExchangeConnectionMode.olDisconnected;
            AppointmentUserPropertyManager.CreateCache();
            if (!File.Exists(ConfigurationManager.Instance.ConfigurationFile))
                askFirstNetworkConfiguration();
            ConfigurationManager.Instance.ReloadConfiguration();
            AddinModule.AddModule(new ConferencePlugin());
            connectionChecker = new ConnectionChecker();
        }

        public void OnDisconnection()
        {
            connectionChecker.terminate();
            AddinModule.StopAll();
            PridaLor.Connector.ResolveConnector.Instance.DisconnectServer();
        }

        /// <summary>
        /// The first start: the server the user names in the network dialog makes the configuration.
        /// </summary>
        private static void askFirstNetworkConfiguration()
        {
            using (var form = new FirstNetworkConfigurationInputForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                    ConfigurationManager.Instance.writeConfiguration(form.getOpenSOANetworkAccessData().ToConfigurationData());
            }
        }
    }
}
