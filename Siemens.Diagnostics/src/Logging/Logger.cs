/*
 * Every level method funnels into Write, which checks the message level against
 * LoggerConfiguration's shared static level on each call, so changing LoggerConfiguration.Level
 * also affects loggers already handed out. Write puts the optional category before the name and
 * leaves formatting, the console copy and file output to LoggerConfiguration. The enter and leave
 * helpers find their caller by walking a fixed number of stack frames up.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Siemens.Diagnostics.Logging
{
    /// <summary>
    /// The logger LoggerFactory hands out: checks the level and passes the line to
    /// LoggerConfiguration, which writes it.
    /// </summary>
    internal class Logger : ILogger
    {
        private readonly string name;
        private readonly string category;

        internal Logger(string name, string category)
        {
            this.name = name;
            this.category = category;
        }

        public string Name
        {
            get { return name; }
        }

        public bool DebugEnabled
        {
            get { return LoggerConfiguration.IsEnabled(LogLevel.Debug); }
        }

        public void Debug(string message) { Write(LogLevel.Debug, message, null); }
        public void Debug(string message, Exception exception) { Write(LogLevel.Debug, message, exception); }
        public void Info(string message) { Write(LogLevel.Info, message, null); }
        public void Info(string message, Exception exception) { Write(LogLevel.Info, message, exception); }
        public void Warn(string message) { Write(LogLevel.Warn, message, null); }
        public void Warn(string message, Exception exception) { Write(LogLevel.Warn, message, exception); }
        public void Error(string message) { Write(LogLevel.Error, message, null); }
        public void Error(string message, Exception exception) { Write(LogLevel.Error, message, exception); }
        public void Fatal(string message) { Write(LogLevel.Fatal, message, null); }
        public void Fatal(string message, Exception exception) { Write(LogLevel.Fatal, message, exception); }

        /// <summary>
        /// NoInlining keeps this method a frame of its own; if it were inlined, frame 2 in
        /// CallingMethodName would name the wrong method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DebugEnterMethod()
        {
            // Checked first so the stack walk is skipped when debug output is off.
            if (DebugEnabled)
                Write(LogLevel.Debug, "Enter " + CallingMethodName(), null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DebugLeaveMethod()
        {
            if (DebugEnabled)
                Write(LogLevel.Debug, "Leave " + CallingMethodName(), null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string CallingMethodName()
        {
            // frame 0 is this method, 1 DebugEnterMethod/DebugLeaveMethod, 2 their caller
            var method = new StackFrame(2, false).GetMethod();
            // GetMethod yields null when no frame exists at that depth.
            return method != null ? method.Name : "?";
        }

        private void Write(LogLevel level, string message, Exception exception)
        {
            if (!LoggerConfiguration.IsEnabled(level))
                return;
            // Category "UI" and name "App.Shell" give the source "UI App.Shell"; without a
            // category the source is just the name.
            string source = category == null ? name : category + " " + name;
            // The exception's ToString, with its type, message and stack trace, follows the
            // message after one space.
            LoggerConfiguration.Write(level, source, exception == null ? message : message + " " + exception);
        }
    }
}
