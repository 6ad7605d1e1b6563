/*
 * Finds an already running process by its main window title and, if none is found, starts a Java
 * jar as a new process, then hands that Process object to the task listener as the success value.
 * execute drives the flow: getWindowsProcess scans all processes,
 * getWorkingDirectorySoftphoneToolbar builds the jar directory from the executing assembly's
 * location plus jarRelPath, and getFileName picks a java executable from the registry or falls
 * back to the bare name. A newly started process gets raised priority, with statistics logged
 * before and after. A missing jar file, or any exception thrown along the way, is reported through
 * onExecutionFailed instead.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    /// <summary>
    /// Task that either attaches to a running windowed process or launches the configured jar. It
    /// is constructed with a 60 passed to the base and a caller-chosen attempt count.
    /// </summary>
    public class StartProcessTask : Task
    {
        // default number of attempts
        private const int MAX_ATTEMPTS = 1;

        // logger
        static LogDispatcher log = LogDispatcher.Instance;

        private string mainWindowName;
        private string javaExecutable;
        private string javaArguments;
        /// <summary>
        /// Relative directory that is combined with the directory of the executing assembly to form
        /// both the jar location and the process working directory.
        /// </summary>
        private string jarRelPath;
        private string jarFile;
        /// <summary>
        /// Stays null when the first constructor is used, and execute then appends nothing to the
        /// arguments.
        /// </summary>
        private string javaExtraArguments;

        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="mainWindowName">name of the applications opened window to be linked to the stub app</param>
        /// <param name="javaExecutable">name of the java executable</param> 
        /// <param name="javaArguments">arguments given for the java program</param> 
        /// <param name="jarRelPath">path to jar, case if the jar is not at the default path (e.g. app/bin)</param> 
        /// <param name="jarFile">the jar to be started</param> 
        /// <param name="attempts"> number of attempts to start / approach the target process of interest</param> 
        /// <param name="listener">to react on execution results</param>
        public StartProcessTask(string mainWindowName,
                                string javaExecutable,
                                string javaArguments,
                                string jarRelPath,
                                string jarFile,
                                int attempts,
                                TaskExecutionListener listener
            )
            : base(60, attempts, listener)
        {
            this.mainWindowName = mainWindowName;
            this.javaExecutable = javaExecutable;
            this.javaArguments = javaArguments;
            this.jarRelPath = jarRelPath;
            this.jarFile = jarFile;
        }


        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="mainWindowName">name of the applications opened window to be linked to the stub app</param>
        /// <param name="javaExecutable">name of the java executable</param> 
        /// <param name="javaArguments">arguments given for the java program</param> 
        /// <param name="jarRelPath">path to jar, case if the jar is not at the default path (e.g. app/bin)</param> 
        /// <param name="jarFile">the jar to be started</param> 
        /// <param name="attempts"> number of attempts to start / approach the target process of interest</param> 
        /// <param name="listener">to react on execution results</param>
        /// <param name="javaExtraArgs">optional extra java argument</param>
        public StartProcessTask(string mainWindowName,
                                string javaExecutable,
                                string javaArguments,
                                string jarRelPath,
                                string jarFile,
                                int attempts,
                                TaskExecutionListener listener,
                                string javaExtraArgs
            )
            : base(60, attempts, listener)
        {
            this.mainWindowName = mainWindowName;
            this.javaExecutable = javaExecutable;
            this.javaArguments = javaArguments;
            this.jarRelPath = jarRelPath;
            this.jarFile = jarFile;
            this.javaExtraArguments = javaExtraArgs;
        }

        // report failure to listener
        private void handleFailure(Exception e)
        {
            base.onExecutionFailed(e);
        }

        // report success to listener
        private void handleResult(Process process)
        {
            // The listener receives either the process found by title or the one just started, so
            // callers cannot tell from the value which case happened.
            log.info("Process successfully started: FileName = " + process.StartInfo.FileName + " Arguments = " + process.StartInfo.Arguments);
            base.onExecutionSucceeded(process);
        }


        /// <summary>
        /// Raises a freshly started process to RealTime priority and turns on priority boost. Any
        /// exception here is only logged at info level, so the task still succeeds with the process
        /// as it is.
        /// </summary>
        private void changeProcessSettings(Process process)
        {
            try
            {
                process.PriorityClass = ProcessPriorityClass.RealTime;
                process.PriorityBoostEnabled = true;   // after PriorityClass was set to HighPriority (only High or RealTime)
            }
            catch (Exception e)
            {
                log.info(process.MainWindowTitle + " process settings could not be updated (1st time). " + e);
            }
        }

        /// <summary>
        /// Logs a snapshot of memory, CPU time and priority figures, and is used around
        /// changeProcessSettings to show its effect. Errors only produce a log line.
        /// </summary>
        private void logProcessStatistics(Process process)
        {
            try
            {
                // Skipped once the process has exited, since most of these properties throw for an
                // exited process. Refresh discards cached values so the figures are current.
                if (!process.HasExited)
                {
                    process.Refresh();
                    log.info("----------Start Process statistics of " + process + " ------------------");
                    log.info("physical memory usage: " + process.WorkingSet64);
                    log.info("base priority: " + process.BasePriority);
                    log.info("priority class: " + process.PriorityClass);
                    log.info("user processor time: " + process.UserProcessorTime);
                    log.info("privileged processor time: " + process.PrivilegedProcessorTime);
                    log.info("total processor time: " + process.TotalProcessorTime);
                    log.info("PagedSystemMemorySize64: " + process.PagedSystemMemorySize64.ToString());
                    log.info("PagedMemorySize64: " + process.PagedMemorySize64.ToString());
                    log.info("MinWorkingSet: " + process.MinWorkingSet.ToString());
                    log.info("MaxWorkingSet: " + process.MaxWorkingSet.ToString());
                    log.info("Peak physical memory usage of the process: " + process.PeakPagedMemorySize64.ToString());
                    log.info("Peak paged memory usage of the process: " + process.PeakVirtualMemorySize64.ToString());
                    log.info("Peak virtual memory usage of the process: " + process.PeakWorkingSet64.ToString());
                    if (process.Responding)
                    {
                        log.info("Status = Running");
                    }
                    else
                    {
                        log.info("Status = Not Responding");
                    }
                    log.info("----------End Process statistics of " + process + " ------------------");
                }
            }
            catch (Exception e)
            {
                log.info("Exception during statistic values: " + e);
            }
        }

        /// <summary>
        /// Returns the directory that holds the jar. The mainWindowName parameter is not read.
        /// </summary>
        private string getWorkingDirectorySoftphoneToolbar(string mainWindowName)
        {
            string basePath = "";
            try
            {
                // CodeBase is a file URI, so it is converted through Uri.LocalPath before the
                // directory is taken. For example, an assembly at C:\App\bin\X.dll with jarRelPath
                // "tools" gives C:\App\bin\tools. On any exception the result is "", and the jar
                // is then looked up relative to the current directory.
                Uri uri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
                basePath = Path.Combine(Path.GetDirectoryName(uri.LocalPath), jarRelPath);
            }
            catch (Exception e)
            {
                log.debug("WorkingDirectory of Static Softphone Toolbar does not exist, (please contact the system administrator to correct installation): " + e);
            }
            return basePath;
        }

        /// <summary>
        /// Resolves the java executable path. It reads the JavaHome value of the last subkey, after
        /// sorting, under the HKLM Java Runtime Environment key, and returns
        /// JavaHome\bin\javaExecutable without ".exe" if that file plus ".exe" exists. In every
        /// other case it returns javaExecutable unchanged, leaving the lookup to the system search
        /// path.
        /// </summary>
        private string getFileName(string mainWindowName)
        {
            try
            {
                // OpenSubKey returns null when the key is absent. The following call then throws,
                // and the catch below turns that into the fallback.
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\JavaSoft\\Java Runtime Environment");
                if (regKey.GetSubKeyNames().Length != 0)
                {
                    string[] subKeyNames = new string[regKey.GetSubKeyNames().Length];
                    regKey.GetSubKeyNames().CopyTo(subKeyNames, 0);
                    Array.Sort(subKeyNames); // does only work for same count of digits (e.g. 1.1 .. 1.9)
                    // With subkeys "1.6" and "1.8" this picks "1.8". A JavaHome that is missing or
                    // not a string ends in the fallback.
                    string javaInstallDir = (string)regKey.OpenSubKey(subKeyNames[regKey.GetSubKeyNames().Length - 1]).GetValue("JavaHome");
                    if (null != javaInstallDir)
                    {
                        javaInstallDir = javaInstallDir + "\\bin\\" + javaExecutable;
                        if (File.Exists(javaInstallDir + ".exe"))
                        {
                            log.info("Java jre found in registry: " + subKeyNames[regKey.GetSubKeyNames().Length - 1] + " " + javaInstallDir);
                            return javaInstallDir;
                        }
                    }
                    log.info("No java jre found in registry: used SubKeyName = " + subKeyNames[regKey.GetSubKeyNames().Length - 1] + " javaInstallDir = " + javaInstallDir);
                }
                else
                {
                    log.info("No subKeys found in Java Runtime Environment registry entry.");
                }
            }
            catch (Exception e)
            {
                log.info("Exception, when searching for java jre in registry: " + e);
            }
            return javaExecutable;
        }

        /// <summary>
        /// Returns the first process whose window title equals mainWindowTitle, either exactly or
        /// after trimming the process title (the argument itself is not trimmed), or null if none
        /// matches. Processes without a window have an empty title, so an empty argument matches
        /// the first of those.
        /// </summary>
        public static Process getWindowsProcess(string mainWindowTitle)
        {
            Process foundProcess = null;
            Process[] processes = Process.GetProcesses();
            log.debug(processes.Length + " processes found. Let's compare their main window title with '" + mainWindowTitle + "'");
            for (int i = 0; i < processes.Length; i++)
            {
                Process process = processes[i];
                log.debug("Comparing [" + i + "] <" + process.ProcessName + "> '" + process.MainWindowTitle + "'");
                if (process.MainWindowTitle.Equals(mainWindowTitle) || process.MainWindowTitle.Trim().Equals(mainWindowTitle))
                {
                    log.info("Process found, External Softphone Toolbar is already running.");
                    return process;
                }
            }
            log.info("Process NOT found, External Softphone Toolbar is NOT running yet.");
            return foundProcess;
        }

        protected override void execute()
        {
            try
            {
                // A process found by title is reported as success without checking the jar or
                // starting anything.
                Process process = getWindowsProcess(mainWindowName);
                if (process == null)
                {
                    // not running yet, start it
                    string basePath = getWorkingDirectorySoftphoneToolbar(mainWindowName);
                    // The jar must exist under the computed directory before any process is
                    // created. Otherwise the task fails without trying to launch.
                    if (File.Exists(Path.Combine(basePath, jarFile)))
                    {
                        process = new Process();

                        process.StartInfo.FileName = getFileName(mainWindowName);
                        // For example, javaArguments "-jar", jarFile "tb.jar" and extra arguments
                        // "-x" give "-jar tb.jar -x". Only the bare jar name is passed, which
                        // works because the working directory is set to the jar's directory.
                        process.StartInfo.Arguments = javaArguments + " " + jarFile;
                        if (!string.IsNullOrEmpty(javaExtraArguments))
                        {
                            process.StartInfo.Arguments += " " + javaExtraArguments;
                        }
                        // Recomputed with the same inputs as basePath, so it names the directory
                        // just checked for the jar.
                        process.StartInfo.WorkingDirectory = getWorkingDirectorySoftphoneToolbar(mainWindowName);
                        // The file is run directly rather than through the shell, and the
                        // WorkingDirectory above becomes the new process's current directory.
                        process.StartInfo.UseShellExecute = false;
                        // If the executable cannot be found, Start throws and the outer catch
                        // reports the failure.
                        process.Start();

                        log.info("Process started: FileName = " + process.StartInfo.FileName + " Arguments = " + process.StartInfo.Arguments);
                        // log additional process priority value to monitoring tool
                        logProcessStatistics(process);

                        // set process priority and boost settings
                        changeProcessSettings(process);

                        // Logged a second time so the priority values can be compared with those
                        // logged before changeProcessSettings.
                        logProcessStatistics(process);
                    }
                    else
                    {
                        // This exception is handed to the listener rather than thrown. The return
                        // skips handleResult, so the listener hears only about the failure.
                        Exception e = new FileNotFoundException("File to be started as process does not exist (please contact the system administrator to correct the installation).");
                        log.debug("File to be started as process does not exist: WorkingDirectory: " + getWorkingDirectorySoftphoneToolbar(mainWindowName) + " Program: " + jarFile);
                        handleFailure(e);
                        return;
                    }
                }

                // Reached both for a process found by title and for one just started.
                handleResult(process);
            }
            catch (Exception e)
            {
                // Covers exceptions from the process scan, from building the path and from
                // starting the process. All of them fail the task through onExecutionFailed.
                handleFailure(e);
            }
        }

    }
}
