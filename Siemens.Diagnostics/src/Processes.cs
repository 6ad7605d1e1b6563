namespace Siemens.Diagnostics
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.IO;
  using System.Text;

  /// <summary>
  /// Finds the processes of a program where Process.GetProcessesByName can't: Mono names another
  /// process after its runtime ("mono-sgen"), not after the program it runs, and only its own
  /// process after the program. There a program's processes are told by their command line: the
  /// runtime this process runs on, then the program file (a wrapper such as timeout or xvfb-run
  /// that names the program further on is not one of them).
  /// </summary>
  public static class Processes
  {
    /// <summary>
    /// The running processes of the program named sProcessName (its file name without extension),
    /// as Process.GetProcessesByName gives them, plus under Mono those that run it on the runtime.
    /// </summary>
    public static Process[] GetProcessesByName(string sProcessName)
    {
      List<Process> processes = new List<Process>(Process.GetProcessesByName(sProcessName));
      if (Type.GetType("Mono.Runtime") == null || !Directory.Exists("/proc"))
        return processes.ToArray();

      string runtime = GetCommandLine("self")[0];
      HashSet<int> found = new HashSet<int>();
      foreach (Process process in processes)
        found.Add(process.Id);
      foreach (Process process in Process.GetProcesses())
      {
        if (!found.Contains(process.Id) && string.Equals(GetProgramName(process.Id, runtime), sProcessName, StringComparison.OrdinalIgnoreCase))
        {
          found.Add(process.Id);
          processes.Add(process);
        }
      }
      return processes.ToArray();
    }

    /// <summary>
    /// The name of the first ".exe" in the process's command line, without extension, when the process
    /// runs on the runtime (its first argument names the runtime's file, mono and mono-sgen alike); null when it does not,
    /// has no ".exe" or has ended.
    /// </summary>
    private static string GetProgramName(int processId, string runtime)
    {
      string[] args = GetCommandLine(processId.ToString());
      if (Path.GetFileName(args[0]).Split('-')[0] != Path.GetFileName(runtime).Split('-')[0])
        return null;
      foreach (string arg in args)
      {
        if (arg.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
          return Path.GetFileNameWithoutExtension(arg.Replace('\\', '/'));
      }
      return null;
    }

    /// <summary>
    /// The arguments of the process's command line ("self" for this process); one empty argument when
    /// the process has ended or is not ours to read.
    /// </summary>
    private static string[] GetCommandLine(string process)
    {
      try
      {
        return File.ReadAllText("/proc/" + process + "/cmdline", Encoding.UTF8).Split('\0');
      }
      catch (Exception)
      {
        return new string[] { "" };
      }
    }
  }
}
