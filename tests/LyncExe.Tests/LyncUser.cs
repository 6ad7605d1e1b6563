using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LyncExe.Tests
{
    /// <summary>
    /// A user with Lync and the Lync integration installed, as their installers leave it: the
    /// registry (Mono's machine hive) and %APPDATA% in folders of their own, the install folder
    /// with the tab page, Lync (the stand-in from stubs/Lync/LyncApp) in a folder of its own, the
    /// three custom menu entries with English paths, a start delay, and tracing on, so that the exe
    /// writes its log to its output.
    /// </summary>
    public sealed class LyncUser : IDisposable
    {
        public const string LyncKey = @"SOFTWARE\Siemens\NorsaRio\AppIntegration\Lync";
        public const string MenuKey = @"SOFTWARE\Microsoft\Communicator\SessionManager\Apps\{D5C94946-67D2-45E1-A7F5-34BEA9A144A";
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "LyncExe.Tests." + Process.GetCurrentProcess().Id);
        public static readonly string InstallFolder = Path.Combine(Root, "Install") + "/";
        public static readonly string LyncFolder = Path.Combine(Root, "Lync");
        public static readonly string AppData = Path.Combine(Root, "AppData");

        public LyncUser()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "Registry"));
            Directory.CreateDirectory(LyncFolder);
            Directory.CreateDirectory(InstallFolder);
            Directory.CreateDirectory(Path.Combine(AppData, "Siemens", "Fusion", "Outlook"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "communicator.exe"), Path.Combine(LyncFolder, "communicator.exe"));
            File.WriteAllText(Path.Combine(InstallFolder, "PridaLorFusionForMocEssentialTab.html"), "<html><body>tab</body></html>");
            File.WriteAllText(Path.Combine(AppData, "Siemens", "Fusion", "Outlook", "PridaLor4Outlook.Configuration.xml"),
                "<ConfigurationData xmlns=\"http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration\"><Version>1.4.0.0</Version></ConfigurationData>");
            Set(LyncKey, "ApplicationPath", InstallFolder);
            Set(LyncKey, "LyncStartTime", "3000");
            Set(@"SOFTWARE\Siemens\NorsaRio\AppIntegration", "EnableTraceEx", "True");
            Set(@"SOFTWARE\Microsoft\Communicator", "InstallationDirectory", LyncFolder);
            for (int i = 0; i < 3; i++)
            {
                Set(MenuKey + i + "}", "Path", "\"" + InstallFolder + "FusionExecutor.exe\" lang=en /menu" + i);
            }
        }

        public static void Set(string key, string name, string value)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
            {
                k.SetValue(name, value);
            }
        }

        public static string Get(string key, string name)
        {
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key))
            {
                return k == null ? null : k.GetValue(name) as string;
            }
        }

        /// <summary>
        /// Starts the exe under Mono (on the display the tests run on) with the given arguments and
        /// language, and waits until its log holds the expected text; returns the log so far.
        /// </summary>
        public static string RunUntil(string arguments, string language, string expected, Func<bool> alsoWaitFor = null)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Siemens.PridaLorFusion.Lync.Exe.exe") + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["LANG"] = language;
            StringBuilder output = new StringBuilder();
            using (Process exe = Process.Start(start))
            {
                exe.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                exe.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                exe.BeginOutputReadLine();
                exe.BeginErrorReadLine();
                try
                {
                    for (int i = 0; i < 300; i++)
                    {
                        lock (output)
                        {
                            if (output.ToString().Contains(expected) && (alsoWaitFor == null || alsoWaitFor()))
                            {
                                return output.ToString();
                            }
                        }
                        Thread.Sleep(100);
                    }
                    lock (output)
                    {
                        return output.ToString();
                    }
                }
                finally
                {
                    exe.Kill();
                }
            }
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }

    [CollectionDefinition("LyncUser")]
    public class LyncUserCollection : ICollectionFixture<LyncUser>
    {
    }
}
