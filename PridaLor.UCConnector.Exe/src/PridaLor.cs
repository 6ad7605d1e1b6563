namespace PridaLor.UCConnector.Exe
{
  using System;
  using System.Threading;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.Windows.Forms;
  using System.Reflection;
  using Siemens.OptiClient;
  using Siemens.OptiClient.Forms;
  using Siemens.OptiClient.Compatibility;
  using Siemens.OptiClient.Options;
  using Siemens.OptiClient.EventBroker;
  using Siemens.OptiClient.Runtime;
  using Siemens.Windows.Forms;
  using Siemens.Diagnostics;

  public class PridaLor : OptiClient
  {
    [EventPublication("ipc://Lifecycle/Start")]
    internal event EventHandler LifecycleStarted;

    public override void Initialize()
    {
      base.Initialize();
    }

    // overrides the base class to change the icon
    protected override void OnStartUp()
    {
      // load my own icon
      Icon icon = GetIcon("App.ico");
      // A null icon leaves the base class defaults on the master window and notify icon.
      if (icon != null)
      {
        // apply to master window
        if (WindowManager.MasterForm != null)
          WindowManager.MasterForm.Icon = icon;
        // and apply to notify icon
        WindowManager.OnChangeNotifyIcon(icon);
      }
      // call base class's overridable
      base.OnStartUp();

      // fire the LifecycleStarted event if the state has been changed to 'Running' in the base class's overridable
      if (State == States.Running && LifecycleStarted != null)
        LifecycleStarted(this, new EventArgs());
    }

    /// <summary>
    /// Returning false disables this check and leaves single-instance control to CheckMutex.
    /// </summary>
    protected override bool CheckOtherInstance()
    {
      // UC Client EXE does not have the other instance check at all  (O61)
      return false;
    }

    protected override bool CheckPrevInstance()
    {
      // UC Client EXE does not have the prev instance check (O62)
      return false;
    }

    // overidden to fake the state for default implementation
    protected override bool CheckMutex()
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Trace.TWE("CheckMutex");
      }

      // stub mutex check for debug
      if (System.Diagnostics.Debugger.IsAttached)
      {
        if (Siemens.Diagnostics.Trace.Active)
        {
          Trace.TWL("CheckMutex", "false because Debugger.IsAttached");
        }
        return false;
      }

      // look if application can be started
      if (Siemens.Diagnostics.Trace.Active)
      {
        Trace.TW("Detecting the client mutex '" + PridaLor.s_mutexName + "'");
      }

      // Opening an existing mutex means another copy holds it, so control falls through to return
      // true; a missing mutex lands in the first catch, where a new one is created.
      try
      {
        // try to open an existing client mutex
        s_mutexInstance = Mutex.OpenExisting(PridaLor.s_mutexName);
        // release the handle because of GC (opened mutex handles are not released if the application is started again)
        s_mutexInstance = null;
      }
      catch (WaitHandleCannotBeOpenedException)
      {
        // client mutex does not exist try to create
        if (Siemens.Diagnostics.Trace.Active)
        {
          Trace.TW("The client mutex does not exist" + " - " + "creating the mutex '" + PridaLor.s_mutexName + "'");
        }

        try
        {
          // try to create new mutex as initial owner
          bool bCreated;
          // The name is session-local unless prefixed, so one copy per logon session; bCreated is
          // false when another process created it first, and the method then returns true.
          s_mutexInstance = new Mutex(true, PridaLor.s_mutexName, out bCreated);
          // The first argument already requests initial ownership; when bCreated is true this wait
          // succeeds at once and counts a second, recursive acquisition.
          s_mutexInstance.WaitOne(1000);
          if (bCreated)
          {
            if (Siemens.Diagnostics.Trace.Active)
            {
              Trace.TW("The client mutex '" + PridaLor.s_mutexName + "'" + "was created.");
            }
            // Unlike the other trace calls this one is not guarded by Trace.Active.
            Trace.TWL("CheckMutex", "false");
            return false;
          }
          else
          {
            if (Siemens.Diagnostics.Trace.Active)
            {
              Trace.TW("Unable to create the client mutex '" + PridaLor.s_mutexName + "'" + ".");
            }
          }
        }
        catch (System.Exception e)
        {
          if (Siemens.Diagnostics.Trace.Active)
          {
            Trace.TW("Error while creating the client mutex: " + e.Message);
          }
        }
      }
      catch (UnauthorizedAccessException e)
      {
        if (Siemens.Diagnostics.Trace.Active)
        {
          Trace.TW("Unauthorized client mutex access: " + e.Message);
        }
      }

      if (Siemens.Diagnostics.Trace.Active)
      {
        Trace.TWL("CheckMutex", "true");
      }
      // True is reached when the mutex already exists, cannot be created, or access is refused;
      // false only under the debugger or after a fresh creation.
      return true;
    }

    // overidden to fake the state for default implementation
    protected override void ClearMutex()
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Trace.TWE("ClearMutex");
      }
      if (s_mutexInstance != null)
      {
        if (Siemens.Diagnostics.Trace.Active)
        {
          Trace.TW("Releasing client mutex.");
        }

        // ReleaseMutex throws unless the calling thread owns the mutex, so ownership is taken
        // first with a one second limit.
        bool bOwned = s_mutexInstance.WaitOne(1000);
        if (bOwned)
        {
          // Only one of the ownership counts taken during CheckMutex and here is released.
          s_mutexInstance.ReleaseMutex();
          s_mutexInstance = null;
        }
        else
        {
          if (Siemens.Diagnostics.Trace.Active)
          {
            Trace.TW("Didn't release mutex as we DON'T own the mutex.");
          }
        }
      }
      if (Siemens.Diagnostics.Trace.Active)
      {
        Trace.TWL("ClearMutex");
      }
    }

    /// <summary>
    /// The bRuntime flag is passed through unchanged to OptionsDialog, and the dialog result is not
    /// used.
    /// </summary>
    private void ShowOptionsDialog(bool bRuntime)
    {
      // show options dialog
      WindowManager.ToolBarStyles old = WindowManager.ToolBarStyle;

      using (OptionsDialog d = new OptionsDialog(bRuntime))
      {
        DialogResult res = d.ShowDialog();
      }
    }

    [EventSubscription("configuration://Configuration/Open", ThreadOption.UserInterface)]
    public void OnConfiguationOpen(object sender, EventArgs e)
    {
      // up to and including V2 we had a menu entry; in V4 we have a button in "Unified Communication" section
      ShowOptionsDialog(true);
    }

    /// <summary>
    /// Posting defers ShutDown until the current event handler has returned to the UI message loop
    /// rather than shutting down inside it.
    /// </summary>
    [EventSubscription("lifecycle://PridaLorClient/Shutdown", ThreadOption.UserInterface)]
    public void OnPridaLorClientShutdown(object sender, EventArgs e)
    {
      // start next time the shutdown, see ARI-3405
      Siemens.OptiClient.Runtime.Application.SyncContext.Post(OnShutDown, null);
    }

    private void OnShutDown(object state)
    {
      base.ShutDown();
    }

    private Icon GetIcon(string resourceName)
    {
      Assembly myAssembly = Assembly.GetExecutingAssembly();
      string[] names = myAssembly.GetManifestResourceNames();
      foreach (string name in names)
      {
        // Matching is by case-insensitive suffix, so "App.ico" finds the resource under any
        // namespace prefix; the first match wins and no later name is tried.
        if (name.ToUpperInvariant().EndsWith(resourceName.ToUpperInvariant()))
        {
          try
          {
            // A resource that does not decode as a Bitmap makes bmp null, so GetHicon throws and
            // null is returned.
            Bitmap bmp = Image.FromStream(myAssembly.GetManifestResourceStream(name)) as Bitmap;
            return System.Drawing.Icon.FromHandle(bmp.GetHicon());
          }
          catch
          {
            return null;
          }
        }
      }
      return null;
    }

    private static System.Threading.Mutex s_mutexInstance = null;
    private static string s_mutexName = "PridaLorUCConnectorMutex";
  }
}
