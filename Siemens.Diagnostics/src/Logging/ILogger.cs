using System;

namespace Siemens.Diagnostics.Logging
{
    /// <summary>
    /// A named logger. Messages below LoggerConfiguration.Level are dropped; the others are
    /// written to the log file and, when console output is active, to the console.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Name of the logger: the full name of the class that asked for it.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// True when debug messages are written.
        /// </summary>
        bool DebugEnabled { get; }

        void Debug(string message);
        void Debug(string message, Exception exception);
        void Info(string message);
        void Info(string message, Exception exception);
        void Warn(string message);
        void Warn(string message, Exception exception);
        void Error(string message);
        void Error(string message, Exception exception);
        void Fatal(string message);
        void Fatal(string message, Exception exception);

        /// <summary>
        /// Writes a debug line naming the calling method as entered.
        /// </summary>
        void DebugEnterMethod();

        /// <summary>
        /// Writes a debug line naming the calling method as left.
        /// </summary>
        void DebugLeaveMethod();
    }
}
