/*
 * Exposes the executing assembly's file version as a static string, read once on first use; the
 * private constructor blocks instantiation.
 */
using System.Diagnostics;
using System.Reflection;
namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    public class VersionInfo
    {
        static VersionInfo()
        {
            Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }
        private VersionInfo()
        {
        }
        public static string Version { get; private set; }
    }
}
