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
  /// process after the program. There a program's processes are told by the program file in their
  /// command line.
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

      HashSet<int> found = new HashSet<int>();
      foreach (Process process in processes)
        found.Add(process.Id);
      foreach (Process process in Process.GetProcesses())
      {
        if (!found.Contains(process.Id) && string.Equals(GetProgramName(process.Id), sProcessName, StringComparison.OrdinalIgnoreCase))
        {
          found.Add(process.Id);
          processes.Add(process);
        }
      }
      return processes.ToArray();
    }

    /// <summary>
    /// The name of the first ".exe" in the process's command line, without extension; null when it
    /// has none or has ended.
    /// </summary>
    private static string GetProgramName(int processId)
    {
      try
      {
        string commandLine = File.ReadAllText("/proc/" + processId.ToString() + "/cmdline", Encoding.UTF8);
        foreach (string arg in commandLine.Split('\0'))
        {
          if (arg.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            return Path.GetFileNameWithoutExtension(arg.Replace('\\', '/'));
        }
      }
      catch (Exception)
      {
        // the process has ended or is not ours to read
      }
      return null;
    }
  }
}
