using System;
using System.IO;
using System.Windows.Forms;
using OCDIAG.Data;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Trace settings of the Outlook extensions, kept as registry values under HKCU through its
    /// RegistryConfiguration (WriteToFile for the old log type, WriteLog for the new one; level;
    /// PathFile).
    /// </summary>
    public class Log4Extensions : TraceSettingsPanel, ITraceConfigUI
    {
        public Log4Extensions()
        {
            levelComboBox.setLevels("ERROR", "WARN", "INFO", "DEBUG");
            pathLabel.Text = "Trace folder:";
            TraceConfigurationInformer.getInstance().add(this);
        }

        public Defaults.APLICATION Application { get; set; }

        public RegistryConfiguration Configuration { get; set; }

        public CheckBox TraceButton { get; set; }

        public bool isTraceOn()
        {
            return Configuration != null && Configuration.isTraceOnExtens();
        }

        public void refreshContent()
        {
            if (Configuration == null)
            {
                return;
            }
            showValues(Configuration.isTraceOnExtens(), Configuration.getTraceLevel(), Configuration.getTracePathExtens());
        }

        public void traceOnOff(bool on)
        {
            if (Configuration == null)
            {
                return;
            }
            if (on)
                Configuration.setTraceOnExtens();
            else
                Configuration.setTraceOffExtens();
        }

        /// <summary>
        /// Before the trace is switched on, makes sure a trace folder is set and exists. path is
        /// either the folder itself (ending in a backslash) or the trace root, below which the
        /// extensions folder is used.
        /// </summary>
        public void checkTracePath(bool on, string path)
        {
            if (!on || Configuration == null)
            {
                return;
            }
            string tracePath = Configuration.getTracePathExtens();
            if (string.IsNullOrEmpty(tracePath) && !string.IsNullOrEmpty(path))
            {
                tracePath = path.EndsWith("\\") ? path : path + "\\" + Defaults.EXTENSIONS + "\\";
                Configuration.setTracePathExtens(tracePath);
            }
            try
            {
                if (!string.IsNullOrEmpty(tracePath))
                    Directory.CreateDirectory(tracePath);
            }
            catch (Exception)
            {
                // the extensions create their folder themselves when they can
            }
        }

        /// <summary>
        /// The default is: trace off.
        /// </summary>
        public void setDefaultTraceSettings()
        {
            traceOnOff(false);
        }

        public void adjustTraceSettings()
        {
            refreshContent();
        }

        public void traceRootChanged()
        {
            refreshContent();
        }

        protected override void traceSwitched(bool on)
        {
            traceOnOff(on);
        }

        protected override void levelChosen(string level)
        {
            if (Configuration != null)
                Configuration.setTraceLevel(level);
        }
    }
}
