using System.Windows.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.ProviderHelper
{
    /// <summary>
    /// Task-pane content showing one page of the web client, signed in with the desktop client's token.
    /// </summary>
    public class webclient_NavigateControl : UserControl
    {
        private readonly WebBrowser browser = new WebBrowser { Dock = DockStyle.Fill };

        public webclient_NavigateControl()
        {
            Controls.Add(browser);
        }

        /// <summary>The page address last navigated to.</summary>
        public string Address { get; private set; }

        public void Navigate(WEBCLIENT_FEATURES feature)
        {
            PridaLorLifecycleManager lifecycle = PridaLorLifecycleManager.getInstance();
            Address = lifecycle.WCAddress + FeatureAccessor.GetWebClientPageAddress(feature) + "&symauthstmt=" + lifecycle.WCToken;
            browser.Navigate(Address);
        }
    }
}
