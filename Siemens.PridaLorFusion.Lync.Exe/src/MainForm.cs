/*
 * Hosts a browser that shows the applet page and, after a delay read through Registry, starts the
 * Lync executable once. The window's location and size are read from the saved configuration when
 * the form is created. They are written back when the form closes, so the next run opens where
 * this one ended. On load, the UI language is passed to Registry.setLanguage before the timer and
 * the navigation start.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using PridaLor.Logger;
using Siemens.PridaLorFusion.Lync.UIControl;

namespace Siemens.PridaLorFusion.Lync.Exe {
    /// <summary>
    /// The tab window: writes Lync's menu entries in the user's language, starts Lync after the
    /// start delay and shows the web tab, at the position and size kept from the last run.
    /// </summary>
    public class MainForm : Form {
        public static bool RUNFROMRUNKEY = false;
        public static bool OS64 = Environment.Is64BitOperatingSystem;

        /// <summary>
        /// Combined with the install path found for the detected Lync type.
        /// </summary>
        private const string LYNC_EXE = "communicator.exe";
        private static LogDispatcher log = LogDispatcher.Instance;
        private WebBrowser browser = new WebBrowser();
        private Timer lyncStartTimer = new Timer();

        public MainForm() {
            browser.Dock = DockStyle.Fill;
            Controls.Add(browser);
            IConfiguration configuration = ConfigurationManager.readConfiguration();
            // Without a saved configuration, the form keeps the default position and size that
            // Windows gives it.
            if (configuration != null) {
                // Manual is needed for the Location assigned next to take effect.
                StartPosition = FormStartPosition.Manual;
                Location = configuration.getWindowLocation();
                Size = configuration.getWindowSize();
            }
            // Hooked here, but started in OnLoad once the interval is known.
            lyncStartTimer.Tick += startLync;
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // A two-letter code, for example "de" for a German UI.
            Registry.setLanguage(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            // The value is used as milliseconds, the unit of Timer.Interval.
            lyncStartTimer.Interval = Registry.getLyncStartTime();
            lyncStartTimer.Start();
            try {
                // Only LyncControlException is caught; its message is logged and shown in a box
                // over this form.
                browser.Navigate(AppletManager.getAppletUrl());
            }
            catch (LyncControlException ex) {
                log.error(ex.Message);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void startLync(object sender, EventArgs e) {
            // Stopped first, so Lync is started once rather than on every tick.
            lyncStartTimer.Stop();
            string lyncPath = Registry.getLyncInstallPath(Registry.GetLyncType());
            // When no install path is found, nothing is started.
            if (lyncPath != null) {
                log.info("Starting Lync from " + lyncPath);
                Process.Start(Path.Combine(lyncPath, LYNC_EXE));
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e) {
            // A new configuration holding only the current location and size is written.
            Configuration configuration = new Configuration();
            configuration.setWindowLocation(Location);
            configuration.setWindowSize(Size);
            ConfigurationManager.writeConfiguration(configuration);
            base.OnFormClosing(e);
        }
    }
}
