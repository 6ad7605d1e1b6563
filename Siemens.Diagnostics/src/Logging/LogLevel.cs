namespace Siemens.Diagnostics.Logging
{
    /// <summary>
    /// Severity of a log message, lowest first. Off writes nothing.
    /// </summary>
    public enum LogLevel
    {
        Debug = 0,
        Info = 1,
        Warn = 2,
        Error = 3,
        Fatal = 4,
        Off = 5
    }
}
