/*
 * Prints dispatched log messages to standard output: the constructor subscribes one write handler
 * to the dispatcher events its verbosity allows, and Stop detaches it from all eight events.
 */
using System;

namespace PridaLor.Logger
{
    public class ConsoleLogSink
    {
        /// <summary>
        /// Used when no settings are passed; WriteLog is not consulted by this sink.
        /// </summary>
        private Level verbosity = Level.V;

        public ConsoleLogSink(BaseLogSettings settings = null)
        {
            if (settings != null)
            {
                verbosity = settings.Verbosity;
            }

            // Each event is subscribed only if the verbosity compares greater than the Level named
            // in its check, using the enum's numeric order; a verbosity not above Level.N
            // subscribes nothing.
            if (verbosity > Level.N)
            {
                if (verbosity > Level.N)
                {
                    LogDispatcher.Instance.LogFatal += write;
                }

                if (verbosity > Level.F)
                {
                    LogDispatcher.Instance.LogError += write;
                }

                if (verbosity > Level.E)
                {
                    LogDispatcher.Instance.LogWarning += write;
                }

                if (verbosity > Level.W)
                {
                    LogDispatcher.Instance.LogInfo += write;
                }

                if (verbosity > Level.I)
                {
                    LogDispatcher.Instance.LogDebug += write;
                }

                if (verbosity > Level.D)
                {
                    LogDispatcher.Instance.LogVerbose += write;
                }

                if (verbosity > Level.V)
                {
                    LogDispatcher.Instance.LogProlix += write;
                }

                if (verbosity > Level.P)
                {
                    LogDispatcher.Instance.LogHeroic += write;
                }
            }
        }

        /// <summary>
        /// Removing a handler that was never added does nothing, so detaching from all eight events
        /// works whatever subset was subscribed.
        /// </summary>
        public void Stop()
        {
            LogDispatcher.Instance.LogFatal -= write;
            LogDispatcher.Instance.LogError -= write;
            LogDispatcher.Instance.LogWarning -= write;
            LogDispatcher.Instance.LogInfo -= write;
            LogDispatcher.Instance.LogDebug -= write;
            LogDispatcher.Instance.LogVerbose -= write;
            LogDispatcher.Instance.LogProlix -= write;
            LogDispatcher.Instance.LogHeroic -= write;
        }

        private void write(string prefix, string msg, object[] va)
        {
            // Formats only when arguments are given, so text with braces and no arguments prints
            // unchanged; a format mismatch is swallowed and the raw message printed.
            if (va != null && va.Length > 0)
            {
                try
                {
                    msg = string.Format(msg, va);
                }
                catch { }
            }

            Console.WriteLine(string.Format("{0} {1}", prefix, msg));
        }
    }
}
