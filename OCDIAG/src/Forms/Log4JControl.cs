/*
 * Adapts the shared trace settings panel to an application whose log4j settings are reached
 * through an ILog4JConfiguration, which is null until setConfiguration supplies one. Trace
 * switching and level choices all end in setLevel, which writes only when checkConfigurationPath
 * passes and then redraws the panel from the stored values. The constructor registers the control
 * with TraceConfigurationInformer, so that shared instance can reach it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OCDIAG.Data;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Trace settings of an application that logs through log4j (MOC, Lync, Sametime,
    /// Teamcenter): the level and log path of its log4j.xml, edited through its
    /// ILog4JConfiguration. The trace is on at level DEBUG; off and the default are level ERROR.
    /// </summary>
    public class Log4JControl : TraceSettingsPanel, ITraceConfigUI
    {
        private ILog4JConfiguration configuration = null;
        private Label loggingFileLabel;
        private TextBox loggingFileTextBox;

        public Log4JControl()
        {
            levelComboBox.setLevels("ERROR", "WARN", "INFO", "DEBUG", "FATAL");
            pathLabel.Text = "Log path:";

            // The extra row sits at y 114, one 30-pixel step below the panel's path row at 84,
            // inside the same group box.
            loggingFileLabel = new Label();
            loggingFileLabel.Location = new Point(12, 114);
            loggingFileLabel.Size = new Size(80, 20);
            loggingFileLabel.Text = "Logging file:";
            loggingFileTextBox = new TextBox();
            loggingFileTextBox.Location = new Point(100, 111);
            loggingFileTextBox.Size = new Size(440, 20);
            loggingFileTextBox.ReadOnly = true;
            groupBox.Controls.Add(loggingFileLabel);
            groupBox.Controls.Add(loggingFileTextBox);

            TraceConfigurationInformer.getInstance().add(this);
        }

        public void setConfiguration(ILog4JConfiguration configuration)
        {
            this.configuration = configuration;
            refreshContent();
        }

        /// <summary>
        /// Shows the file the application writes its log to.
        /// </summary>
        public void setTextLoogingFile(string file)
        {
            loggingFileTextBox.Text = file ?? "";
        }

        public bool isTraceOn()
        {
            // Only the exact string DEBUG counts as on, so a stored "debug" reads as off even
            // though showLevel, which ignores case, would still select DEBUG in the combo box.
            return configuration != null && configuration.getLoggingLevel() == "DEBUG";
        }

        /// <summary>
        /// Writes the new log path into log4j.xml.
        /// </summary>
        public void traceRootChanged(string path)
        {
            if (configuration != null && configuration.checkConfigurationPath())
            {
                configuration.setLoggingPath(path);
            }
            refreshContent();
        }

        public void refreshContent()
        {
            if (configuration == null)
            {
                return;
            }
            Title = "Trace settings: " + configuration.getConfigurationPath();
            showValues(isTraceOn(), configuration.getLoggingLevel(), configuration.getLoggingPath());
        }

        public void traceOnOff(bool on)
        {
            // Switching off writes ERROR rather than restoring an earlier level, so a level picked
            // before switching on is lost.
            setLevel(on ? "DEBUG" : "ERROR");
        }

        public void setDefaultTraceSettings()
        {
            setLevel("ERROR");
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
            setLevel(level);
        }

        private void setLevel(string level)
        {
            // refreshContent runs only after a write, so when the path check fails the controls
            // keep showing the user's choice instead of the stored level.
            if (configuration != null && configuration.checkConfigurationPath())
            {
                configuration.setLoggingLevel(level);
                refreshContent();
            }
        }
    }
}
