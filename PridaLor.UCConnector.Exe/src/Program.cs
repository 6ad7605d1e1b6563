namespace PridaLor.UCConnector.Exe
{
  using System;
  using System.Windows.Forms;
  using System.Collections.Generic;
  using System.Net;
  using System.Net.Security;
  using System.Drawing.Drawing2D;
  using System.Diagnostics;
  using System.Text;
  using System.Threading;
  using System.Management;
  using Siemens.OptiClient;
  using Siemens.OptiClient.Runtime;
  using Siemens.Diagnostics;

  internal static class Program
  {
    /// <summary>
    /// Initializes the application
    /// </summary>
    static Program()
    {
      // use GDI text rendering by default
      System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

      // accept only certificates that pass validation
      ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

      // Set TLS Protocol depending on registry key
      if (Registry.ReadInt32("EnableTls11AndTls10", 0) == 1)
      {
        // Setting value 1 allows TLS 1.0 and 1.1 in addition to 1.2; any other value or a missing
        // value allows TLS 1.2 only.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
      }
      else
      {
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
      }
    }

    [STAThread]
    private static int Main(string[] asArgs)
    {
      // this is a "generic" trace; will be called only once
      if (Siemens.Diagnostics.Trace.Active)
      {
        // PID and arguments are logged once per process so concurrent copies can be told apart in
        // the trace.
        Siemens.Diagnostics.Trace.WriteLine("PID of this process: " + Process.GetCurrentProcess().Id.ToString(), "EXE");
        if (asArgs.Length > 0)
        {
          StringBuilder args = new StringBuilder();
          foreach (string arg in asArgs)
          {
            args.Append(arg);
            args.Append(' ');
          }
          Siemens.Diagnostics.Trace.WriteLine("Application started with the following args: " + args.ToString(), "EXE");
        }
      }

      // interpret command line args
      foreach (string arg in asArgs)
      {
        // trace
        if (Siemens.Diagnostics.Trace.Active)
          Siemens.Diagnostics.Trace.WriteLine("Handling arg: " + arg, "EXE");

        // no splash ...
        if (arg.ToLowerInvariant() == "-nosplash")
        {
          StartupParameter.SupressSplash = true;
        }
        // settings opens with settings dialog
        else if (arg.ToLowerInvariant() == "-settings")
        {
          StartupParameter.OpenSettings = true;
        }
        // sso starts UC Client with SSO (SAS); it is enough to tell UCC EXE only about this (else UCC DLL does not know it shall use this "mode")
        else if (arg.ToLowerInvariant() == "-sso")
        {
          StartupParameter.SingleSignOn = true;
        }
        else if (arg.ToLowerInvariant().StartsWith("-url"))
        {
          // Arguments take the form "-url" plus one separator character plus value; "-url:x"
          // yields "x", and five characters or fewer leaves UcUrl unset.
          if (arg.Length > 5)
            StartupParameter.UcUrl = arg.Substring(5);
        }
        else if (arg.ToLowerInvariant().StartsWith("-cookie"))
        {
          // Same layout as -url with an eight character prefix: "-cookie=abc" yields "abc".
          if (arg.Length > 8)
            StartupParameter.UcCookie = arg.Substring(8);
        }
        // for PridaLor UC to close the PridaLor UC Client embedded into the tray bar we use a link; if clicked we open PridaLor UC Native File ...
        // ... but if PridaLor UC Client (that is embedded) is not started, we have to start PridaLor UC Client first - and afterwards automatically close
        else if (arg.ToLowerInvariant() == "-close")
        {
          // Only processes with the same executable name in the same logon session are closed, and
          // never the current process.
          List<Process> rgProcesses = new List<Process>();
          Process currentProcess = Process.GetCurrentProcess();
          foreach (Process process in Siemens.Diagnostics.Processes.GetProcessesByName(currentProcess.ProcessName))
          {
            if (process.SessionId == currentProcess.SessionId && process.Id != currentProcess.Id)
            {
              // check start time too - if the "closing" process started later then close this process
              // to avoid an endless loop do exit (see ARI-4358)
              if (GetCommandLine(process.Id).ToLowerInvariant().Contains("-close") && process.StartTime < currentProcess.StartTime)
              {
                if (Siemens.Diagnostics.Trace.Active)
                  Siemens.Diagnostics.Trace.WriteLine("Another 'closing' process (PID '" + process.Id.ToString() + "') was detected. Exiting now.", "EXE");
                // direct exit in this case is ok cause not the only instance but a "closing process" detected 
                return 0;
              }
              else
              {
                rgProcesses.Add(process);
              }
            }
          }

          // close even more than one other instance if running
          foreach (Process process in rgProcesses)
          {
            if (!process.HasExited)
            {
              // post WM_QUIT to other running instance
              if (Siemens.Diagnostics.Trace.Active)
                Siemens.Diagnostics.Trace.WriteLine("Another process (PID '" + process.Id.ToString() + "') has been found. Posting CLOSE_APP message.", "EXE");
              // One close message is posted for each live instance; it is not targeted at a
              // particular PID.
              OptiClient.PostCloseAppMessage();

              // wait 30 seconds
              for (int ix = 0; ix < 60; ix++)
              {
                Thread.Sleep(500);
                // if the other instance had been closed stop waiting
                if (process.HasExited)
                {
                  if (Siemens.Diagnostics.Trace.Active)
                    Siemens.Diagnostics.Trace.WriteLine("The other process has exited.", "EXE");
                  break;
                }
              }

              // kills the other process if it could not be closed normally in 30 seconds
              if (process.HasExited == false)
              {
                if (Siemens.Diagnostics.Trace.Active)
                  Siemens.Diagnostics.Trace.WriteLine("The other process has not exited. Kill it.", "EXE");
                try
                {
                  // Kill can throw if the process has exited or is inaccessible; it is ignored
                  // because the launcher exits next in any case.
                  process.Kill();
                }
                catch
                {
                  // ignore all exceptions of kill
                }
              }
            }
          }

          // nothing else to be done
          if (Siemens.Diagnostics.Trace.Active)
            Siemens.Diagnostics.Trace.WriteLine("Nothing else to do. Exiting now.", "EXE");
          // Once -close is seen, the arguments that follow it are never read and the client is not
          // started.
          return 0;
        }
      }

      System.Windows.Forms.Application.EnableVisualStyles();
      // Set before the client is constructed so that startup sees DarkGray as the default color
      // scheme.
      StartupParameter.ColorSchemeToBeDefault = "DarkGray";
      PridaLor optiClient = new PridaLor();
      optiClient.Run();
      // return code has no special semantics
      return 0;
    }

    // helpers

    private static string GetCommandLine(int processId)
    {
      try
      {
        // processId is an int, so the concatenated value can only be a number.
        string wmiQuery = "SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + processId.ToString();
        ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiQuery);
        ManagementObjectCollection retObjectCollection = searcher.Get();
        foreach (ManagementObject retObject in retObjectCollection)
        {
          ManagementBaseObject baseObject = retObject as ManagementBaseObject;
          if (baseObject != null)
          {
            object propertyValue = baseObject.GetPropertyValue("CommandLine");
            if (propertyValue != null)
            {
              return propertyValue.ToString();
            }
          }
        }
      }
      catch
      {
        // ignore
      }
      // Empty string covers a missing process, a null CommandLine (for example, access denied),
      // and any WMI exception.
      return string.Empty;
  }

  }
}
