using System;
using OCDIAG.Data;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Trace settings of an application that logs through log4net: the Threshold level and the
    /// log file of its log4net XML file, edited through Log4Net. The trace is on at level DEBUG;
    /// off and the default are level ERROR.
    /// </summary>
    public class Log4NetControl : TraceSettingsPanel, ITraceConfigUI
    {
        private Log4Net log4Net = null;

        public Log4NetControl()
        {
            levelComboBox.setLevels(Log4Net.ERROR, Log4Net.WARN, Log4Net.INFO, Log4Net.DEBUG, Log4Net.FATAL);
            TraceConfigurationInformer.getInstance().add(this);
        }

        /// <summary>
        /// The log4net XML file this control edits.
        /// </summary>
        public void setConfigPath(string path)
        {
            log4Net = new Log4Net(path);
            refreshContent();
        }

        /// <summary>
        /// The log file line of the XML file, trimmed and upper-cased, e.g.
        /// &lt;FILE VALUE="C:\TEMP\ELMERIO\EXECUTOR\EXECUTOR.LOG" /&gt;; "?" when there is none.
        /// </summary>
        public string getLogFilePath()
        {
            return log4Net != null ? log4Net.getLoggingPath() : "?";
        }

        public bool isTraceOn()
        {
            return isConfigured() && log4Net.getLoggingLevel() == Log4Net.DEBUG;
        }

        /// <summary>
        /// Writes the new log file into the XML file.
        /// </summary>
        public void traceRootChanged(string logFilePath)
        {
            if (isConfigured())
            {
                log4Net.setLogFilePath(logFilePath);
            }
            refreshContent();
        }

        public void refreshContent()
        {
            if (log4Net == null)
            {
                return;
            }
            bool configured = isConfigured();
            Enabled = configured;
            showValues(configured && log4Net.getLoggingLevel() == Log4Net.DEBUG, log4Net.getLoggingLevel(), configured ? log4Net.getLoggingPath() : "");
        }

        public void traceOnOff(bool on)
        {
            setLevel(on ? Log4Net.DEBUG : Log4Net.ERROR);
        }

        public void setDefaultTraceSettings()
        {
            setLevel(Log4Net.ERROR);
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

        private bool isConfigured()
        {
            return log4Net != null && log4Net.checkConfigurationPath();
        }

        private void setLevel(string level)
        {
            if (isConfigured())
            {
                log4Net.setLoggingLevel(level);
                refreshContent();
            }
        }
    }
}
