/*
 * Turns calls such as info or error into events that carry a prefix, the message format string and
 * its arguments. Sinks subscribe handlers per level. Each public method builds a prefix with
 * timestamp, level, process id, thread id and calling method, then passes it to that event's
 * handlers. The prefix is built only when the event has a subscriber, because the null-conditional
 * invoke skips argument evaluation.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Runtime.CompilerServices;

namespace PridaLor.Logger
{
    // thread safe log singleton
    public class LogDispatcher
    {
        #region Singleton
        public static LogDispatcher Instance { get; private set; } = new LogDispatcher();
        private LogDispatcher() { }
        #endregion

        #region Public Methods
        /// <summary>
        /// NoInlining keeps this frame on the stack, since getLogPrefix reads two frames up;
        /// inlining any level method would name the wrong caller in the prefix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void heroic(string msg, params object[] va)
        {
            LogHeroic?.Invoke(getLogPrefix(Level.H), msg, va);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void prolix(string msg, params object[] va)
        {
            LogProlix?.Invoke(getLogPrefix(Level.P), msg, va);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void verbose(string msg, params object[] va)
        {
            LogVerbose?.Invoke(getLogPrefix(Level.V), msg, va);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void debug(string msg, params object[] va)
        {
            LogDebug?.Invoke(getLogPrefix(Level.D), msg, va);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void info(string msg, params object[] va)
        {
            LogInfo?.Invoke(getLogPrefix(Level.I), msg, va);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void warning(string msg, params object[] va)
        {
            LogWarning?.Invoke(getLogPrefix(Level.W), msg, va);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void error(string msg, params object[] va)
        {
            LogError?.Invoke(getLogPrefix(Level.E), msg, va);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void fatal(string msg, params object[] va)
        {
            LogFatal?.Invoke(getLogPrefix(Level.F), msg, va);
        }


        #endregion

        #region Events
        /// <summary>
        /// Handlers receive the same argument array the level method got, and each sink formats msg
        /// with it itself.
        /// </summary>
        public delegate void LogDelegate(string prefix, string msg, params object[] va);
        public event LogDelegate LogHeroic;
        public event LogDelegate LogProlix;
        public event LogDelegate LogVerbose;
        public event LogDelegate LogDebug;
        public event LogDelegate LogInfo;
        public event LogDelegate LogWarning;
        public event LogDelegate LogError;
        public event LogDelegate LogFatal;
        #endregion

        #region Other Methods
        /// <summary>
        /// Frame 0 is this method, frame 1 the public level method, frame 2 the code that logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getLogPrefix(Level level)
        {
            string function;
            int pid = 0;
            int thread = 0;

            try
            {
                pid = System.Diagnostics.Process.GetCurrentProcess().Id;
                thread = Thread.CurrentThread.ManagedThreadId;

                StackFrame sf = new StackFrame(2, false);
                function = sf.GetMethod().DeclaringType.FullName + "." + sf.GetMethod().Name;
            }
            catch
            {
                // A failure here, such as a frame without a declaring type, keeps whatever pid and
                // thread were already read and marks the function as untraceable.
                function = "untraceable stack";
            }
            try
            {
                // D4 pads ids to four digits, so pid 42 and thread 7 give "P0042 T0007"; the
                // alignment of 0 adds no padding, and level.ToString gives the enum member name.
                return string.Format("{0} {1} P{2,0:D4} T{3,0:D4} [{4}] - ",
                  DateTime.Now.ToString("yyyyMMdd-HH:mm:ss.ffff"),
                  level.ToString(),
                  pid, thread,
                  function);
            }
            catch
            {
                return "log exception... ";
            }
        }
        #endregion
    }
}
