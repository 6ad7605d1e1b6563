using System;
using System.Diagnostics;
using System.Text;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Utils
{
    /// <summary>
    /// Runs a command line through the command interpreter (cmd.exe /c) and gives back what it
    /// printed.
    /// </summary>
    public class DosCommandUtils
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Runs command and waits for it to end. Returns its standard output followed by its error
        /// output; when the command cannot be started, a line naming the command and the reason.
        /// </summary>
        public string startDosCommand(string command)
        {
            log.Debug("start command: " + command);
            StringBuilder output = new StringBuilder();
            StringBuilder error = new StringBuilder();
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo("cmd.exe", "/c " + command);
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;

                using (Process process = new Process())
                {
                    process.StartInfo = startInfo;
                    // Both streams are read as they come, so a full error pipe cannot block the
                    // command while its output is read.
                    process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
                    process.ErrorDataReceived += (sender, e) => { if (e.Data != null) lock (error) error.AppendLine(e.Data); };
                    process.Start();
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    process.WaitForExit();
                }
            }
            catch (Exception e)
            {
                log.Error("command could not be started: " + command, e);
                return "command \"" + command + "\" could not be run: " + e.Message + "\r\n";
            }
            return output.ToString() + error.ToString();
        }
    }
}
