using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Siemens.Diagnostics.Logging
{
    /// <summary>
    /// Hands out loggers named after the class that asks for them.
    /// </summary>
    public static class LoggerFactory
    {
        /// <summary>
        /// Returns a logger named after the calling class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILogger GetCurrentClassLogger()
        {
            return new Logger(CallingClassName(), null);
        }

        /// <summary>
        /// Returns a logger named after the calling class whose lines carry the given category.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILogger GetCurrentClassLogger(string category)
        {
            return new Logger(CallingClassName(), category);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string CallingClassName()
        {
            // frame 0 is this method, 1 the GetCurrentClassLogger overload, 2 its caller
            Type type = new StackFrame(2, false).GetMethod()?.DeclaringType;
            return type != null ? type.FullName : "Unknown";
        }
    }
}
