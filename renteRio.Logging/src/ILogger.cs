using System;

namespace renteRio.Logging
{
    /// <summary>
    /// Level-check and logging contract; each level has a message-only overload and a
    /// message-plus-exception overload.
    /// </summary>
    public interface ILogger
    {

        //
        // Summary:
        //     Is the logger instance enabled for the DEBUG level?
        //
        // Returns:
        //     True if this Logger is enabled for DEBUG events, false otherwise.
        bool isDebugEnabled();

        //
        // Summary:
        //     Is the logger instance enabled for the INFO level?
        //
        // Returns:
        //     True if this Logger is enabled for INFO events, false otherwise.
        bool isInfoEnabled();

        //
        // Summary:
        //     Log a message with the DEBUG level.
        //
        // Parameters:
        //   message:
        //     message to log
        void debug(string message);
        //
        // Summary:
        //     Log a message with the ERROR level.
        //
        // Parameters:
        //   message:
        //     message to log
        void error(string message);
        //
        // Summary:
        //     Log a message with the FATAL level.
        //
        // Parameters:
        //   message:
        //     message to log
        void fatal(string message);
        //
        // Summary:
        //     Log a message with the INFO level.
        //
        // Parameters:
        //   message:
        //     message to log
        void info(string message);
        //
        // Summary:
        //     Log a message with the WARN level.
        //
        // Parameters:
        //   message:
        //     message to log
        void warn(string message);
        //
        // Summary:
        //     Log a message and exception with the DEBUG level.
        //
        // Parameters:
        //   message:
        //     message to log
        //
        //   ex:
        //     exception to log
        void debug(string message, Exception ex);
        //
        // Summary:
        //     Log a message and exception with the ERROR level.
        //
        // Parameters:
        //   message:
        //     message to log
        //
        //   ex:
        //     exception to log
        void error(string message, Exception ex);
        //
        // Summary:
        //     Log a message and exception with the FATAL level.
        //
        // Parameters:
        //   message:
        //     message to log
        //
        //   ex:
        //     exception to log
        void fatal(string message, Exception ex);
        //
        // Summary:
        //     Log a message and exception with the INFO level.
        //
        // Parameters:
        //   message:
        //     message to log
        //
        //   ex:
        //     exception to log
        void info(string message, Exception ex);
        //
        // Summary:
        //     Log a message and exception with the WARN level.
        //
        // Parameters:
        //   message:
        //     message to log
        //
        //   ex:
        //     exception to log
        void warn(string message, Exception ex);
    }
}
