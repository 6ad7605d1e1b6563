/*
 * Starts an external executable as a scheduled task and reports the result or the failure to the
 * base task. The executable path is either given by the caller or, in the first constructor, built
 * from the add-in installation directory with FUSION_EXECUTER appended. If a window title is
 * configured, execute first looks for a running process whose main window has that title, and
 * reports that process as success instead of starting a new one. Every outcome goes through
 * handleResult or handleFailure, which log it and then call the base success or failure hook.
 */
using System;
using System.IO;
using System.Diagnostics;

using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ExecuterTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
    {
		private static LogDispatcher log = LogDispatcher.Instance;
		public const string EXECUTERTASK = "EXECUTER";

		/// <summary>
		/// File name joined onto the installation path that getAddInInstallationPath has given a
		/// trailing backslash.
		/// </summary>
		private const string FUSION_EXECUTER = "FusionExecutor";

		private Process process;
        private string executer;
		private string arguments;
		private string addinPath;
		/// <summary>
		/// An empty value turns the running-window check off, so execute scans processes only when
		/// this is set.
		/// </summary>
		private string onlyOnceWindowName = "";

		/// <summary>
		/// addinPath has to be assigned before setFusionExecuterPath runs, because that method
		/// reads it to build executer.
		/// </summary>
		public ExecuterTask(string arguments, int attempts, string addinInstallationPath, TaskExecutionListener listener) : base(60, attempts, listener)
		{
			this.arguments = arguments;
			this.addinPath = addinInstallationPath;
			setFusionExecuterPath();
		}

		public ExecuterTask(string executer, string arguments, int attempts, string addinInstallationPath, TaskExecutionListener listener) : base(60, attempts, listener)
        {
            this.executer = executer;
            this.arguments = arguments;
			this.addinPath = addinInstallationPath;
        }

		/// <summary>
		/// Takes the same arguments as the previous constructor plus a main window title, which
		/// turns on the running-window check in execute.
		/// </summary>
		public ExecuterTask(string executer, string arguments, string onlyOnceWindowName, int attempts, string addinInstallationPath, TaskExecutionListener listener) : base(60, attempts, listener)
		{
			this.executer = executer;
			this.arguments = arguments;
			this.onlyOnceWindowName = onlyOnceWindowName;
			this.addinPath = addinInstallationPath;
		}

		protected override void execute()
        {
            try
            {
                // This is reset on every run, so the check below sees only a process found during
                // this run.
                process = null;
                if (!onlyOnceWindowName.Equals(""))
				{
					process = getWindowsProcess(onlyOnceWindowName);
                }
                if (process != null)
				{
					handleResult(true);
                }
                else if (File.Exists(executer + ".exe"))
                {
					log.debug("Executer " + executer + " will be started with arguments: " + arguments);
					process = new Process();
                    process.StartInfo.FileName = executer; 
                    process.StartInfo.Arguments = arguments;
                    // The process starts directly, without the shell, and gets no console window.
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
					// Process.Start returns false when it did not start a new process, and
					// handleResult reports that as a failure.
					handleResult(process.Start());
                }
                else
                {
                    // A missing executable goes through the normal failure path as a
                    // FileNotFoundException instead of being thrown.
                    Exception ex = new FileNotFoundException("Executer to be started as process does not exist (please contact the system administrator to correct the installation).");
					log.debug("Executer to be started does not exist: " + executer);
					handleFailure(ex);
                }
            }
            catch (Exception e)
            {
				handleFailure(e);
            }
        }

		private void handleFailure(Exception e)
		{
			log.debug("Executor start has failed with exception: " + e);
			base.onExecutionFailed(e);
		}

		/// <summary>
		/// On true, the base receives the Process in the field, whether it was found by window
		/// title or just started. On false, a generic exception naming the executer is created.
		/// </summary>
		private void handleResult(bool result)
		{
			log.debug("" + executer + " start was: " + result);
			if (result)
			{
				base.onExecutionSucceeded(process);
				return;
			}
			Exception ex = new Exception("" + executer + " could not be started.");
			base.onExecutionFailed(ex);
		}

        /// <summary>
        /// If no installation path is known, executer stays unset and only a log line records it.
        /// </summary>
        private void setFusionExecuterPath()
        {
            string installationPath = getAddInInstallationPath();
            if (!string.IsNullOrEmpty(installationPath))
            {
                executer = installationPath + FUSION_EXECUTER;
				log.debug("The path of the selected Fusion Executer is: " + executer);
				return;
            }
			log.debug("Fusion Executer could not be located.");
		}

        /// <summary>
        /// Adds a trailing backslash when one is missing, so "Tools" becomes "Tools\" and
        /// FUSION_EXECUTER lands inside that directory. Null or empty input is returned unchanged.
        /// </summary>
        private string getAddInInstallationPath()
        {
            string result = addinPath;
            if (!string.IsNullOrEmpty(result) && !result.EndsWith("\\"))
            {
                result += "\\";
            }

            return result;
        }

        /// <summary>
        /// Returns the first process whose main window title matches exactly, using case-sensitive
        /// Equals. A process without a main window has an empty title, so it cannot match a
        /// non-empty title.
        /// </summary>
        private Process getWindowsProcess(string mainWindowTitle)
        {
            foreach (var p in Process.GetProcesses())
            {
                if (p.MainWindowTitle.Equals(mainWindowTitle))
                {
                    return p;
                }
            }

            return null;
        }
    }
}
