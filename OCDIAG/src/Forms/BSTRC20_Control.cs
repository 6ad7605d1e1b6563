using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OCDIAG.Data;
using OCDIAG.Utils;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Trace settings of the desktop client, kept as registry values (WriteToFile, level,
    /// PathFile, MSITrace) through its RegistryConfiguration. With SoftOla installed, switching
    /// the trace switches the SoftOla trace too.
    /// </summary>
    public class BSTRC20_Control : TraceSettingsPanel, ITraceConfigUI
    {
        private CheckBox msiTraceCheckBox;
        private bool showingMsi = false;

        public BSTRC20_Control()
        {
            levelComboBox.setLevels("ERROR", "WARN", "INFO", "DEBUG");
            pathLabel.Text = "Trace folder:";

            msiTraceCheckBox = new CheckBox();
            msiTraceCheckBox.Location = new Point(12, 112);
            msiTraceCheckBox.Size = new Size(300, 22);
            msiTraceCheckBox.Text = "Installation (MSI) trace on";
            msiTraceCheckBox.CheckedChanged += msiTraceCheckBox_CheckedChanged;
            groupBox.Controls.Add(msiTraceCheckBox);

            TraceConfigurationInformer.getInstance().add(this);
        }

        public Defaults.APLICATION Application { get; set; }

        public RegistryConfiguration Configuration { get; set; }

        /// <summary>
        /// The main window's trace button; switching the trace in this panel switches it too.
        /// </summary>
        public CheckBox TraceButton { get; set; }

        public bool isTraceOn()
        {
            return Configuration != null && Configuration.isTraceOn();
        }

        public void refreshContent()
        {
            if (Configuration == null)
            {
                return;
            }
            showValues(Configuration.isTraceOn(), Configuration.getTraceLevel(), Configuration.getTracePath());
            showingMsi = true;
            msiTraceCheckBox.Checked = Configuration.isMSITraceOn();
            showingMsi = false;
        }

        public void traceOnOff(bool on)
        {
            if (Configuration == null)
            {
                return;
            }
            if (on)
            {
                Configuration.setTraceOn();
                if (MainForm.TypeSoftOla)
                    Configuration.setTraceOnSoftOla();
            }
            else
            {
                Configuration.setTraceOff();
                if (MainForm.TypeSoftOla)
                    Configuration.setTraceOffSoftOla();
            }
        }

        /// <summary>
        /// Before the trace is switched on, makes sure a trace folder is set and exists; with none
        /// set, the client's folder below rootPath is used.
        /// </summary>
        public void checkTracePath(bool on, string rootPath)
        {
            if (!on || Configuration == null)
            {
                return;
            }
            string path = Configuration.getTracePath();
            if (string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(rootPath))
            {
                path = rootPath.TrimEnd('\\') + "\\" + Defaults.ODC + "\\";
                Configuration.setTracePath(path);
                if (MainForm.TypeSoftOla)
                    Configuration.setTracePathSoftOla(path);
            }
            try
            {
                if (!string.IsNullOrEmpty(path))
                    Directory.CreateDirectory(path);
            }
            catch (Exception)
            {
                // the client creates its folder itself when it can
            }
        }

        /// <summary>
        /// The default is: trace and installation trace off.
        /// </summary>
        public void setDefaultTraceSettings()
        {
            if (Configuration == null)
            {
                return;
            }
            traceOnOff(false);
            Configuration.setMSITraceOff();
        }

        public void adjustTraceSettings()
        {
            refreshContent();
        }

        public void traceRootChanged()
        {
            refreshContent();
        }

        /// <summary>
        /// From now on the values are read and written under HKEY_CURRENT_USER.
        /// </summary>
        public void setConfigurationCurrentUserSettings()
        {
            if (Configuration != null)
            {
                Configuration.SetCurrentUserRegistry();
                refreshContent();
            }
        }

        protected override void traceSwitched(bool on)
        {
            checkTracePath(on, new SetFilePaths(false).getCurrentTraceRoot());
            traceOnOff(on);
            // Setting Checked changes the button's text and colour, without its Click.
            if (TraceButton != null)
                TraceButton.Checked = on;
        }

        protected override void levelChosen(string level)
        {
            if (Configuration != null)
                Configuration.setTraceLevel(level);
        }

        private void msiTraceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (showingMsi || Configuration == null)
            {
                return;
            }
            if (msiTraceCheckBox.Checked)
            {
                string path = Configuration.getTracePath();
                if (!string.IsNullOrEmpty(path))
                    Configuration.setMSITraceFile(path.EndsWith("\\") ? path : path + "\\");
                Configuration.setMSITraceOn();
            }
            else
            {
                Configuration.setMSITraceOff();
            }
        }
    }
}
