namespace Siemens.Diagnostics
{
  using System;

  /// <summary>
  /// Facts about the running process for the trace.
  /// </summary>
  public static class SystemInfo3
  {
    /// <summary>
    /// Traces the memory the process uses now, after the step named.
    /// </summary>
    public static void LogMemoryUsage(string sStep)
    {
      if (Trace.Active)
        Trace.WriteLine(sStep + " - managed memory " + (GC.GetTotalMemory(false) / 1024).ToString() + " KB, working set " + (Environment.WorkingSet / 1024).ToString() + " KB", "MEMORY");
    }
  }
}
