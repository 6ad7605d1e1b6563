/*
 * Constant file name, path templates with unexpanded %INSTALLDIR% and %APPDATA% tokens, and a
 * version string for the logger configuration.
 */
namespace Siemens.PridaLorFusion.Lync.Exe {
    #region --- class LoggerConfig ---
    internal class LoggerConfig {
        internal const string LOG_FILE  = "log4net_lync.xml";
        internal const string TEMPLATE  = @"%INSTALLDIR%\templates\log4net_lync.xml";
        internal const string WORKING_COPY = @"%APPDATA%\Siemens\Fusion\Lync\log4net_lync.xml";
        internal const string VERSION   = "0.0.1";
    }
	#endregion
}
