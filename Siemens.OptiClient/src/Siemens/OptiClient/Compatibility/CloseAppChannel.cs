namespace Siemens.OptiClient.Compatibility
{
  using System;
  using System.Diagnostics;
  using System.IO;
  using System.IO.Pipes;
  using System.Threading;

  /// <summary>
  /// Carries the close-app message between instances of the client on this machine. A window
  /// message can't do that where there are no window messages (Mono), so each running instance
  /// listens on a local named pipe that carries its process id, and the message is written to the
  /// pipe of every other instance of the same program in the same session.
  /// </summary>
  internal static class CloseAppChannel
  {
    /// <summary>
    /// Starts listening; onClose is called on the listening thread for each message received.
    /// </summary>
    internal static void Listen(Action onClose)
    {
      s_onClose = onClose;
      s_listening = true;
      s_thread = new Thread(ListenLoop);
      s_thread.IsBackground = true;
      s_thread.Name = "CloseAppChannel";
      s_thread.Start();
    }

    internal static void Stop()
    {
      s_listening = false;
      NamedPipeServerStream server = s_server;
      if (server != null)
      {
        try
        {
          server.Dispose();
        }
        catch (Exception)
        {
          // the listening thread ends with the process in any case
        }
      }
    }

    /// <summary>
    /// Writes the message to every other instance that listens; an instance that doesn't listen
    /// (still starting, or itself closing others) is left alone.
    /// </summary>
    internal static void Post()
    {
      Process current = Process.GetCurrentProcess();
      foreach (Process process in Siemens.Diagnostics.Processes.GetProcessesByName(current.ProcessName))
      {
        if (process.Id == current.Id || process.SessionId != current.SessionId)
          continue;
        try
        {
          using (NamedPipeClientStream client = new NamedPipeClientStream(".", PipeName(process.Id), PipeDirection.Out))
          {
            client.Connect(ConnectTimeout);
            using (StreamWriter writer = new StreamWriter(client))
            {
              writer.WriteLine(CloseAppMessage);
            }
          }
          if (Siemens.Diagnostics.Trace.Active)
            Siemens.Diagnostics.Trace.WriteLine("CLOSE_APP message sent to PID '" + process.Id.ToString() + "'.", TraceCategory);
        }
        catch (Exception e)
        {
          if (Siemens.Diagnostics.Trace.Active)
            Siemens.Diagnostics.Trace.WriteLine("PID '" + process.Id.ToString() + "' does not take the CLOSE_APP message: " + e.Message, TraceCategory);
        }
      }
    }

    private static void ListenLoop()
    {
      // a later Listen (the client started again in this process) takes over from this thread
      while (s_listening && s_thread == Thread.CurrentThread)
      {
        try
        {
          using (NamedPipeServerStream server = new NamedPipeServerStream(PipeName(Process.GetCurrentProcess().Id), PipeDirection.In))
          {
            s_server = server;
            server.WaitForConnection();
            string message;
            using (StreamReader reader = new StreamReader(server))
            {
              message = reader.ReadLine();
            }
            if (message == CloseAppMessage && s_listening)
            {
              if (Siemens.Diagnostics.Trace.Active)
                Siemens.Diagnostics.Trace.WriteLine("CLOSE_APP message received.", TraceCategory);
              s_onClose();
            }
          }
        }
        catch (Exception e)
        {
          if (!s_listening)
            return;
          if (Siemens.Diagnostics.Trace.Active)
            Siemens.Diagnostics.Trace.WriteLine("Close-app channel: " + e.Message, TraceCategory);
          Thread.Sleep(ConnectTimeout);
        }
        finally
        {
          s_server = null;
        }
      }
    }

    private static string PipeName(int processId)
    {
      return "Siemens.OptiClient.CloseApp." + processId.ToString();
    }

    private const string CloseAppMessage = "CLOSE_APP";
    private const int ConnectTimeout = 500;
    private const string TraceCategory = "OPTIC";
    private static volatile bool s_listening;
    private static volatile NamedPipeServerStream s_server;
    private static Action s_onClose;
    private static Thread s_thread;
  }
}
