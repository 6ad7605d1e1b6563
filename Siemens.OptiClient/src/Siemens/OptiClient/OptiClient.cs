namespace Siemens.OptiClient
{
  using System;
  using System.Linq;
  using System.Threading;
  using System.Windows.Forms;
  using Siemens.OptiClient.Compatibility;
  using Siemens.OptiClient.EventBroker;
  using Siemens.OptiClient.Forms;
  using Siemens.OptiClient.Options;
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Runtime;
  using Siemens.Windows.Forms;

  /// <summary>
  /// The client host. Run starts the client through the overridable steps (Initialize, the mutex
  /// and instance checks, OnStartUp), shows the splash, the master window and the tray icon, starts
  /// the plug-ins beside the exe, runs the message loop until the master window closes, and then
  /// stops the plug-ins and shuts the client down.
  /// </summary>
  public abstract class OptiClient
  {
    /// <summary>
    /// Where the client is in its life.
    /// </summary>
    public enum States
    {
      Created,
      Starting,
      Running,
      ShuttingDown,
      Stopped
    }

    public States State { get; private set; }

    /// <summary>
    /// The kinds of installation, which show or hide options.
    /// </summary>
    public enum TypeOfInstallation
    {
      Professional,
      ClientSimple,
      IBMNotesDesktopPlugin
    }

    /// <summary>
    /// This installation's kind: the value InstallationType under the client's key (a kind's
    /// name), else Professional.
    /// </summary>
    public static TypeOfInstallation InstallationType
    {
      get
      {
        TypeOfInstallation type;
        return Enum.TryParse(Registry.ReadString("InstallationType", null), out type) ? type : TypeOfInstallation.Professional;
      }
    }

    /// <summary>
    /// Whether the client starts with Outlook (AutoStartWithOutlook under the client's key).
    /// </summary>
    public static bool AutoStartWithOutlook
    {
      get { return Registry.ReadInt32("AutoStartWithOutlook", 0) == 1; }
      set { Registry.WriteInt32("AutoStartWithOutlook", value ? 1 : 0); }
    }

    /// <summary>
    /// Whether the client keeps running while Outlook runs (AutoStartOutlookRunning under the
    /// client's key).
    /// </summary>
    public static bool AutoStartOutlookRunning
    {
      get { return Registry.ReadInt32("AutoStartOutlookRunning", 0) == 1; }
      set { Registry.WriteInt32("AutoStartOutlookRunning", value ? 1 : 0); }
    }

    /// <summary>
    /// Asks the other running instances of this program on this machine to close.
    /// </summary>
    public static void PostCloseAppMessage()
    {
      CloseAppChannel.Post();
    }

    /// <summary>
    /// Prepares the calling thread to be the client's UI thread.
    /// </summary>
    public virtual void Initialize()
    {
      if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
      Runtime.Application.SyncContext = new UiSynchronizationContext();
      Runtime.Application.UiThread = Thread.CurrentThread;
    }

    /// <summary>
    /// Called once the master window and the tray icon exist, before the message loop; the client
    /// is running when it returns.
    /// </summary>
    protected virtual void OnStartUp()
    {
      State = States.Running;
    }

    /// <summary>
    /// True when another instance runs already and this one must not start.
    /// </summary>
    protected abstract bool CheckOtherInstance();

    /// <summary>
    /// True when a previous instance is still there and this one must not start.
    /// </summary>
    protected abstract bool CheckPrevInstance();

    /// <summary>
    /// Takes the single-instance mutex; true when it is held by another instance, and the client
    /// does not start.
    /// </summary>
    protected abstract bool CheckMutex();

    /// <summary>
    /// Gives the mutex back when the client ends.
    /// </summary>
    protected abstract void ClearMutex();

    /// <summary>
    /// Starts the client and returns when it has ended.
    /// </summary>
    public void Run()
    {
      State = States.Starting;
      Initialize();
      Trace("Run", "starting");

      if (CheckMutex())
      {
        Trace("Run", "another instance holds the mutex - not started");
        State = States.Stopped;
        return;
      }
      if (CheckOtherInstance() || CheckPrevInstance())
      {
        Trace("Run", "another instance runs - not started");
        ClearMutex();
        State = States.Stopped;
        return;
      }

      SplashForm splash = null;
      DateTime splashShown = DateTime.UtcNow;
      if (!StartupParameter.SupressSplash)
      {
        Trace("Run", "showing the splash");
        splash = new SplashForm();
        splash.Show();
        splash.Update();
      }

      PluginManager.Load(AppDomain.CurrentDomain.BaseDirectory);
      // a plug-in's own master window (a registered class) comes instead of the runtime's
      MasterForm master = PluginManager.ClassServices.OfType<MasterForm>().FirstOrDefault() ?? new MasterForm();
      WindowManager.MasterForm = master;
      WindowManager.CreateNotifyIcon(master);
      master.Shown += (sender, e) =>
      {
        if (splash != null)
          CloseSplash(splash, splashShown);
        if (StartupParameter.OpenSettings)
          ShowOptionsAtStartUp();
      };

      CloseAppChannel.Listen(() => Runtime.Application.SyncContext.Post(state => ShutDown(), null));
      Broker.Instance.Register(this);
      PluginManager.Start();

      OnStartUp();
      Trace("Run", "state " + State.ToString());

      System.Windows.Forms.Application.Run(master);

      // the master window has closed
      State = States.ShuttingDown;
      Runtime.Application.ShutingDown = true;
      PluginManager.Stop();
      Broker.Instance.Unregister(this);
      CloseAppChannel.Stop();
      WindowManager.RemoveNotifyIcon();
      WindowManager.MasterForm = null;
      master.Dispose();
      ClearMutex();
      State = States.Stopped;
      Trace("Run", "stopped");
    }

    /// <summary>
    /// Ends the client: the dialogs open over it close, then the master window closes,
    /// which ends the message loop. Called off the UI thread it is posted to it.
    /// </summary>
    public virtual void ShutDown()
    {
      if (Thread.CurrentThread != Runtime.Application.UiThread && Runtime.Application.SyncContext != null)
      {
        Runtime.Application.SyncContext.Post(state => ShutDown(), null);
        return;
      }
      Form master = WindowManager.MasterForm;
      if (master == null || State != States.Running)
        return;

      Trace("ShutDown", "closing");
      State = States.ShuttingDown;
      foreach (Form form in OpenDialogs(master))
      {
        Trace("ShutDown", "closing the dialog '" + form.Text + "'");
        form.Close();
      }
      // the master window closes once the dialogs' message loops have returned; closed from
      // within one of them it would leave the client's loop waiting (Mono)
      System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
      timer.Interval = 50;
      timer.Tick += (sender, e) =>
      {
        if (OpenDialogs(master).Count == 0)
        {
          timer.Stop();
          timer.Dispose();
          master.Close();
        }
      };
      timer.Start();
    }

    private static System.Collections.Generic.List<Form> OpenDialogs(Form master)
    {
      return System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(form => form != master && form.Modal).ToList();
    }

    /// <summary>
    /// Closes the splash once it has been seen for SplashTime, over the master window.
    /// </summary>
    private static void CloseSplash(SplashForm splash, DateTime shown)
    {
      // stays over the master window shown after it (TopMost needs a window manager)
      splash.BringToFront();
      int remaining = (int)(SplashTime - (DateTime.UtcNow - shown)).TotalMilliseconds;
      System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
      timer.Interval = Math.Max(remaining, 1);
      timer.Tick += (sender, e) =>
      {
        timer.Stop();
        timer.Dispose();
        splash.Close();
        splash.Dispose();
      };
      timer.Start();
    }

    private static readonly TimeSpan SplashTime = TimeSpan.FromSeconds(1.5);

    private void ShowOptionsAtStartUp()
    {
      Trace("Run", "opening the options dialog (-settings)");
      using (OptionsDialog dialog = new OptionsDialog(false))
      {
        dialog.ShowDialog();
      }
    }

    private static void Trace(string sMethod, string sText)
    {
      if (Siemens.Diagnostics.Trace.Active)
        Siemens.Diagnostics.Trace.WriteLine(sMethod + " - " + sText, "OPTIC");
    }
  }
}
