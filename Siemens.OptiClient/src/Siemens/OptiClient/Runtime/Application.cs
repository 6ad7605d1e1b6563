namespace Siemens.OptiClient.Runtime
{
  using System;
  using System.Reflection;
  using System.Threading;
  using PridaLor.Logger;

  /// <summary>
  /// What the whole client shares: its registry key, the UI thread's synchronization context and
  /// the log. The log starts with the first use of the runtime, so that the exe's first trace
  /// lines are kept.
  /// </summary>
  public static partial class Application
  {
    static Application()
    {
      StartLog();
    }

    /// <summary>
    /// The client's key under HKCU and HKLM; its subkey "Trace" holds the log settings.
    /// </summary>
    internal static string RegistryKeyPath
    {
      get { return @"SOFTWARE\Elmerio\PridaLor"; }
    }

    /// <summary>
    /// The program's product name (its AssemblyProduct), else its assembly name.
    /// </summary>
    internal static string ProductName
    {
      get
      {
        Assembly entry = Assembly.GetEntryAssembly() ?? typeof(Application).Assembly;
        AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(entry, typeof(AssemblyProductAttribute));
        return product != null && !string.IsNullOrEmpty(product.Product) ? product.Product : entry.GetName().Name;
      }
    }

    /// <summary>
    /// The UI thread's context, set when the client starts; work posted to it runs in the message
    /// loop.
    /// </summary>
    public static SynchronizationContext SyncContext { get; internal set; }

    /// <summary>
    /// Whether the client is ending; a change is told by ShutingDownStateChanged.
    /// </summary>
    public static bool ShutingDown
    {
      get { return s_bShutingDown; }
      internal set
      {
        if (s_bShutingDown == value)
          return;
        s_bShutingDown = value;
        EventHandler handler = ShutingDownStateChanged;
        if (handler != null)
          handler(null, EventArgs.Empty);
      }
    }

    public static event EventHandler ShutingDownStateChanged;

    /// <summary>
    /// Whether the client runs inside the Fusion (Outlook) client rather than on its own.
    /// </summary>
    public static bool IsFusionClient
    {
      get { return false; }
    }

    /// <summary>
    /// Gives the memory the client no longer needs back to the system.
    /// </summary>
    public static void MinimizeFootprint()
    {
      GC.Collect();
      GC.WaitForPendingFinalizers();
    }

    private static bool s_bShutingDown;

    /// <summary>
    /// The thread that runs the message loop.
    /// </summary>
    internal static Thread UiThread { get; set; }

    /// <summary>
    /// Gives the logger its file sink, with the settings read from the Trace key (WriteLog,
    /// Verbosity or level, MaxBackupCount, MaxFileSize), and routes the trace into it when the
    /// verbosity takes debug lines. The sink is the shared one: a second start of the program
    /// (-close) writes to the same file while the first still runs.
    /// </summary>
    private static void StartLog()
    {
      try
      {
        Assembly entry = Assembly.GetEntryAssembly() ?? typeof(Application).Assembly;
        BaseLogSettings settings = new RegistryLogSettings(entry.GetName().Name, LogFolderName, RegistryKeyPath + @"\Trace");
        s_logSink = new SharedFileSink(settings);
        if (settings.WriteLog && settings.Verbosity >= Level.D)
          System.Diagnostics.Trace.Listeners.Add(new LogTraceListener());
      }
      catch (Exception)
      {
        // the client runs without a log when its folder can't be written
      }
    }

    private const string LogFolderName = "PridaLor";
    private static SharedFileSink s_logSink;

    /// <summary>
    /// Writes the trace lines into the log at debug level.
    /// </summary>
    private sealed class LogTraceListener : System.Diagnostics.TraceListener
    {
      public override void Write(string message)
      {
        LogDispatcher.Instance.debug("{0}", message);
      }

      public override void WriteLine(string message)
      {
        LogDispatcher.Instance.debug("{0}", message);
      }
    }
  }
}
