using System;
using OCDIAG.Data;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Trace settings of the Lotus Notes plugin: level and log path of its log4j.xml, edited
    /// through LotusNotesLog4j. The trace is on at level DEBUG; off and the default are level
    /// INFO.
    /// </summary>
    public class LotusNotesLoggingControl : TraceSettingsPanel, ITraceConfigUI
    {
        private LotusNotesLog4j log4j = null;

        public LotusNotesLoggingControl()
        {
            levelComboBox.setLevels(LotusNotesLog4j.INFO, LotusNotesLog4j.DEBUG);
            pathLabel.Text = "Log path:";
            Title = "Lotus Notes";
            TraceConfigurationInformer.getInstance().add(this);
        }

        /// <summary>
        /// Shows the plugin's settings; with Notes not installed the panel is disabled.
        /// </summary>
        public void refreshLotusNotesLoggingControl(LotusNotesLog4j log4j, bool installed)
        {
            this.log4j = installed ? log4j : null;
            Enabled = installed;
            refreshContent();
        }

        /// <summary>
        /// The folder the plugin writes its log to.
        /// </summary>
        public string getLogFilePath()
        {
            return log4j != null ? log4j.getLoggingPath() : "";
        }

        public bool isTraceOn()
        {
            return log4j != null && log4j.getLoggingLevel() == LotusNotesLog4j.DEBUG;
        }

        /// <summary>
        /// Writes the new log path into log4j.xml.
        /// </summary>
        public void traceRootChanged(string path)
        {
            if (log4j != null)
            {
                log4j.setLoggingPath(path);
            }
            refreshContent();
        }

        public void refreshContent()
        {
            if (log4j == null)
            {
                return;
            }
            showValues(isTraceOn(), log4j.getLoggingLevel(), log4j.getLoggingPath());
        }

        public void traceOnOff(bool on)
        {
            setLevel(on ? LotusNotesLog4j.DEBUG : LotusNotesLog4j.INFO);
        }

        public void setDefaultTraceSettings()
        {
            setLevel(LotusNotesLog4j.INFO);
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
            if (log4j != null)
            {
                log4j.setLoggingLevel(level);
                refreshContent();
            }
        }
    }
}
