/*
 * Holds trace logging options: retention days, file count and size limits, level, output path and
 * three output switches. Values are set once through the full constructor and read back through
 * getters; there are no setters, and the private parameterless constructor exists for
 * serialization. ToString renders all eight values as one XML-like element.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class TraceSettings
    {
        /// <summary>
        /// Ordered from most to least severe, with UNKNOWN last; as enum values they run from 0 for
        /// FATAL to 5 for UNKNOWN.
        /// </summary>
        public enum LEVEL
        {
            FATAL,
            ERROR,
            WARN,
            INFO,
            DEBUG,
            UNKNOWN
        }

        private int deleteTraceFilesAfterDays;
        private int maxFileNumber;
        private LEVEL level;
        private long maxFileSize;
        private String path;
        private bool showThreadInfo;
        private bool useContext;
        private bool writeToFile;

        /// <summary>
        /// Leaves every field at its default: zero, null, false, and FATAL for the level.
        /// </summary>
        private TraceSettings()
        {
            // empty for serialization
        }

        public TraceSettings(int deleteTraceFilesAfterDays, int maxFileNumber, LEVEL level, long maxFileSize, String path, bool showThreadInfo, bool useContext,
                    bool writeToFile)
        {
            this.deleteTraceFilesAfterDays = deleteTraceFilesAfterDays;
            this.maxFileNumber = maxFileNumber;
            this.level = level;
            this.maxFileSize = maxFileSize;
            this.path = path;
            this.showThreadInfo = showThreadInfo;
            this.useContext = useContext;
            this.writeToFile = writeToFile;
        }

        public int getDeleteTraceFilesAfterDays()
        {
            return deleteTraceFilesAfterDays;
        }

        public int getMaxFileNumber()
        {
            return maxFileNumber;
        }

        /// <summary>
        /// Returns the stored level; despite the name it can be any LEVEL value, not only DEBUG.
        /// </summary>
        public LEVEL getDebugLevel()
        {
            return level;
        }

        public long getMaxFileSize()
        {
            return maxFileSize;
        }

        public String getPath()
        {
            return path;
        }

        public bool isThreadInfoEnabled()
        {
            return showThreadInfo;
        }

        public bool isContextEnabled()
        {
            return useContext;
        }

        public bool isWriteToFileEnabled()
        {
            return writeToFile;
        }

        /// <summary>
        /// The level is printed by its name and the flags as True or False, for example
        /// Level="INFO" ShowThreadInfo="False"; the text ends with a newline.
        /// </summary>
        public override String ToString()
        {
            return "<TraceSettings DeleteTraceFilesAfterDays=\"" + deleteTraceFilesAfterDays + "\" MaxFileNumber=\"" + maxFileNumber +
                "\" Level=\"" + level + "\" MaxFileSize=\"" + maxFileSize +
                "\" Path=\"" + path + "\" ShowThreadInfo=\"" + showThreadInfo +
                "\" UseContext=\"" + useContext + "\" WriteToFile=\"" + writeToFile +
                "\" /TraceSettings>\n";
        }
    }
}
