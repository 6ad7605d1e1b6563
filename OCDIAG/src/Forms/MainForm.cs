using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using OCDIAG.Data;
using OCDIAG.Utils;
using OCDIAG.Provider;
using System.IO;
using Microsoft.Win32;
using System.Threading;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Security.Principal;
using Siemens.Diagnostics.Logging;
using System.Reflection;
using OCDIAG.Properties;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Main window. Started with command-line switches, it switches tracing or collects data and
    /// closes without showing itself.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form, IStatusLineHandler
    {
        /// <summary>
        /// The last MainForm constructed; null until a constructor has run.
        /// </summary>
        private static MainForm INSTANCE = null;
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();
        private static IStatusLineHandler statusLine = null;
        private static string TITLE = "PridaLor Client Diagnosis";
        /// <summary>
        /// Shared configuration; changes are persisted through
        /// ConfigurationFactory.writeConfiguration.
        /// </summary>
        private IConfiguration config = ConfigurationFactory.getConfiguration();
        private const string PLEASE_RESTART = "Please restart the application(s) to take an effect!\n";
        private static IList<ITraceConfigUI> traceUIList = new List<ITraceConfigUI>();
        private static Boolean CommandLine = false;
        private static string PathCollectTraces = "";
        private Boolean CmdCaptureLogs = false;
        private Boolean CmdActiveTraces = false;
        private Boolean CmdCollectTraces = false;
        private bool bDumpFileProviderExist = false;
        private string dumpFolder = string.Empty;
        /// <summary>
        /// Static initialisers run in textual order, so log is already set when these registry
        /// probes log an error. Each probe runs once per process, so registry changes made later
        /// are not seen.
        /// </summary>
        private static readonly bool OUC = isUcConnectorProduct();
        private static readonly bool VDI = isVDIProduct();
        private static readonly bool SOFTOLA = isSoftOlaProduct();
        private TraceMonitor traceMonitor;
        /// <summary>
        /// Holds the trace root including the appended subfolder, while rootPathTextBox shows it
        /// without.
        /// </summary>
        private string rootLogPath;
        private OLKLog4j olkLog4j;

        public static bool SuppressGUI
        {
            get { return CommandLine; }
        }

        public static bool TypeOUC
        {
            get { return OUC; }
        }

        public static bool TypeVDI
        {
            get { return VDI; }
        }

        public static bool TypeSoftOla
        {
            get { return SOFTOLA; }
        }

        // <summary>
        // Constructor of MainForm
        // </summary>
        public MainForm(String[] args)
        {
            try
            {

                log.DebugEnterMethod();

                INSTANCE = this;

                // Closing goes through this timer so that Close runs on the UI thread after the
                // message loop has started, not inside the constructor. The first tick comes 100
                // ms after Start.
                CloseApp = new System.Windows.Forms.Timer();
                CloseApp.Interval = 100;
                CloseApp.Tick += new EventHandler(TimerToCloseTick);

                // i follows the position of arg so that the value after a switch can be read.
                int i = 0;
                foreach (string arg in args)
                {
                    Console.WriteLine(arg);

                    // "-D" is compared as typed, unlike the other switches, which are lower-cased
                    // first.
                    if (arg.Equals("-D"))
                    {
                        LoggerConfiguration.setConsoleOutputActive(true);
                    }
                    string lower = arg.ToLower();
                    if (lower.Equals("-startcapturelogs"))
                    {
                        CmdCaptureLogs = true;
                        CommandLine = true;
                    }
                    // "true" counts only if "-startcapturelogs" appeared earlier in args. So
                    // "-startCaptureLogs true" turns tracing on, while "true -startCaptureLogs" or
                    // "-startCaptureLogs" alone reaches the trace-off branch below. Both switches
                    // are matched case-insensitively.
                    if (lower.Equals("true"))
                        if (CmdCaptureLogs)
                            CmdActiveTraces = true;

                    if (lower.Equals("-collectdiagnosisdata"))
                    {
                        CmdCollectTraces = true;
                        CommandLine = true;
                        // The argument after "-collectdiagnosisdata" is taken as the output path
                        // for collection. If the switch is the last argument, args[i + 1] throws.
                        // The outer catch then logs it and the remaining construction steps are
                        // skipped.
                        PathCollectTraces = args[i + 1];
                    }

                    i++;
                }

                // Set before InitializeComponent and init, so code reached from them can already
                // use getStatusLineHandler.
                statusLine = this;

                // Order matters. InitializeComponent creates the controls, init configures them
                // and removes the unused tabs, and only then can the trace configuration and the
                // root path be read from bstrC20_Control_ODC.
                InitializeComponent();

                init();

                showCurrentTraceConfig();

                showOverview();

                // Falls back to a folder under %TEMP% when getODCPath gives null. setRootLogPath
                // then cuts off whatever follows the last "\Elmerio".
                string path = getODCPath() != null ? getODCPath() : System.Environment.GetEnvironmentVariable("TEMP") + "\\elmerio";
                setRootLogPath(path);

                if (TypeOUC)
                {
                    tabPageODC.Text = "PridaLor UC Connector";
                    Menu_ODC.Text = "PridaLor UC Connector";
                    toolStripStatusLabel.Text = "PridaLor Add-ins";
                }

                // In command-line mode the trace state read from the registry by
                // initTraceOnOffButton decides what to do. The check box is flipped and the click
                // handler run only when that state differs from the requested one. In both cases
                // the form then closes itself through the timer.
                if (CommandLine && CmdActiveTraces)
                {
                    if (trace_on_off.Checked)
                        TimerToClose();
                    else
                    {
                        // Setting Checked raises CheckedChanged, which updates the text and
                        // colour, but not Click. So the handler that writes the trace settings is
                        // called directly. It does not use sender or e, so nulls are passed.
                        trace_on_off.Checked = true;
                        trace_on_off_Click(null, null);
                        TimerToClose();
                    }
                }
                else if (CommandLine && CmdCollectTraces)
                {
                    TabButton_CollectData_Click(null, null);
                }
                else if (CommandLine)
                {
                    if (!trace_on_off.Checked)
                        TimerToClose();
                    else
                    {
                        trace_on_off.Checked = false;
                        trace_on_off_Click(null, null);
                        TimerToClose();
                    }
                }

            }
            catch (Exception e)
            {
                log.Error("unexpected exception during init MainForm", e);
            }
        }

        public static MainForm getInstance()
        {
            return INSTANCE;
        }

        private void showOverview()
        {
        }

        /// <summary>
        /// True only when the AppPath value exists under this HKLM key; registry errors give false.
        /// </summary>
        public static Boolean isUcConnectorProduct()
        {
            try
            {
                RegistryUtils registryHandler = new RegistryUtils("LocalMachine");
                bool isUc = registryHandler.checkIfSubKeyExist(@"SOFTWARE\Elmerio\PridaLor", "AppPath");
                if (isUc)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                log.Error("Exception on isVDIProduct:" + e.ToString());
            }
            return false;

        }

        // <summary>
        // check type of app, Softphone VDI in this case
        // </summary>
        public static Boolean isVDIProduct()
        {
            try
            {
                RegistryUtils registryHandler = new RegistryUtils("LocalMachine");
                bool isVDI = registryHandler.checkIfSubKeyExist(@"SOFTWARE\Siemens\Softphone", "ApplicationPath");
                if (isVDI)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                log.Error("Exception on isVDIProduct:" + e.ToString());
            }
            return false;

        }

        /// <summary>
        /// HKCU is checked before HKLM, and the key's presence in either is enough.
        /// </summary>
        public static Boolean isSoftOlaProduct()
        {
            Boolean existsSoftOla = false;
            try
            {
                RegistryUtils registryHandler = new RegistryUtils("CurrentUser");
                if (registryHandler.checkIfSubKeyExist(@"SOFTWARE\Siemens\SoftOla"))
                    existsSoftOla = true;
                else
                {
                    registryHandler = new RegistryUtils("LocalMachine");
                    if (registryHandler.checkIfSubKeyExist(@"SOFTWARE\Siemens\SoftOla"))
                        existsSoftOla = true;
                }
            }
            catch (Exception e)
            {
                log.Error("Exception on isVDIProduct:" + e.ToString());
                return existsSoftOla;
            }

            return existsSoftOla;
        }

        /// <summary>
        /// Reads the registry on every call, and several handlers call it more than once per
        /// action.
        /// </summary>
        public static Boolean isOldLogTypeOLKExtensions()
        {
            // The 32-bit registry view is tried first, then the native key. A missing key or value
            // yields null and ends in false.
            Object oecVersion = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Siemens\\PridaLor", "OEOInfoversion", null);
            if (oecVersion == null)
                oecVersion = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Siemens\\PridaLor", "OEOInfoversion", null);

            if (oecVersion != null)
            {
                String[] versionSplit = oecVersion.ToString().Split('.');
                if (versionSplit.Length == 4)
                {
                    int genericVersion = 0;
                    if (int.TryParse(versionSplit[0], out genericVersion))
                    {
                        if (genericVersion == 72) //Ursprüngliches OEC Version vor der Recomponierung
                        {
                            if (int.TryParse(versionSplit[2], out genericVersion))
                            {
                                if (genericVersion <= 90) //Damit nur die obere Grenze überprüft wird. Falls OEC mal wieder rweomniert wird.
                                    return true;
                            }
                        }
                        else if (genericVersion < 72) //Ein Wert kleiner 72 bedeutet das es sich um ein Vorgängerprodukt handelt, welches definitiv nicht recomponiert ist. 
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }



        // <summary>
        // intialize trace configuration Panel and detailed configuration GUI
        // </summary>
        private void init()
        {
            log.DebugEnterMethod();

            setOCIcon();


            // TITLE is static, so the static traceRootChanged also uses the title from the
            // configuration once init has run.
            TITLE = config.Common.Title;
            this.Text = TITLE;

            string provider = Environment.GetEnvironmentVariable("APPDATA");
            string path = "";

            // Key choice: OUC wins over VDI, and neither gives the default key. The same choice is
            // repeated in menuItem_setDefaultTraceSettings_Click,
            // oDCRegistryToolStripMenuItem_Click and CorrectRegistryKeys and must stay the same in
            // all of them.
            string bstrPath = @"SOFTWARE\Siemens\PridaLor\Trace";
            if (TypeOUC)
                bstrPath = @"SOFTWARE\Elmerio\PridaLor\Trace";
            else if (TypeVDI)
                bstrPath = @"SOFTWARE\Siemens\Softphone\Trace";
            string bstrSoftOla = null;
            if (TypeSoftOla)
                bstrSoftOla = @"SOFTWARE\Siemens\SoftOla\Trace";

            if (bstrC20_Control_ODC != null)
            {
                bstrC20_Control_ODC.Title = "PridaLor Desktop Client";
                if (TypeOUC)
                    bstrC20_Control_ODC.Title = "PridaLor UC Connector";
                else if (TypeVDI)
                    bstrC20_Control_ODC.Title = "PridaLor Desktop Client - Softphone VDI";
                RegistryUtils registryUtilsHKCU = new RegistryUtils("CurrentUser");
                RegistryUtils registryUtilsHKLM = new RegistryUtils("LocalMachine");
                string sPfHKCU = null;
                string sPfHKCUSoftOla = null;
                // Each value is looked up in HKCU first, then in HKLM. The hive name stays null if
                // the value exists in neither. WriteToFile and MSITrace are resolved
                // independently, so they can come from different hives.
                if (registryUtilsHKCU.checkIfSubKeyExist(bstrPath, "WriteToFile"))
                    sPfHKCU = "CurrentUser";
                else if (registryUtilsHKLM.checkIfSubKeyExist(bstrPath, "WriteToFile"))
                    sPfHKCU = "LocalMachine";
                string soPfHKCU = null;
                if (registryUtilsHKCU.checkIfSubKeyExist(bstrPath, "MSITrace"))
                    soPfHKCU = "CurrentUser";
                else if (registryUtilsHKLM.checkIfSubKeyExist(bstrPath, "MSITrace"))
                    soPfHKCU = "LocalMachine";
                if (registryUtilsHKCU.checkIfSubKeyExist(bstrSoftOla, "WriteToFile"))
                    sPfHKCUSoftOla = "CurrentUser";
                else if (registryUtilsHKLM.checkIfSubKeyExist(bstrSoftOla, "WriteToFile"))
                    sPfHKCUSoftOla = "LocalMachine";

                bstrC20_Control_ODC.Configuration = new RegistryConfiguration(bstrPath, sPfHKCU, soPfHKCU, bstrSoftOla, sPfHKCUSoftOla);
                bstrC20_Control_ODC.Application = Defaults.APLICATION.ODC;
            }
            if (UC_Logging_Control_ODC != null)
            {
                UC_Logging_Control_ODC.Title = "PridaLor Desktop Client";
                if (TypeOUC)
                    UC_Logging_Control_ODC.Title = "PridaLor UC Connector";
                else if (TypeVDI)
                    UC_Logging_Control_ODC.Title = "PridaLor Desktop Client - Softphone VDI";

                UC_Logging_Control_ODC.Configuration = new RegistryConfiguration(bstrPath, null, null, null, null);
            }

            if (log4NetControlExecutor != null)
            {
                // The executor config file is looked for in its own folder first and, if missing
                // there, in the second folder.
                path = provider + "\\Siemens\\Fusion\\Executor\\log4net_executor.xml";
                if (!File.Exists(path))
                {
                    path = provider + "\\Siemens\\Fusion\\Outlook\\log4net_executor.xml";
                }

                log4NetControlExecutor.setConfigPath(path);
            }
            if (log4NetControlOLK != null)
            {

                path = provider + "\\Siemens\\Fusion\\Outlook\\log4net_outlook.xml";
                log4NetControlOLK.setConfigPath(path);
            }
            if (log4NetControlProxy != null)
            {
                path = provider + "\\Siemens\\Fusion\\Proxy\\log4net_proxy.xml";
                log4NetControlProxy.setConfigPath(path);
            }
            if (log4NetControlLync != null)
            {
                path = provider + "\\Siemens\\Fusion\\Lync\\log4net_lync.xml";
                log4NetControlLync.setConfigPath(path);
            }
            if (log4NetControlPersonaMenu != null)
            {
                path = provider + "\\Siemens\\Fusion\\Outlook\\log4net_personaMenu.xml";
                log4NetControlPersonaMenu.setConfigPath(path);
            }
            if (log4NetControlSmartTags != null)
            {
                path = provider + "\\Siemens\\Fusion\\Outlook\\log4net_smartTag.xml";
                log4NetControlSmartTags.setConfigPath(path);
            }

            if (log4_Control_Ext != null)
            {
                log4_Control_Ext.Title = "PridaLor Extensions";
                log4_Control_Ext.Configuration = new RegistryConfiguration(@"SOFTWARE\Siemens\OptiClient\Trace", null, null, null, null);
                // The registry path depends on isOldLogTypeOLKExtensions. The configuration
                // assigned here is the one that stays in effect.
                string regPath = isOldLogTypeOLKExtensions() ? @"SOFTWARE\Siemens\OptiClient\Trace" : @"Software\Elmerio\Logging\PridaLor.Outlook.Extensions";
                log4_Control_Ext.Configuration = new RegistryConfiguration(regPath, null, null, null, null);
                log4_Control_Ext.Application = Defaults.APLICATION.EXTENSIONS;
            }


            customizeUI();
        }

        /// <summary>
        /// A missing or empty value counts as not installed. The key and value name both depend on
        /// isOldLogTypeOLKExtensions.
        /// </summary>
        public Boolean IsExtensionInstalled()
        {
            RegistryUtils registryHandler = new RegistryUtils("LocalMachine");
            string ext;
            string subKey = isOldLogTypeOLKExtensions() ? "SOFTWARE\\Siemens\\PridaLor" : "SOFTWARE\\PridaLor\\NorsaRio\\OutlookExtensions";
            string name = isOldLogTypeOLKExtensions() ? "OEOInfoname" : "VersionNumber";
            ext = registryHandler.Read(subKey, name);
            if (ext == null)
                return false;
            else if (ext.Length == 0)
                return false;
            else
                return true;
        }

        // <summary>
        // show the Panel which or which not are depending on the UICategory
        // </summary>
        private void customizeUI()
        {
            
            Menu_Overview.Visible = false;
            IList<Control> toHide = new List<Control>();

            ApplicationConfiguration appConfig = ApplicationConfiguration.getInstance();

            Boolean HasOutlook = false;
            
            // Tabs to drop are only collected in these loops and removed afterwards, so the
            // collection being enumerated is not changed during enumeration.
            foreach (Control ctrl in tabControlTraceProxy.Controls)
            {

                if (ctrl.Name.Equals("tabPageOutlook"))
                {
                    if (!config.UI.OLK)
                    {
                        toHide.Add(ctrl);
                        Menu_Outlook.Visible = false;
                    }
                    else
                    {
                        Menu_Outlook.Visible = true;
                        appConfig.add(Defaults.APLICATION.OLK);
                        HasOutlook = true;

                        string provider = Environment.GetEnvironmentVariable("APPDATA");
                        string path = "";

                        path = provider + "\\Siemens\\Fusion\\fusionPlugin";
                        olkLog4j = new OLKLog4j(path);
                    }
                }

                if (ctrl.Name.Equals("tabPageVSTO"))
                {
                    if (!config.UI.VSTO)
                    {
                        toHide.Add(ctrl);

                        // Nulling the field makes every later "!= null" check skip this control,
                        // so a hidden tab's control is never read or written again.
                        vsto_Control = null;
                    }
                    else
                    {
                        // traceUIList is static, so every MainForm construction appends to it
                        // again.
                        traceUIList.Add(vsto_Control);
                        appConfig.add(Defaults.APLICATION.VSTO);
                    }
                }

                if (ctrl.Name.Equals("tabPageODC"))
                {
                    if (!config.UI.ODC)
                    {
                        toHide.Add(ctrl);
                        Menu_ODC.Visible = false;
                        UC_Logging_Control_ODC = null;
                        bstrC20_Control_ODC = null;
                    }
                    else
                    {
                        Menu_ODC.Visible = true;
                        traceUIList.Add(UC_Logging_Control_ODC);
                        traceUIList.Add(bstrC20_Control_ODC);
                        appConfig.add(Defaults.APLICATION.ODC);
                    }
                }

                if (ctrl.Name.Equals("tabPageNotes"))
                {
                     
                    if (!config.UI.NOTES)
                    {
                        toHide.Add(ctrl);
                        Menu_LotusNotes.Visible = false;
                    }
                    else
                    {
                        
                        if (!LotusNotesConfiguration.getInstance().isInstalled())
                        {
                            toHide.Add(ctrl);
                            lotusNotesLoggingControl = null;
                            Menu_LotusNotes.Visible = false;
                        }
                        else
                        {
                            Menu_LotusNotes.Visible = true;
                            traceUIList.Add(lotusNotesLoggingControl);
                            appConfig.add(Defaults.APLICATION.NOTES);
                        }
                    }
                }

                if (ctrl.Name.Equals("tabPageMOC"))
                {
                    
                    if (!config.UI.MOC || !MOCConfiguration.getInstance().isInstalled())
                    {
                        toHide.Add(ctrl);
                        Menu_MOC.Visible = false;
                    }
                    else
                    {
                        Menu_MOC.Visible = true;
                        appConfig.add(Defaults.APLICATION.MOC);

                        RegistryUtils registryHandler = new RegistryUtils("LocalMachine");
                        string mocPath = MOCConfiguration.getInstance().getApplicationPath();
                        MOCLog4j mocLog4j = new MOCLog4j(mocPath);
                        mocLog4JControl.setConfiguration(mocLog4j);


                    }
                }

                if (ctrl.Name.Equals("tabPageExecutor"))
                {

                    if (!config.UI.EXECUTOR)
                    {
                        toHide.Add(ctrl);
                    }
                    else
                    {
                        appConfig.add(Defaults.APLICATION.EXECUTOR);
                    }
                }

                if (ctrl.Name.Equals("tabPageProxy"))
                {

                    if (!config.UI.PROXY)
                    {
                        toHide.Add(ctrl);
                    }
                    else
                    {
                        appConfig.add(Defaults.APLICATION.PROXY);
                    }
                }

                if (ctrl.Name.Equals("tabPageSametime"))
                {

                    if (!config.UI.SAMETIME)
                    {
                        toHide.Add(ctrl);
                    }
                    else
                    {
                        appConfig.add(Defaults.APLICATION.SAMETIME);

                        string provider = Environment.ExpandEnvironmentVariables("%APPDATA%");
                        string path = provider + "\\Siemens\\Fusion\\Sametime";
                        SametimeLog4j stl = new SametimeLog4j(path);
                        log4JControlSametime.setConfiguration(stl);
                    }
                }

                if (ctrl.Name.Equals("tabPageTeamcenter"))
                {

                    if (!config.UI.TEAMCENTER)
                    {
                        toHide.Add(ctrl);
                    }
                    else
                    {
                        appConfig.add(Defaults.APLICATION.TEAMCENTER);

                        string provider = Environment.ExpandEnvironmentVariables("%APPDATA%");
                        string path = provider + "\\Siemens\\Fusion\\Teamcenter";
                        TeamcenterLog4j tl = new TeamcenterLog4j(path);
                        log4JControlTeamcenter.setConfiguration(tl);
                    }
                }


                if (ctrl.Name.Equals("tabPageLync"))
                {

                    if (!config.UI.LYNC || !LyncConfiguration.getInstance().isInstalled())
                    {
                        toHide.Add(ctrl);
                    }
                    else
                    {
                        appConfig.add(Defaults.APLICATION.LYNC);

                        string lyncPath = LyncConfiguration.getInstance().getApplicationPath();
                        LyncLog4j lyncLog4j = new LyncLog4j(lyncPath);
                        log4JControlLync.setConfiguration(lyncLog4j);

                        log4JControlLync.setTextLoogingFile(LyncConfiguration.getInstance().getLoggingFile());

                        // The Lync tab comes after the MOC tab in the Controls order set in
                        // InitializeComponent. When both are shown, the configuration set here on
                        // mocLog4JControl is the one that remains.
                        MOCLog4j mocLog4j = new MOCLog4j(lyncPath);
                        mocLog4JControl.setConfiguration(mocLog4j);
                    }
                }

                if (ctrl.Name.Equals("tabExtensions"))
                {

                    if (!IsExtensionInstalled())
                    {
                        toHide.Add(ctrl);
                        log4_Control_Ext = null;
                    }
                    else
                    {
                        traceUIList.Add(log4_Control_Ext);
                        appConfig.add(Defaults.APLICATION.EXTENSIONS);
                    }
                }
            }

            // A second pass, so HasOutlook is final whatever position the Outlook tab has. The
            // persona-menu and smart-tag tabs stay only when their XML file exists under %APPDATA%
            // and the Outlook tab is shown. The single & evaluates File.Exists in every case.
            foreach (Control ctrl in tabControlTraceProxy.Controls)
            {
                if (ctrl.Name.Equals("tabPagePersonaMenu"))
                {
                    string provider = Environment.GetEnvironmentVariable("APPDATA");
                    provider += "\\Siemens\\Fusion\\Outlook\\log4net_personaMenu.xml";
                    if (File.Exists(provider) & HasOutlook)
                    {

                    }
                    else
                    {
                        toHide.Add(ctrl);
                    }
                }
                if (ctrl.Name.Equals("tabPageSmartTags"))
                {
                    string provider = Environment.GetEnvironmentVariable("APPDATA");
                    provider += "\\Siemens\\Fusion\\Outlook\\log4net_smartTag.xml";
                    if (File.Exists(provider) & HasOutlook)
                    {

                    }
                    else
                    {
                        toHide.Add(ctrl);
                    }
                }
            }

            // Controls.Remove does not dispose the tabs. The fields still point at their controls
            // unless they were set to null above.
            foreach (Control ctrl in toHide)
            {
                tabControlTraceProxy.Controls.Remove(ctrl);
            }

            // initTraceOnOffButton reads bstrC20_Control_ODC, so it runs after the pruning and
            // after init has assigned that control's Configuration.
            showTraceOverviewItems();

            if (bstrC20_Control_ODC != null)
                initTraceOnOffButton();

            InitializeDumpButtonWatcher();
        }

        // <summary>
        // watch the defined dump folder and modify the collection button for "collect ODC dump data"
        // </summary>
        private void InitializeDumpButtonWatcher()
        {
            try
            {
                LogCollector logCollector = new LogCollector(this as Form);
                bDumpFileProviderExist = logCollector.containTargetCollection("dump");
                // The watcher is set up only when the collector config has a "dump" target and the
                // registry names a dump folder. The handler is also called once directly after
                // this block, because the watcher reports only later changes. With no provider or
                // no folder, that call hides both dump buttons.
                if (bDumpFileProviderExist)
                {
                    //watch the target directory
                    dumpFolder = string.IsNullOrEmpty(getDumpPath()) ? string.Empty : getDumpPath();
                    if (!string.IsNullOrEmpty(dumpFolder))
                    {
                        DirectoryInfo folderInfo = new DirectoryInfo(dumpFolder);
                        // FileSystemWatcher throws for a directory that does not exist, so the
                        // folder is created first.
                        if (!folderInfo.Exists)
                        {
                            folderInfo.Create();
                        }

                        FileSystemWatcher watcher = new FileSystemWatcher(dumpFolder);
                        watcher.EnableRaisingEvents = true;
                        watcher.Changed += FileSystemWatcher_Changed;
                        watcher.Created += FileSystemWatcher_Changed;
                        watcher.Deleted += FileSystemWatcher_Changed;
                    }
                }

                //update the button state
                FileSystemWatcher_Changed(this, new FileSystemEventArgs(WatcherChangeTypes.Changed, dumpFolder, string.Empty));
            }
            catch (Exception e)
            {
                errorMsg("unexpected exception during InitializeDumpButtonWatcher:", e);
            }
        }

        // <summary>
        // change the button text and disable/enable corresponding button
        // </summary>
        private void FileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Watcher events arrive on a thread-pool thread. Invoke runs the handler again on the
            // UI thread and blocks until it finishes.
            if (InvokeRequired)
            {
                Invoke(new FileSystemEventHandler(FileSystemWatcher_Changed), new object[] { sender, e });
            }
            else
            {
                // Visible shows whether dumps can exist at all; Enabled shows whether a file is in
                // the folder now. Only files directly in dumpFolder count, not files in
                // subfolders.
                bool providerExist = (bDumpFileProviderExist) && (!string.IsNullOrEmpty(dumpFolder));
                bool dumpFileExist = (providerExist) && (Directory.GetFiles(dumpFolder).Length > 0);

                deleteDumpButton.Visible = providerExist;
                TabButton_CollectDump.Visible = providerExist;
                deleteDumpButton.Enabled = dumpFileExist;
                TabButton_CollectDump.Enabled = dumpFileExist;
            }
        }

        public void initTraceOnOffButton()
        {
            // The control receives the button, so it can reflect its trace state in it.
            bstrC20_Control_ODC.TraceButton = trace_on_off;
            // The initial button state comes from the registry-backed ODC configuration.
            trace_on_off.Checked = bstrC20_Control_ODC.Configuration.isTraceOn();
            if (trace_on_off.Checked)
            {
                trace_on_off.Text = "Trace is On";
                trace_on_off.ForeColor = Color.Green;
            }
            else
            {
                trace_on_off.Text = "Trace is Off";
                trace_on_off.ForeColor = Color.Red;
            }
        }

        public static IStatusLineHandler getStatusLineHandler()
        {
            return statusLine;
        }

        // <summary>
        // collect trace data
        // </summary>
        private void collectDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogCollector logCollector = new LogCollector(this as Form);
            logCollector.collectLogData();
        }

        // <summary>
        // deleteLogDataToolStripMenuItem_Click
        // </summary>
        private void deleteLogDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogRemover logRemover = new LogRemover();
            logRemover.deleteLogData_better(this);
        }

        private void deleteDumpDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogRemover logRemover = new LogRemover();
            logRemover.deleteDumpData(this);
        }

        // <summary>
        // close the Form
        // </summary>
        private void toolStripMenuItem_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void menuItem_UpdateFoldersConfigFile()
        {
            // rootLogPath is used only when the ODC configuration returns null; an empty string is
            // kept as it is.
            string provider = getODCPath();

            if (provider == null)
            {
                provider = rootLogPath;
            }

            provider = provider.ToLower();


            // Strips the trailing ODC folder so that the provider points at its parent. With the
            // first suffix, "\odc\" is cut off including its leading backslash, so the result has
            // no trailing separator. With the second, i + 1 keeps that backslash. From here on the
            // path is lower-case, and it is stored that way.
            if (provider.EndsWith("\\siemens\\odc\\"))
            {
                int i = provider.LastIndexOf("\\odc");
                if (i > 0)
                {
                    provider = provider.Substring(0, i);
                }
            }
            if (provider.EndsWith("\\elmerio\\odc\\"))
            {
                int i = provider.LastIndexOf("\\odc\\");
                if (i > 0)
                {
                    provider = provider.Substring(0, i + 1);
                }
            }

            setStatusLabel("Entry menuItem_UpdateFoldersConfigFile...");
            // Only the first provider labelled "All trace data ALLUSERSPROFILE" whose path differs
            // is rewritten. It is then pinned to this absolute path with Root IGNORE. With Root 0
            // the stored File value is checked with Contains instead of being resolved and
            // compared for equality.
            foreach (OCDIAG.Data.Provider p in config.Providers)
            {
                
                if (p.Label != null)
                    if (p.Label.Equals("All trace data ALLUSERSPROFILE"))
                    {
                        if (p.ProviderFile.Root != 0)
                        {
                            // Double backslashes from joining root and file are collapsed before
                            // comparing, e.g. "c:\temp\" + "\x" gives "c:\temp\\x", which becomes
                            // "c:\temp\x".
                            string str = OCDIAG.Data.Root.getPath(p.ProviderFile.Root) + p.ProviderFile.File;
                            str = str.Replace("\\\\", "\\");
                            str = str.ToLower();
                            if (!str.Equals(provider))
                            {
                                p.ProviderFile.File = provider;
                                p.ProviderFile.Root = OCDIAG.Data.Root.Folder.IGNORE;
                                break;
                            }
                        }
                        else
                        {
                            string str = provider.ToLower();
                            if (!p.ProviderFile.File.Contains(str))
                            {
                                p.ProviderFile.File = provider;
                                p.ProviderFile.Root = OCDIAG.Data.Root.Folder.IGNORE;
                                break;
                            }
                        }
                    }
            }
            // Written even when no provider was changed.
            ConfigurationFactory.writeConfiguration();
        }

        // <summary>
        // Change the Trace root folder.
        // </summary>
        private void menuItem_ChangeTraceRootFolder_Click(object sender, EventArgs e)
        {
            setStatusLabel("Change Trace folder...");
            ChangeRootFolderDialog changeRootFolderDialog = new ChangeRootFolderDialog();
            if (changeRootFolderDialog.changeRootFolderForLogFiles())
            {
                // Copies the machine-wide trace keys into HKCU first, so they exist there before
                // the controls below change them.
                CorrectRegistryKeys();

                rootLogPath = changeRootFolderDialog.getSelectedPath();
                // The chosen folder is stored as an absolute path with Root IGNORE. The
                // ALLUSERSPROFILE provider is switched to TRACEROOT with an empty file, so it
                // follows this root.
                config.Common.CurrentTraceRoot.Root = OCDIAG.Data.Root.Folder.IGNORE;
                config.Common.CurrentTraceRoot.File = rootLogPath;

                foreach (OCDIAG.Data.Provider p in config.Providers)
                {
                    if (p.Label != null)
                        if (p.Label.Equals("All trace data ALLUSERSPROFILE"))
                        {
                            p.ProviderFile.File = "";
                            p.ProviderFile.Root = OCDIAG.Data.Root.Folder.TRACEROOT;
                            break;
                        }
                }

                ConfigurationFactory.writeConfiguration();

                // The text box shows the folder as chosen, while rootLogPath gets the subfolder
                // appended. "D:\Logs" gets a separator plus the subfolder name; "D:\" gets only
                // the name, because it already ends in a backslash.
                rootPathTextBox.Text = rootLogPath;
                if (rootLogPath.EndsWith("\\"))
                    rootLogPath += "Elmerio";
                else
                    rootLogPath += "\\Elmerio";

                // Korrekturen
                SetFilePaths sfp = new SetFilePaths(false);
                // SetFilePaths stores the new root, and every per-application path below is read
                // back from it. So this call must come before them.
                sfp.setCurrentTraceRoot(rootLogPath);
                TraceConfigurationInformer.getInstance().traceRootChanged();

                if ((bstrC20_Control_ODC != null) && (config.UI.ODC))
                {
                    bstrC20_Control_ODC.Configuration.setTracePath(sfp.getTracePath(Defaults.APLICATION.ODC));
                    bstrC20_Control_ODC.traceRootChanged();
                }

                if ((log4NetControlExecutor != null) && (config.UI.EXECUTOR))
                {
                    string path = sfp.getTracePath(Defaults.APLICATION.EXECUTOR);
                    path += "executor.log";
                    log4NetControlExecutor.traceRootChanged(path);
                }

                if ((log4NetControlOLK != null) && (config.UI.OLK))
                {
                    string loggingPath = sfp.getTracePath(Defaults.APLICATION.OLK);
                    String logFilePath = loggingPath + "fusionplugin.log";
                    log4NetControlOLK.traceRootChanged(logFilePath);

                    String loggingPathj = sfp.getTracePath(Defaults.APLICATION.OLKJ);
                    if (olkLog4j != null)
                        olkLog4j.setLoggingPath(loggingPathj);
                }

                if ((log4NetControlLync != null) && (config.UI.LYNC))
                {
                    string logFilePath = sfp.getTracePath(Defaults.APLICATION.LYNC);
                    logFilePath += "lync.log.xml";
                    log4NetControlLync.traceRootChanged(logFilePath);
                }

                if ((lotusNotesLoggingControl != null) && (config.UI.NOTES))
                {
                    string lnPath = sfp.getTracePath(Defaults.APLICATION.NOTES);

                    lotusNotesLoggingControl.traceRootChanged(lnPath);
                }

                if ((log4JControlLync != null) && (config.UI.LYNC))
                {
                    string tPath = sfp.getTracePath(Defaults.APLICATION.MOC);
                    tPath += "ucs-sdk.log";
                    LyncConfiguration.getInstance().setLoggingFile(tPath);
                    log4JControlLync.setTextLoogingFile(LyncConfiguration.getInstance().getLoggingFile());
                }

                if ((mocLog4JControl != null) && (config.UI.MOC))
                {
                    string mPath = sfp.getTracePath(Defaults.APLICATION.MOC);
                    mPath += "ucs-sdk.log";
                    LyncConfiguration.getInstance().setLoggingFile(mPath);
                    mocLog4JControl.traceRootChanged(mPath);
                    mocLog4JControl.setTextLoogingFile(LyncConfiguration.getInstance().getLoggingFile());
                }

                // The persona-menu and smart-tag paths are both derived from the OLK trace path.
                if (log4NetControlPersonaMenu != null)
                {
                    string loggingPath = sfp.getTracePath(Defaults.APLICATION.OLK);
                    String fPath = loggingPath + "smartTag.log.xml";
                    log4NetControlPersonaMenu.traceRootChanged(fPath);
                }

                if (log4NetControlSmartTags != null)
                {
                    string loggingPath = sfp.getTracePath(Defaults.APLICATION.OLK);
                    String fPath = loggingPath + "smartTag.log.xml";
                    log4NetControlSmartTags.traceRootChanged(fPath);
                }

                if (log4_Control_Ext != null)
                {
                    log4_Control_Ext.Configuration.setTracePath(sfp.getTracePath(Defaults.APLICATION.EXTENSIONS));
                    log4_Control_Ext.traceRootChanged();
                }

                MessageBox.Show(
                    "\nThe folder trace settings are adjusted!\n\n" + "Current trace folder is: " + rootLogPath + "\n\n" + PLEASE_RESTART, 
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);

                setStatusLabel("Change Trace folder done");
            }
        }

        private void setRootLogPath(String raw_path)
        {
            

            // Cuts at the last "\Elmerio" and re-adds it, dropping anything after it such as a
            // trailing ODC subfolder. The search is case-sensitive, so a lower-case spelling, no
            // match, or a match at index 0 leaves the path as it is.
            int i = raw_path.LastIndexOf("\\Elmerio");
            string path;
            if (i > 0)
            {
                path = raw_path.Substring(0, i) + "\\Elmerio";
            }
            else
            {
                path = raw_path;
            }
            rootLogPath = path;

            // The text box shows the lowered, shortened form from getRootLogPath, not rootLogPath
            // itself.
            rootPathTextBox.Text = getRootLogPath(rootLogPath);
        }

        private String getRootLogPath(String path)
        {
            // Removes the first occurrence of the 10-character suffix or, failing that, the
            // 12-character one from the lower-cased path. A path ending in the 10-character suffix
            // plus "\" is left with only its trailing backslash after the parent folder, e.g.
            // "c:\temp\" when the suffix follows "c:\temp".
            path = path.ToLower();

            if (path.Contains("\\elmerio\\odc"))
            {
                int i = path.IndexOf("\\elmerio\\odc");
                path = path.Remove(i, 10);
            }
            else if (path.Contains("\\siemens\\odc"))
            {
                int i = path.IndexOf("\\siemens\\odc");
                path = path.Remove(i, 12);
            }

            return path;
        }

        // <summary>
        // Change (On/Off) the trace activation state
        // </summary>
        private void menuItem_TraceOnOff_Click(object sender, EventArgs e)
        {
            try
            {
                ApplicationChoose aOlk = null;

                ApplicationChoose aODC = null;
                if (config.UI.ODC)
                {
                    if (bstrC20_Control_ODC != null)
                    {
                        aODC = new ApplicationChoose(true, bstrC20_Control_ODC.isTraceOn());
                    }
                }

                ApplicationChoose aVSTO = null;
                if (config.UI.VSTO)
                {
                    if (vsto_Control != null)
                    {
                        aVSTO = new ApplicationChoose(true, vsto_Control.isTraceOn());
                    }
                }

                ApplicationChoose aMOC = null;

                ApplicationChoose aNotes = null;

                ApplicationChoose aLYNC = null;

                ApplicationChoose aExecutor = null;

                ApplicationChoose aProxy = null;

                ApplicationChoose aExtensions = null;
                if (IsExtensionInstalled())
                {
                    if (log4_Control_Ext != null)
                    {
                        aExtensions = new ApplicationChoose(true, log4_Control_Ext.isTraceOn());
                    }
                }

                ApplicationChooser an = new ApplicationChooser(aODC, aOlk, aNotes, aVSTO, aMOC, aLYNC, aExecutor, aProxy, aExtensions, "\nWhich application shall activate/deactivate his trace ? \n\n Please select the appropriate application !");
                an.Activate();
                an.ShowDialog();
                // After the modal dialog closes, the form is brought to the front and repainted
                // before the slow registry work starts.
                if (an.DialogResult.Equals(System.Windows.Forms.DialogResult.Yes))
                {
                    this.BringToFront();
                    this.Refresh();

                    this.Cursor = Cursors.WaitCursor;

                    setStatusLabel("Trace On/Off...");

                    if (bstrC20_Control_ODC != null)

                        bstrC20_Control_ODC.traceOnOff(an.isODCSelected());

                    if (UC_Logging_Control_ODC != null)
                        UC_Logging_Control_ODC.traceOnOff(an.isODCSelected());

                    if (lotusNotesLoggingControl != null)
                        lotusNotesLoggingControl.traceOnOff(an.isNotesSelected());

                    if (vsto_Control != null)
                        vsto_Control.traceOnOff(an.isVSTOSelected());

                    setStatusLabel("Trace On/Off was successful");

                    String message = "\nTrace On/Off was successful!\n\n";
                    message += PLEASE_RESTART;

                    MessageBox.Show(message, TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                errorMsg("unexpected exception during defaultTraceOnToolStripMenuItem_Click", ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        // <summary>
        // Set the default trace configuration except the trace-path
        // the current path (all files) will moved to the new path
        // </summary>
        private void menuItem_setDefaultTraceSettings_Click(object sender, EventArgs e)
        {
            
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("Default trace settings...");
                log.Debug("Default trace settings..");

                string bstrPath = @"SOFTWARE\Siemens\PridaLor\Trace";
                
                if (TypeOUC)
                    bstrPath = @"SOFTWARE\Elmerio\PridaLor\Trace";
                else if (TypeVDI)
                    bstrPath = @"SOFTWARE\Siemens\Softphone\Trace";

                log.Debug("Default trace settings..CorrectRegistryKeys");
                // Copies the machine-wide keys into HKCU before PathFile is written there below.
                CorrectRegistryKeys();

                SetFilePaths sfp = new SetFilePaths(true);
                RegistryUtils registryHKCU = new RegistryUtils("CurrentUser");
                RegistryUtils registryHKLM = new RegistryUtils("LocalMachine");
                // The default root is a subfolder of %TEMP%. The text box shows only %TEMP%, in
                // line with the display rule used when the folder is changed.
                String path = Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio";
                log.Debug("Default trace settings..setCurrentTraceRoot");
                sfp.setCurrentTraceRoot(path);
                rootLogPath = path;
                rootPathTextBox.Text = Environment.GetEnvironmentVariable("TEMP");

                // The current root is reset to the configured default, and the ALLUSERSPROFILE
                // provider to TEMP plus the fixed subfolder.
                config.Common.CurrentTraceRoot.Root = config.Common.DefaultTraceRoot.Root;
                config.Common.CurrentTraceRoot.File = config.Common.DefaultTraceRoot.File;

                log.Debug("Default trace settings..set the cfg provider - All trace data ALLUSERSPROFILE");
                foreach (OCDIAG.Data.Provider p in config.Providers)
                {
                    if (p.Label != null)
                        if (p.Label.Equals("All trace data ALLUSERSPROFILE"))
                        {
                            p.ProviderFile.Root = OCDIAG.Data.Root.Folder.TEMP;
                            p.ProviderFile.File = "\\Elmerio";
                            break;
                        }
                }

                log.Debug("Default trace settings..writeConfiguration");
                ConfigurationFactory.writeConfiguration();
                ConfigurationFactory.writeConfiguration();

                log.Debug("Default trace settings..traceRootChanged");
                TraceConfigurationInformer.getInstance().traceRootChanged();

                TraceConfigurationInformer.getInstance().refreshContent();

                log.Debug("Default trace settings..bstrC20_Control_ODC");
                if (bstrC20_Control_ODC != null)
                {
                    // PathFile is written under HKCU with the default root. CorrectRegistryKeys
                    // above made sure the key exists there.
                    registryHKCU.Write(bstrPath, "PathFile", path, true);
                    bstrC20_Control_ODC.Configuration.setTracePath(sfp.getTracePath(Defaults.APLICATION.ODC));
                }

                log.Debug("Default trace settings..log4_Control_Ext");
                if (log4_Control_Ext != null)
                {
                    // The trailing folder depends on the log type, and only the old type gets its
                    // PathFile written to the registry here.
                    Boolean noRecomposite = isOldLogTypeOLKExtensions();
                    string path_ext_tracefolder;

                    path_ext_tracefolder = Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio\\";
                    path_ext_tracefolder += noRecomposite ? "extensions\\" : "pridalor.outlook.extensions\\";

                    string traceKeyName = noRecomposite ? @"SOFTWARE\Siemens\OptiClient\Trace" : @"Software\Elmerio\Logging\PridaLor.Outlook.Extensions";
                    if (noRecomposite)
                    {
                        registryHKCU.Write(traceKeyName, "PathFile", path_ext_tracefolder, true);
                        log4_Control_Ext.Configuration.setTracePath(sfp.getTracePath(Defaults.APLICATION.EXTENSIONS));
                    }
                    
                }

                log.Debug("Default trace settings..log4NetControlExecutor");
                if (log4NetControlExecutor != null)
                {
                    // These default file locations are fixed under %TEMP% and do not go through
                    // sfp.
                    string logFilePath = Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio\\EXECUTOR\\executor.log";
                    log4NetControlExecutor.traceRootChanged(logFilePath);
                }

                log.Debug("Default trace settings..log4NetControlOLK");
                if (log4NetControlOLK != null)
                {
                    String logFilePath = Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio\\outlook.fusion\\fusionplugin.log";
                    log4NetControlOLK.traceRootChanged(logFilePath);

                    String loggingPath = Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio\\fusionPlugin\\ucs-plugin.log";
                    if (olkLog4j != null)
                        olkLog4j.setLoggingPath(loggingPath);
                }

                log.Debug("Default trace settings..log4NetControlPersonaMenu");
                if (log4NetControlPersonaMenu != null)
                {
                    string logFilePath = Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio\\OUTLOOK\\smartTag.log.xml";
                    log4NetControlPersonaMenu.traceRootChanged(logFilePath);
                }

                log.Debug("Default trace settings..log4NetControlSmartTags");
                if (log4NetControlSmartTags != null)
                {
                    string logFilePath = Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio\\OUTLOOK\\smartTag.log.xml";
                    log4NetControlSmartTags.traceRootChanged(logFilePath);
                }

                log.Debug("Default trace settings..log4NetControlLync");
                if (log4NetControlLync != null)
                {
                    string logFilePath = Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio\\Lync\\lync.log.xml";
                    log4NetControlLync.traceRootChanged(logFilePath);
                }

                log.Debug("Default trace settings..lotusNotesLoggingControl");
                if (lotusNotesLoggingControl != null)
                {
                    string lnPath = Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio\\notes\\";

                    lotusNotesLoggingControl.traceRootChanged(lnPath);
                }

                log.Debug("Default trace settings..log4JControlLync");
                if (log4JControlLync != null)
                {
                    string lPath = Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio\\moc\\ucs-sdk.log";
                    LyncConfiguration.getInstance().setLoggingFile(lPath);
                    log4JControlLync.setTextLoogingFile(LyncConfiguration.getInstance().getLoggingFile());

                }

                log.Debug("Default trace settings..mocLog4JControl");
                if (mocLog4JControl != null)
                {
                    string cPath = Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio\\moc\\ucs-sdk.log";
                    LyncConfiguration.getInstance().setLoggingFile(cPath);
                    mocLog4JControl.setTextLoogingFile(LyncConfiguration.getInstance().getLoggingFile());

                }


                log.Debug("Default trace settings..setDefaultTraceSettings");
                TraceConfigurationInformer.getInstance().setDefaultTraceSettings();

                setStatusLabel("Default trace settings adjusted!");

                sfp = new SetFilePaths(false);

                updateTraceOverview();

                // Setting Checked updates the text through CheckedChanged but does not raise
                // Click, so no further trace settings are written.
                trace_on_off.Checked = false;
                MessageBox.Show(
                    "\nThe default trace settings are adjusted!\n\n" + "Current trace folder is: " + sfp.getCurrentTraceRoot() + "\n\n" + PLEASE_RESTART,
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                errorMsg("Default trace settings...", ex);
            }
            finally
            {
                clearStatusLabel();

                this.Cursor = Cursors.Default;
            }
        }

        // <summary>
        // get the current system task list
        // </summary>
        private void taskListtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            string message = "catch task list";
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                IDataProvider taskDataProvider = new TaskDataProvider(null, null, "System tasklist data", true, "", null);
                string infoText = taskDataProvider.provideInfoAsText();
                ShowTextForm textForm = new ShowTextForm("task list", infoText);
                textForm.Activate();
                textForm.Show(this);
            }
            catch (Exception ex)
            {
                errorMsg("unexpected exception during " + message, ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                clearStatusLabel();
            }
        }

        // <summary>
        // catch the available windows system environment data
        // </summary>
        private void systemEnvironmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("catch the system environment data");

                EnviromentUtils eu = new EnviromentUtils(this);
                SortedList<string, string> list = eu.getEnvironmentList();
                TabForm textForm = new TabForm("system environment", list);
                textForm.Activate();
                textForm.Show(this);
            }
            catch (Exception ex)
            {
                log.Error("unexpected exception during systemEnvironmentToolStripMenuItem_Click ", ex);
            }
            finally
            {
                clearStatusLabel();

                this.Cursor = Cursors.Default;
            }
        }

        // <summary>
        // get the network configuration
        // </summary>
        private void networkConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string message = "catch network configuration";
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                IDataProvider networkDataProvider = new NetworkDataProvider(null, null, "System network data", true, "", null);
                string infoText = networkDataProvider.provideInfoAsText();
                ShowTextForm textForm = new ShowTextForm("network configuration", infoText);
                textForm.Activate();
                textForm.Show(this);
            }
            catch (Exception ex)
            {
                errorMsg("unexpected exception during " + message, ex);
            }
            finally
            {
                clearStatusLabel();

                this.Cursor = Cursors.Default;
            }
        }

        // <summary>
        // Check regkey and subkey on HKey_Current_User
        // true -> current user 
        // false -> local machine
        // </summary>
        public static Boolean IsCurrentUser(string regkey, string subkey)
        {
            // Defaults to true, so a value found in neither hive, or a registry error, counts as
            // current user. CorrectRegistryKeys then copies nothing in that case.
            Boolean res = true;
            try
            {
                RegistryUtils registryHKCU = new RegistryUtils("CurrentUser");
                RegistryUtils registryHKLM = new RegistryUtils("LocalMachine");
                if (registryHKCU.checkIfSubKeyExist(regkey, subkey))
                    res = true;
                else if (registryHKLM.checkIfSubKeyExist(regkey, subkey))
                    res = false;
            }
            catch (Exception e)
            {
                log.Error("unexpected exception during IsODCLocalUser ", e);
            }
            return res;

        }
        // <summary>
        // show the ODC registry data
        // </summary>
        private void oDCRegistryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("catch the ODC registry data");

    
                RegistryUtils registryHandler;
                string bstrPath = @"SOFTWARE\Siemens\PridaLor\Trace";
                string msiPath = @"SOFTWARE\Siemens\PridaLor";
                if (TypeOUC)
                {
                    msiPath = @"SOFTWARE\Elmerio\PridaLor";
                    bstrPath = @"SOFTWARE\Elmerio\PridaLor\Trace";
                }
                else if (TypeVDI)
                {
                    msiPath = @"SOFTWARE\Siemens\Softphone";
                    bstrPath = @"SOFTWARE\Siemens\Softphone\Trace";
                }
                Boolean isHKCU = IsCurrentUser(bstrPath, "WriteToFile");

                if (isHKCU)
                    registryHandler = new RegistryUtils("CurrentUser");
                else
                    registryHandler = new RegistryUtils("LocalMachine");

                // Keys are read from the same hive that holds WriteToFile. If two keys become
                // equal once the msiPath prefix is removed, Add throws and the catch logs it
                // without showing a window.
                SortedList<string, string> oDCRegistryData = new SortedList<string, string>(registryHandler.getListForSubKey(msiPath));

                SortedList<string, string> oDCRegistryDataWithoutNodeName = new SortedList<string, string>();
                foreach (KeyValuePair<string, string> kvp in oDCRegistryData)
                {
                    string sNewKey = kvp.Key.Replace(msiPath + "\\", "");
                    oDCRegistryDataWithoutNodeName.Add(sNewKey, kvp.Value);
                }

                TabForm textForm = new TabForm("ODC registry data : HKCU\\" + msiPath, oDCRegistryDataWithoutNodeName);
                textForm.Activate();
                textForm.Show(this);
            }
            catch (Exception ex)
            {
                log.Error("unexpected exception during systemEnvironmentToolStripMenuItem_Click ", ex);
            }
            finally
            {
                clearStatusLabel();

                this.Cursor = Cursors.Default;
            }
        }

        // <summary>
        // show the Outlook disabled items from the registry
        // </summary>
        private void disabledItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("catch the ODC registry data");

                RegistryUtils registryHandler = new RegistryUtils("LocalMachine");

                SortedList<string, string> disabledItemsData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Office\11.0\Outlook\Resiliency\DisabledItems"));
                SortedList<string, string> disabledItemsData2 = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Office\12.0\Outlook\Resiliency\DisabledItems"));
                SortedList<string, string> disabledItemsDataAll = new SortedList<string, string>();
                // Entries from both versions' keys are merged. A name present under both makes Add
                // throw; the catch logs it and no window is shown.
                foreach (KeyValuePair<string, string> kvp in disabledItemsData)
                {
                    disabledItemsDataAll.Add(kvp.Key, kvp.Value);
                }
                foreach (KeyValuePair<string, string> kvp in disabledItemsData2)
                {
                    disabledItemsDataAll.Add(kvp.Key, kvp.Value);
                }

                if (disabledItemsDataAll.Count > 0)
                {
                    TabForm textForm = new TabForm("Outlook Disabled Items via Registry", disabledItemsDataAll);
                    textForm.Activate();
                    textForm.Show(this);
                }
                else
                {
                    MessageBox.Show("No disabled items found!", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                log.Error("unexpected exception during systemEnvironmentToolStripMenuItem_Click ", ex);
            }
            finally
            {
                clearStatusLabel();

                this.Cursor = Cursors.Default;
            }
        }

        // <summary>
        // show the Outlook addins registered in the registry
        // </summary>
        private void installedAddinsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("catch the ODC registry data");

                RegistryUtils registryHandler = new RegistryUtils("LocalMachine");

                SortedList<string, string> oDCRegistryData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Office\Outlook\Addins"));
                if (oDCRegistryData.Count > 0)
                {
                    TabForm textForm = new TabForm("Outlook Addins readout from registry", oDCRegistryData);
                    textForm.Activate();
                    textForm.Show(this);
                }
                else
                {
                    MessageBox.Show("No Outlook Addins found in registry!", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                log.Error("unexpected exception during systemEnvironmentToolStripMenuItem_Click ", ex);
            }
            finally
            {
                clearStatusLabel();

                this.Cursor = Cursors.Default;
            }
        }

        // <summary>
        // about box with version and change history information
        // </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox aboutBox = new AboutBox();
            aboutBox.Activate();
            aboutBox.ShowDialog();
        }

        // <summary>
        // show the detailed configuration GUI
        // </summary>
        private void showCurrentTraceConfig()
        {
            log.DebugEnterMethod();

            try
            {
                TraceConfigurationInformer.getInstance().refreshContent();
            }
            catch (Exception e)
            {
                log.Error("error", e);
            }
        }

        // <summary>
        // Aktualisiert die Trace Ausgabe nach Aktualisierung des Trace-Ordners.
        // Dabei wird der neue Pfad aus der Beschreibung ausgelesen.
        // </summary>
        public static void traceRootChanged()
        {
            // Static, so it relies on the status line handler set by the MainForm constructor.
            // getStatusLineHandler is null before any MainForm exists.
            try
            {
                TraceConfigurationInformer.getInstance().traceRootChanged();

                getStatusLineHandler().setStatusLabel("Trace folder is changed successfully!");

                SetFilePaths sfp = new SetFilePaths(false);

                MessageBox.Show(
                    "\nThe trace folder is changed successfully.\n\n" + "Current trace folder is: " + sfp.getCurrentTraceRoot() + "\n\n" + PLEASE_RESTART, 
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);                
            }
            catch (Exception e)
            {
                log.Error("error", e);
            }

        }

        /// <summary>
        /// ex may be null; only msg is shown then.
        /// </summary>
        private void errorMsg(string msg, Exception ex)
        {
            log.Error(msg, ex);
            string s = "";
            if (ex != null)
            {
                s = ex.Message;
            }
            MessageBox.Show("\n" + msg + "\n\n" + s, TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private const int STATUS_LABEL_MAX_LEN = 80;

        public void setStatusLabel(String label)
        {
            try
            {
                log.Info(label);

                // A label longer than 80 characters is cut to its first 76 characters plus "...",
                // giving 79 characters on screen. The full text is still logged.
                if (label.Length > STATUS_LABEL_MAX_LEN)
                {
                    label = label.Substring(0, STATUS_LABEL_MAX_LEN - 4);
                    label += "...";
                }

                this.toolStripStatusLabel.Text = label;
                this.statusStrip.Refresh();
            }
            catch (Exception e)
            {
                log.Error("unexpected exception during setStatusLabel for label: " + label, e);
            }

        }

        /// <summary>
        /// Resets the label to the product text, which depends on TypeOUC.
        /// </summary>
        public void clearStatusLabel()
        {
            if (TypeOUC)
                toolStripStatusLabel.Text = "PridaLor Add-ins";
            else
                toolStripStatusLabel.Text = "PridaLor Fusion";
            statusStrip.Refresh();
        }

        public void setOCIcon()
        {
            Icon = Resource.oc;
        }

        public void setSearchIcon()
        {
            Icon = Resource.magnifier;
        }

        private void lotusNotesLoggingControl_Load(object sender, EventArgs e)
        {
            log.Info("lotusNotesLoggingControl_Load...");
            // sender is the Notes logging control, as wired in InitializeComponent.
            LotusNotesLoggingControl lnlc = (LotusNotesLoggingControl)sender;
            if (LotusNotesConfiguration.getInstance().isInstalled())
            {
                LotusNotesLog4j lnLog4j = LotusNotesLog4j.getInstance();
                lnlc.refreshLotusNotesLoggingControl(lnLog4j, true);
            }
            else
            {
                lnlc.refreshLotusNotesLoggingControl(null, false);
            }

        }

        // <summary>
        // show the Lotus Notes registry data
        // </summary>
        private void LNInstallationMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("catch the Lotus Notes registry data");

                IDictionary<string, string> LNRegistryData = LotusNotesRegistry.getInstance().getParamList();
                SortedList<string, string> LNRegistryDataWithoutNodeName = new SortedList<string, string>();
                if (LNRegistryData != null)
                    foreach (KeyValuePair<string, string> kvp in LNRegistryData)
                {
                    // The prefix is removed so only the part below the key is shown. An exception
                    // here closes the action without any message.
                    string sNewKey = kvp.Key.Replace("Software\\Lotus\\Notes\\", "");
                    LNRegistryDataWithoutNodeName.Add(sNewKey, kvp.Value);
                }

                TabForm textForm = new TabForm("Lotus Notes registry data : CurrentUser\\Software\\Lotus\\Notes", LNRegistryDataWithoutNodeName);
                textForm.Activate();
                textForm.Show(this);
            }
            catch (Exception)
            {
            }
            finally
            {
                clearStatusLabel();

                this.Cursor = Cursors.Default;
            }
        }

        // <summary>
        // catch the current used plugin version
        // </summary>
        private void LNPluginMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("catch global Lotus Notes data");

                SortedList<string, string> ouLNData = new SortedList<string, string>();

                LotusNotesConfiguration lnc = LotusNotesConfiguration.getInstance();
                string pluginVersion = lnc.getPluginVersion();
                string notesVersion = lnc.getVersion();

                ouLNData.Add("Lotus Notes Version", notesVersion);
                ouLNData.Add("Lotus Notes Plugin Version", pluginVersion);
                TabForm textForm = new TabForm("Lotus Notes data : ", ouLNData);
                textForm.Activate();
                textForm.Show(this);
            }
            catch (Exception)
            {
            }
            finally
            {
                clearStatusLabel();

                this.Cursor = Cursors.Default;
            }
        }

        // <summary>
        // Adjust the trace configuration and make it consistent.
        // </summary>
        private void menuItem_adjustTraceSettings_Click(object sender, EventArgs e)
        {
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("Adjust trace settings...");

                CorrectRegistryKeys();

                SetFilePaths sfp = new SetFilePaths(false);
                string oldPath = sfp.getCurrentTraceRoot();
                Console.WriteLine(oldPath);

                // traceRootChanged shows a message box of its own before the one below.
                traceRootChanged();

                setStatusLabel("Trace settings are adjusted successfully!");

                sfp = new SetFilePaths(false);
                MessageBox.Show(
                    "\nThe trace settings are adjusted successfully.\n\n" + "Current trace folder is: " + sfp.getCurrentTraceRoot() + "\n\n" + PLEASE_RESTART, 
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                errorMsg("Unexpected exception during call registryHandler.DeleteSubKeyTree", ex);
            }
            finally
            {
                clearStatusLabel();
                this.Cursor = Cursors.Default;
            }
        }

        // <summary>
        // Configuration of the application dependencies
        // </summary>
        private void configurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ApplicationChoose aOlk = new ApplicationChoose(true, config.UI.OLK);

            ApplicationChoose aODC = new ApplicationChoose(true, config.UI.ODC);

            ApplicationChoose aVSTO = new ApplicationChoose(true, config.UI.VSTO);

            ApplicationChoose aNotes = new ApplicationChoose(true, config.UI.NOTES);

            ApplicationChoose aMOC = new ApplicationChoose(true, config.UI.MOC);

            ApplicationChoose aLYNC = new ApplicationChoose(true, config.UI.LYNC);

            ApplicationChoose aExecutor = new ApplicationChoose(true, config.UI.EXECUTOR);

            ApplicationChoose aProxy = new ApplicationChoose(true, config.UI.PROXY);

            ApplicationChoose aExtensions = new ApplicationChoose(true, config.UI.EXTENSIONS);

            ApplicationChooser an = new ApplicationChooser(aODC, aOlk, aNotes, aVSTO, aMOC, aLYNC, aExecutor, aProxy, aExtensions, "\nWhich application shall be in focus ? \n\n Please select the appropriate application !");
            an.Activate();
            an.ShowDialog();
            if (an.DialogResult.Equals(System.Windows.Forms.DialogResult.Yes))
            {                
                // Only the in-memory config.UI flags change here. Tabs are added or removed only
                // by customizeUI during construction, so the visible tabs stay as they are.
                if (an.isNotesSelected())
                {
                    config.UI.NOTES = true;
                }
                else
                {
                    config.UI.NOTES = false;
                }
                if (an.isODCSelected())
                {
                    config.UI.ODC = true;
                }
                else
                {
                    config.UI.ODC = false;
                }
                if (an.isOLKSelected())
                {
                    config.UI.OLK = true;
                }
                else
                {
                    config.UI.OLK = false;
                }
                if (an.isVSTOSelected())
                {
                    config.UI.VSTO = true;
                }
                else
                {
                    config.UI.VSTO = false;
                }
                config.UI.MOC = an.isMOCSelected();
                config.UI.LYNC = an.isLYNCSelected();
                config.UI.EXECUTOR = an.isEXECUTORSelected();
                config.UI.PROXY = an.isPROXYSelected();
            }
        }

        private void TraceMonitor_Closed(object sender, FormClosedEventArgs e)
        {
            Console.WriteLine("TraceMonitor_Closed");
            traceMonitor = null;
        }

        /// <summary>
        /// Only one TraceMonitor is open at a time. Its FormClosed handler clears the field, so the
        /// menu can open a new one afterwards.
        /// </summary>
        private void monitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (traceMonitor == null)
            {
                traceMonitor = new TraceMonitor();
                traceMonitor.FormClosed += TraceMonitor_Closed;
                traceMonitor.Activate();
                traceMonitor.Show(this);
            }
        }

        public System.Windows.Forms.TabPage getActiveTabPage()
        {
            System.Windows.Forms.TabPage tp = tabControl.SelectedTab;
            // The check relies on mainTab's caption "Diagnosis Data"; renaming that tab changes
            // the result. While that tab is selected, the selected inner trace tab is returned
            // instead.
            if (tp.Text.Equals("Diagnosis Data"))
            {
                tp = tabControlTraceProxy.SelectedTab;
            }

            return tp;
        }
        private void Menu_Overview_Click(object sender, EventArgs e)
        {
            Overview overview = new Overview();
            overview.Activate();
            overview.ShowDialog();
        }


        // <summary>
        // collect trace data
        // </summary>
        private void TabButton_CollectData_Click(object sender, EventArgs e)
        {
            // The provider paths are refreshed and written before collecting, so the collector
            // reads the current trace folder. The command-line collect mode also comes through
            // here.
            menuItem_UpdateFoldersConfigFile();

            LogCollector logCollector = new LogCollector(this as Form);
            logCollector.collectLogData();
        }

        // <summary>
        // collect memory Dump data
        // </summary>
        private void TabButton_CollectDump_Click(object sender, EventArgs e)
        {
            // Same refresh as for log data, then the collector runs for the "dump" target only.
            menuItem_UpdateFoldersConfigFile();

            LogCollector logCollector = new LogCollector(this as Form, "dump");
            logCollector.collectLogData();
        }

        private void showTraceOverviewItems()
        {
            ApplicationConfiguration appConfig = ApplicationConfiguration.getInstance();

            updateTraceOverview();
        }

        public void updateTraceOverview()
        {
            
        }

        // <summary>
        // Click on the "Set default trace setting" button
        // </summary>
        private void traceOverview_SetDefaultButton_Click(object sender, EventArgs e)
        {
            menuItem_setDefaultTraceSettings_Click(sender, e);
        }

        /// <summary>
        /// Keys already in baseList keep their first value, because the exception from a duplicate
        /// Add is swallowed per key. A null list on either side leaves baseList unchanged.
        /// </summary>
        private void add(SortedList<string, string> baseList, SortedList<string, string> toAdd)
        {
            if (baseList == null)
            {
                return;
            }

            if (toAdd == null)
            {
                return;
            }

            IList<string> keys = toAdd.Keys;
            IEnumerator<string> enumerator = keys.GetEnumerator();
            enumerator.MoveNext();
            while (enumerator.Current != null)
            {
                try
                {
                    string key = enumerator.Current;
                    string value;
                    toAdd.TryGetValue(key, out value);
                    baseList.Add(key, value);
                }
                catch (Exception)
                {
                }
                enumerator.MoveNext();
            }
        }

        // <summary>
        // Create the registry list
        // </summary>
        private void smartTagsMenuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("collecting Smart Tags registry data...");

                RegistryUtils registryHandler = new RegistryUtils("CurrentUser");

                SortedList<string, string> SmartTagsData = new SortedList<string, string>();
                SortedList<string, string> oneSortedListData = null;
                
                oneSortedListData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Office\Common\Smart Tag\Actions"));
                add(SmartTagsData, oneSortedListData);
                oneSortedListData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Office\Common\Smart Tag\Recognizers"));
                add(SmartTagsData, oneSortedListData);
                oneSortedListData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Office\Common\Smart Tag\Applications"));
                add(SmartTagsData, oneSortedListData);
                oneSortedListData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Internet Explorer\Smart Tag"));
                add(SmartTagsData, oneSortedListData);
                oneSortedListData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Office\11.0\Word\Options"));
                add(SmartTagsData, oneSortedListData);
                oneSortedListData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Office\11.0\Excel\Options"));
                add(SmartTagsData, oneSortedListData);
                oneSortedListData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Office\11.0\PowerPoint\Options"));
                add(SmartTagsData, oneSortedListData);

                // The HKCU lists were added first, so on equal names the HKCU value wins over the
                // HKLM one.
                registryHandler = new RegistryUtils("LocalMachine");
                
                oneSortedListData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Office\Common\Smart Tag\Actions"));
                add(SmartTagsData, oneSortedListData);
                oneSortedListData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Office\Common\Smart Tag\Recognizers"));
                add(SmartTagsData, oneSortedListData);
                oneSortedListData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\Microsoft\Office\Common\Smart Tag\Applications"));
                add(SmartTagsData, oneSortedListData);

                if (SmartTagsData.Count > 0)
                {
                    TabForm textForm = new TabForm("Microsoft Office Smart Tags...", SmartTagsData);
                    textForm.Activate();
                    textForm.Show(this);
                }
                else
                {
                    MessageBox.Show("No registry data found !", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                clearStatusLabel();

                this.Cursor = Cursors.Default;
            }
        }

        // <summary>
        // catch the available registry
        // </summary>
        private void executorRegistryMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("collecting Executor registry data...");

                RegistryUtils registryHandler = new RegistryUtils("LocalMachine");

                SortedList<string, string> ExecutorRegistryData = new SortedList<string, string>(registryHandler.getListForSubKey(@"Software\FusionExecutor"));
                if (ExecutorRegistryData.Count > 0)
                {

                    TabForm textForm = new TabForm("Executor registry data: HLM\\", ExecutorRegistryData);
                    textForm.Activate();
                    textForm.Show(this);
                }
                else
                {
                    MessageBox.Show("No registry data found !", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                clearStatusLabel();

                this.Cursor = Cursors.Default;
            }
        }

        // <summary>
        // catch the available registry
        // </summary>
        private void registryToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("catch the Outlook registry data");

                RegistryUtils registryHandler = new RegistryUtils("LocalMachine");

                SortedList<string, string> olkRegistryData = new SortedList<string, string>(registryHandler.getListForSubKey(@"SOFTWARE\Siemens\OptiClient"));
                SortedList<string, string> olkRegistryDataWithoutNodeName = new SortedList<string, string>();
                foreach (KeyValuePair<string, string> kvp in olkRegistryData)
                {
                    string sNewKey = kvp.Key.Replace("SOFTWARE\\Siemens\\OptiClient\\", "");
                    olkRegistryDataWithoutNodeName.Add(sNewKey, kvp.Value);
                }

                TabForm textForm = new TabForm("OLK registry data: HLM\\SOFTWARE\\Siemens\\OptiClient", olkRegistryDataWithoutNodeName);
                textForm.Activate();
                textForm.Show(this);
            }
            catch (Exception ex)
            {
                log.Error("unexpected exception during systemEnvironmentToolStripMenuItem_Click ", ex);
            }
            finally
            {
                clearStatusLabel();

                this.Cursor = Cursors.Default;
            }
        }

        // <summary>
        // Set the default trace configuration except the trace-path
        // the current path (all files) will moved to the new path
        // </summary>
        private void button_setDefaultTraceSetting_Click(object sender, EventArgs e)
        {
            menuItem_setDefaultTraceSettings_Click(sender, e);
        }

        // <summary>
        // catch the available registry
        // </summary>
        private void registryToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("catch the MOC registry data");

                RegistryUtils registryHandler = new RegistryUtils("LocalMachine");

                // The verbatim string keeps its doubled backslashes. So the prefix removed below
                // must be written with the same doubled separators, which the normal string "\\\\"
                // produces.
                IDictionary<string, string> mocRegistryData = registryHandler.getListForSubKey(@"SOFTWARE\\Siemens\\NorsaRio\\AppIntegration\\Moc");
                SortedList<string, string> mocRegistryDataWithoutNodeName = new SortedList<string, string>();
                if (mocRegistryData != null)
                    foreach (KeyValuePair<string, string> kvp in mocRegistryData)
                    {
                        string sNewKey = kvp.Key.Replace("SOFTWARE\\\\Siemens\\\\NorsaRio\\\\AppIntegration\\\\Moc\\", "");
                        mocRegistryDataWithoutNodeName.Add(sNewKey, kvp.Value);
                    }

                TabForm textForm = new TabForm("MOC registry data: HLM\\SOFTWARE\\\\Siemens\\\\NorsaRio\\\\AppIntegration\\\\Moc", mocRegistryDataWithoutNodeName);
                textForm.Activate();
                textForm.Show(this);
            }
            catch (Exception)
            {
            }
            finally
            {
                clearStatusLabel();

                this.Cursor = Cursors.Default;
            }
        }

        private void javaVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string message = "catch task list";
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                IDataProvider taskDataProvider = new JavaVersionProvider(null, null, "default java version", true, "", null);
                string infoText = taskDataProvider.provideInfoAsText();
                ShowTextForm textForm = new ShowTextForm("default java version", infoText);
                textForm.Activate();
                textForm.Show(this);
            }
            catch (Exception ex)
            {
                errorMsg("unexpected exception during " + message, ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                clearStatusLabel();
            }
        }

        private void tabControlTraceProxy_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        // <summary>
        // Open Help file in PDF Application: Help clicked
        // </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string helpfile = null;
            try
            {
                // CodeBase is a file URI; LocalPath turns it into a file system path, so the help
                // PDF is looked up next to the executable. Both failures are rethrown into the
                // outer catch, which logs them and shows one message.
                string thisExecutable = Assembly.GetExecutingAssembly().CodeBase;
                Uri CodeBase = new Uri(thisExecutable);
                var assemblyExecutablePath = CodeBase.LocalPath;
                var executingDir = Path.GetDirectoryName(assemblyExecutablePath);
                helpfile = Path.Combine(executingDir, "PridaLorClientDiagnosisHelp.pdf");
                if (File.Exists(helpfile)){

                    try
                    {
                        Process.Start(helpfile);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PDF Reader not found!", ex);
                    }

                }
                else
                {
                    throw new Exception("Couldn't find help file: " + helpfile);
                }
            }
            catch (Exception ex2)
            {
                log.Error("Help Button click caused an error" + ex2.Message, ex2);
                // Tell User
                MessageBox.Show(ex2.Message, this.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        private void PersonaMenu_Click(object sender, EventArgs e)
        {
            
        }

        public string getDumpPath()
        {
            //support the "ProcessDump"
            RegistryUtils registry = new RegistryUtils("LocalMachine");
            // Reads the Windows Error Reporting DumpFolder value for the client executable.
            // InitializeDumpButtonWatcher treats null or empty as no dump folder.
            return registry.Read("SOFTWARE\\Microsoft\\Windows\\Windows Error Reporting\\LocalDumps\\Elmerio.PridaLor.Exe", "DumpFolder");
        }

        // <summary>
        // Get the file path from logCollect for download 
        // </summary>
        public static string getPathCollectTraces()
        {
            // Set only by the "-collectdiagnosisdata" argument; "" otherwise.
            return PathCollectTraces;
        }

        // <summary>
        // Get the ODC trace path from the ODC trace configuration
        // </summary>
        public string getODCPath()
        {
            if (bstrC20_Control_ODC != null)
            {
                return bstrC20_Control_ODC.Configuration.getTracePath();
            }

            return "";
        }

        // <summary>
        // Get the Extensions trace path from the Extensions trace configuration
        // </summary>
        public string getExtensionsPath()
        {
            if (log4_Control_Ext != null)
            {
                return log4_Control_Ext.Configuration.getTracePath();
            }

            return "";
        }

        // <summary>
        // Get the Exec log file path from log4net_exec.xml
        // </summary>
        public string getExecutorPath()
        {
            if (log4NetControlExecutor != null)
            {
                // The regex is anchored and case-sensitive. The whole text must be exactly <FILE
                // VALUE="..." /> in upper case, with optional whitespace before "/>"; otherwise
                // Groups[1].Value is "" and the method returns "". Example: <FILE
                // VALUE="${TEMP}\logs\executor.log" /> with TEMP = C:\Tmp gives "C:\Tmp\logs\".
                // ${TEMP} is replaced only as the first segment. The last segment is blanked, so
                // Join leaves a trailing backslash.
                Regex getParamFromFile = new Regex("^<FILE VALUE=\"(.+)\"[ \f\n\r\t\v]*/>$");
                string sFileValue = log4NetControlExecutor.getLogFilePath();
                string sExecFile = getParamFromFile.Match(sFileValue).Groups[1].Value;
                string[] pathParts = sExecFile.Split('\\');
                if (pathParts[0].Equals("${TEMP}"))
                    pathParts[0] = Environment.GetEnvironmentVariable("TEMP");
                pathParts[pathParts.Length - 1] = "";
                return string.Join("\\", pathParts);
            }

            return "";
        }

        // <summary>
        // Get the Outlook log file path from log4net_outlook.xml
        // </summary>
        public string getOLKPath()
        {
            if (log4NetControlOLK != null)
            {
                // Same parsing as in getExecutorPath.
                Regex getParamFromFile = new Regex("^<FILE VALUE=\"(.+)\"[ \f\n\r\t\v]*/>$");
                string sFileValue = log4NetControlOLK.getLogFilePath();
                string sOlkFile = getParamFromFile.Match(sFileValue).Groups[1].Value;
                string[] pathParts = sOlkFile.Split('\\');
                if (pathParts[0].Equals("${TEMP}"))
                    pathParts[0] = Environment.GetEnvironmentVariable("TEMP");
                pathParts[pathParts.Length - 1] = "";
                return string.Join("\\", pathParts);
            }

            return "";
        }

        // <summary>
        // Get the Lync log file path from log4net_lync.xml
        // </summary>
        public string getLyncPath()
        {
            if (log4NetControlLync != null)
            {
                // Same parsing as in getExecutorPath.
                Regex getParamFromFile = new Regex("^<FILE VALUE=\"(.+)\"[ \f\n\r\t\v]*/>$");
                string sFileValue = log4NetControlLync.getLogFilePath();
                string sLyncFile = getParamFromFile.Match(sFileValue).Groups[1].Value;
                string[] pathParts = sLyncFile.Split('\\');
                if (pathParts[0] == "${TEMP}")
                    pathParts[0] = Environment.GetEnvironmentVariable("TEMP");
                pathParts[pathParts.Length - 1] = "";
                return string.Join("\\", pathParts);
            }

            return "";
        }

        // <summary>
        // Get the notes log file path from NotesLog4j.properties
        // </summary>
        public string getNotesPath()
        {
            if (lotusNotesLoggingControl != null)
            {
                return lotusNotesLoggingControl.getLogFilePath();
            }
            return "";
        }

        // <summary>
        // Get the moc log file path from the Lync logging file configuration
        // </summary>
        public string getMocPath()
        {
            if (mocLog4JControl != null)
            {
                string loggingFile = LyncConfiguration.getInstance().getLoggingFile();
                string[] pathParts = loggingFile.Split('\\');
                if (pathParts[0] == "${TEMP}")
                    pathParts[0] = Environment.GetEnvironmentVariable("TEMP");
                pathParts[pathParts.Length - 1] = "";
                return string.Join("\\", pathParts);
            }
            return "";
        }

        // <summary>
        // Get the PersonaMenu log file path from log4net_personaMenu.xml
        // </summary>
        public string getPersonaMenuPath()
        {
            if (log4NetControlPersonaMenu != null)
            {
                // Same parsing as in getExecutorPath.
                Regex getParamFromFile = new Regex("^<FILE VALUE=\"(.+)\"[ \f\n\r\t\v]*/>$");
                string sFileValue = log4NetControlPersonaMenu.getLogFilePath();
                string sPersonaMenuFile = getParamFromFile.Match(sFileValue).Groups[1].Value;
                string[] pathParts = sPersonaMenuFile.Split('\\');
                if (pathParts[0] == "${TEMP}")
                    pathParts[0] = Environment.GetEnvironmentVariable("TEMP");
                pathParts[pathParts.Length - 1] = "";
                return string.Join("\\", pathParts);
            }
            return "";
        }

        // <summary>
        // Get the SmartTags log file path from log4net_smartTag.xml
        // </summary>
        public string getSmartTagsPath()
        {
            if (log4NetControlSmartTags != null)
            {
                // Same parsing as in getExecutorPath.
                Regex getParamFromFile = new Regex("^<FILE VALUE=\"(.+)\"[ \f\n\r\t\v]*/>$");
                string sFileValue = log4NetControlSmartTags.getLogFilePath();
                string sSmartTagsFile = getParamFromFile.Match(sFileValue).Groups[1].Value;
                string[] pathParts = sSmartTagsFile.Split('\\');
                if (pathParts[0] == "${TEMP}")
                    pathParts[0] = Environment.GetEnvironmentVariable("TEMP");
                pathParts[pathParts.Length - 1] = "";
                return string.Join("\\", pathParts);
            }
            return "";
        }

        private void trace_on_off_CheckedChanged(object sender, EventArgs e)
        {
            if (trace_on_off.Checked)
            {
                trace_on_off.Text = "Trace is On";
                trace_on_off.ForeColor = Color.Green;
            }
            else
            {
                trace_on_off.Text = "Trace is Off";
                trace_on_off.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// A check box with button appearance toggles Checked before the Click handlers run, so
        /// Checked already holds the new state here.
        /// </summary>
        private void trace_on_off_Click(object sender, EventArgs e)
        {
            try
            {
                this.BringToFront();
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                setStatusLabel("Trace On/Off...");

                if (bstrC20_Control_ODC != null)
                {
                    // The keys are copied into HKCU before the trace path is checked and tracing
                    // is switched.
                    CorrectRegistryKeys();

                    bstrC20_Control_ODC.checkTracePath(trace_on_off.Checked, rootLogPath);
                    bstrC20_Control_ODC.traceOnOff(trace_on_off.Checked);
                }

                if (UC_Logging_Control_ODC != null)
                    UC_Logging_Control_ODC.traceOnOff(trace_on_off.Checked);

                if (lotusNotesLoggingControl != null)
                    lotusNotesLoggingControl.traceOnOff(trace_on_off.Checked);

                if (log4_Control_Ext != null)
                {
                    Boolean noRecomposite = isOldLogTypeOLKExtensions();
                    // The old log type follows rootLogPath; the newer type always uses a fixed
                    // folder under %TEMP%.
                    string path_ext_tracefolder = noRecomposite ? rootLogPath : Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio\\pridalor.outlook.extensions\\";
                    log4_Control_Ext.checkTracePath(trace_on_off.Checked, path_ext_tracefolder);
                    log4_Control_Ext.traceOnOff(trace_on_off.Checked);
                }
                setStatusLabel("Trace On/Off was successful");

                SetFilePaths sfp = new SetFilePaths(false);

                String message = "\nTrace On/Off was successful!\n\n";
                message += PLEASE_RESTART;

                // In command-line mode no message box is shown, so an unattended run does not wait
                // for input.
                if (!SuppressGUI)
                    MessageBox.Show(message, TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                errorMsg("unexpected exception during defaultTraceOnToolStripMenuItem_Click", ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // In command-line mode the form is hidden before it first appears.
            // SetVisibleCore(false) overrides the visibility that Application.Run asks for.
            if (SuppressGUI)
            {
                Visible = false;
                Opacity = 0;
                WindowState = FormWindowState.Minimized;
                SetVisibleCore(false);
            }
        }

        private System.Windows.Forms.Timer CloseApp;
        /// <summary>
        /// The timer repeats every 100 ms; the first tick closes the form.
        /// </summary>
        public void TimerToClose()
        {
            CloseApp.Start();
        }

        private void TimerToCloseTick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// customizeUI nulls bstrC20_Control_ODC when the ODC tab is hidden; then only the keys are copied.
        /// </summary>
        private void CorrectRegistryKeys()
        {
            string bstrPath = @"SOFTWARE\Siemens\PridaLor\Trace";
            if (TypeOUC)
                bstrPath = @"SOFTWARE\Elmerio\PridaLor\Trace";
            else if (TypeVDI)
                bstrPath = @"SOFTWARE\Siemens\Softphone\Trace";

            // The machine-wide key is copied into HKCU only when the WriteToFile value is not
            // already under HKCU. The SoftOla trace key is copied whenever SoftOla was detected,
            // without that check.
            Boolean bIsBstrCurrentUser = MainForm.IsCurrentUser(bstrPath, "WriteToFile");

            if (!bIsBstrCurrentUser)
            {
                OCDIAG.Utils.RegistryUtils.CopyLocalMachineToCurrentUser(bstrPath);
            }
            if (TypeSoftOla)
            {
                OCDIAG.Utils.RegistryUtils.CopyLocalMachineToCurrentUser(@"SOFTWARE\Siemens\SoftOla\Trace");
            }
            if (bstrC20_Control_ODC != null)
                bstrC20_Control_ODC.setConfigurationCurrentUserSettings();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.log4NetControlOLK = new Log4NetControl();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.mainTab = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rootPathTextBox = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.deleteDumpButton = new System.Windows.Forms.Button();
            this.deleteLogButton = new System.Windows.Forms.Button();
            this.TabButton_CollectDump = new System.Windows.Forms.Button();
            this.TabButton_CollectData = new System.Windows.Forms.Button();
            this.trace_on_off = new System.Windows.Forms.CheckBox();
            this.tabPage_Trace = new System.Windows.Forms.TabPage();
            this.button_setDefaultTraceSetting = new System.Windows.Forms.Button();
            this.tabControlTraceProxy = new System.Windows.Forms.TabControl();
            this.tabPageODC = new System.Windows.Forms.TabPage();
            this.UC_Logging_Control_ODC = new UC_Logging_Control();
            this.bstrC20_Control_ODC = new BSTRC20_Control();
            this.tabPageNotes = new System.Windows.Forms.TabPage();
            this.lotusNotesLoggingControl = new LotusNotesLoggingControl();
            this.tabPageVSTO = new System.Windows.Forms.TabPage();
            this.vsto_Control = new VSTO_Control();
            this.tabPageMOC = new System.Windows.Forms.TabPage();
            this.mocLog4JControl = new Log4JControl();
            this.tabPageExecutor = new System.Windows.Forms.TabPage();
            this.log4NetControlExecutor = new Log4NetControl();
            this.tabPageProxy = new System.Windows.Forms.TabPage();
            this.log4NetControlProxy = new Log4NetControl();
            this.tabPageSametime = new System.Windows.Forms.TabPage();
            this.log4JControlSametime = new Log4JControl();
            this.tabPageTeamcenter = new System.Windows.Forms.TabPage();
            this.log4JControlTeamcenter = new Log4JControl();
            this.tabPageLync = new System.Windows.Forms.TabPage();
            this.log4NetControlLync = new Log4NetControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.log4JControlLync = new Log4JControl();
            this.tabPagePersonaMenu = new System.Windows.Forms.TabPage();
            this.log4NetControlPersonaMenu = new Log4NetControl();
            this.tabPageSmartTags = new System.Windows.Forms.TabPage();
            this.log4NetControlSmartTags = new Log4NetControl();
            this.tabExtensions = new System.Windows.Forms.TabPage();
            this.log4_Control_Ext = new Log4Extensions();
            this.menuStrip_Main = new System.Windows.Forms.MenuStrip();
            this.Menu_Files = new System.Windows.Forms.ToolStripMenuItem();
            this.collectDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteLogDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collectDumpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteDumpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Overview = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Trace = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultTraceOnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeTraceSettingFromRegistryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeRootFolderForLogFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.adjustTraceSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_ODC = new System.Windows.Forms.ToolStripMenuItem();
            this.oDCRegistryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Outlook = new System.Windows.Forms.ToolStripMenuItem();
            this.installedAddinsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disabledItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.personaMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.executorRegistryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_LotusNotes = new System.Windows.Forms.ToolStripMenuItem();
            this.LNInstallationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LNPluginMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_MOC = new System.Windows.Forms.ToolStripMenuItem();
            this.registryToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_System = new System.Windows.Forms.ToolStripMenuItem();
            this.networkConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemEnvironmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.taskListtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.javaVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            System.Windows.Forms.TabPage tabPageOutlook = new System.Windows.Forms.TabPage();
            tabPageOutlook.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.mainTab.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage_Trace.SuspendLayout();
            this.tabControlTraceProxy.SuspendLayout();
            this.tabPageODC.SuspendLayout();
            this.tabPageNotes.SuspendLayout();
            this.tabPageVSTO.SuspendLayout();
            this.tabPageMOC.SuspendLayout();
            this.tabPageExecutor.SuspendLayout();
            this.tabPageProxy.SuspendLayout();
            this.tabPageSametime.SuspendLayout();
            this.tabPageTeamcenter.SuspendLayout();
            this.tabPageLync.SuspendLayout();
            this.tabPagePersonaMenu.SuspendLayout();
            this.tabPageSmartTags.SuspendLayout();
            this.tabExtensions.SuspendLayout();
            this.menuStrip_Main.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageOutlook
            // 
            tabPageOutlook.Controls.Add(this.log4NetControlOLK);
            tabPageOutlook.Location = new System.Drawing.Point(4, 22);
            tabPageOutlook.Name = "tabPageOutlook";
            tabPageOutlook.Padding = new System.Windows.Forms.Padding(3);
            tabPageOutlook.Size = new System.Drawing.Size(577, 305);
            tabPageOutlook.TabIndex = 0;
            tabPageOutlook.Text = "Outlook Addin";
            tabPageOutlook.UseVisualStyleBackColor = true;
            // 
            // log4NetControlOLK
            // 
            this.log4NetControlOLK.Location = new System.Drawing.Point(2, 2);
            this.log4NetControlOLK.Name = "log4NetControlOLK";
            this.log4NetControlOLK.Size = new System.Drawing.Size(605, 124);
            this.log4NetControlOLK.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.mainTab);
            this.tabControl.Controls.Add(this.tabPage_Trace);
            this.tabControl.Location = new System.Drawing.Point(6, 39);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(609, 414);
            this.tabControl.TabIndex = 10;
            // 
            // mainTab
            // 
            this.mainTab.Controls.Add(this.groupBox2);
            this.mainTab.Controls.Add(this.deleteDumpButton);
            this.mainTab.Controls.Add(this.deleteLogButton);
            this.mainTab.Controls.Add(this.TabButton_CollectDump);
            this.mainTab.Controls.Add(this.TabButton_CollectData);
            this.mainTab.Controls.Add(this.trace_on_off);
            this.mainTab.Location = new System.Drawing.Point(4, 22);
            this.mainTab.Name = "mainTab";
            this.mainTab.Padding = new System.Windows.Forms.Padding(3);
            this.mainTab.Size = new System.Drawing.Size(601, 388);
            this.mainTab.TabIndex = 2;
            this.mainTab.Text = "Diagnosis Data";
            this.mainTab.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rootPathTextBox);
            this.groupBox2.Controls.Add(this.button2);
            this.groupBox2.Location = new System.Drawing.Point(6, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(589, 70);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Root path of logfiles";
            // 
            // rootPathTextBox
            // 
            this.rootPathTextBox.Enabled = false;
            this.rootPathTextBox.Location = new System.Drawing.Point(6, 28);
            this.rootPathTextBox.Name = "rootPathTextBox";
            this.rootPathTextBox.ReadOnly = true;
            this.rootPathTextBox.Size = new System.Drawing.Size(376, 20);
            this.rootPathTextBox.TabIndex = 13;
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.Location = new System.Drawing.Point(404, 19);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(176, 37);
            this.button2.TabIndex = 12;
            this.button2.Text = "Change Folder";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.menuItem_ChangeTraceRootFolder_Click);
            // 
            // deleteDumpButton
            // 
            this.deleteDumpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.deleteDumpButton.Location = new System.Drawing.Point(410, 166);
            this.deleteDumpButton.Name = "deleteDumpButton";
            this.deleteDumpButton.Size = new System.Drawing.Size(176, 37);
            this.deleteDumpButton.TabIndex = 14;
            this.deleteDumpButton.Text = "Delete Memory Dump";
            this.deleteDumpButton.UseVisualStyleBackColor = true;
            this.deleteDumpButton.Click += new System.EventHandler(this.deleteDumpDataToolStripMenuItem_Click);
            // 
            // deleteLogButton
            // 
            this.deleteLogButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.deleteLogButton.Location = new System.Drawing.Point(410, 104);
            this.deleteLogButton.Name = "deleteLogButton";
            this.deleteLogButton.Size = new System.Drawing.Size(176, 37);
            this.deleteLogButton.TabIndex = 14;
            this.deleteLogButton.Text = "Delete Log Data";
            this.deleteLogButton.UseVisualStyleBackColor = true;
            this.deleteLogButton.Click += new System.EventHandler(this.deleteLogDataToolStripMenuItem_Click);
            // 
            // TabButton_CollectDump
            // 
            this.TabButton_CollectDump.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TabButton_CollectDump.Location = new System.Drawing.Point(212, 166);
            this.TabButton_CollectDump.Name = "TabButton_CollectDump";
            this.TabButton_CollectDump.Size = new System.Drawing.Size(176, 37);
            this.TabButton_CollectDump.TabIndex = 9;
            this.TabButton_CollectDump.Text = "Collect Memory Dump";
            this.TabButton_CollectDump.UseVisualStyleBackColor = true;
            this.TabButton_CollectDump.Click += new System.EventHandler(this.TabButton_CollectDump_Click);
            // 
            // TabButton_CollectData
            // 
            this.TabButton_CollectData.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TabButton_CollectData.Location = new System.Drawing.Point(212, 104);
            this.TabButton_CollectData.Name = "TabButton_CollectData";
            this.TabButton_CollectData.Size = new System.Drawing.Size(176, 37);
            this.TabButton_CollectData.TabIndex = 9;
            this.TabButton_CollectData.Text = "Collect Diagnosis Data";
            this.TabButton_CollectData.UseVisualStyleBackColor = true;
            this.TabButton_CollectData.Click += new System.EventHandler(this.TabButton_CollectData_Click);
            // 
            // trace_on_off
            // 
            this.trace_on_off.Appearance = System.Windows.Forms.Appearance.Button;
            this.trace_on_off.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trace_on_off.ForeColor = System.Drawing.Color.Red;
            this.trace_on_off.Location = new System.Drawing.Point(12, 104);
            this.trace_on_off.Name = "trace_on_off";
            this.trace_on_off.Size = new System.Drawing.Size(176, 37);
            this.trace_on_off.TabIndex = 11;
            this.trace_on_off.Text = "Trace is OFF";
            this.trace_on_off.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.trace_on_off.UseVisualStyleBackColor = true;
            this.trace_on_off.CheckedChanged += new System.EventHandler(this.trace_on_off_CheckedChanged);
            this.trace_on_off.Click += new System.EventHandler(this.trace_on_off_Click);
            // 
            // tabPage_Trace
            // 
            this.tabPage_Trace.Controls.Add(this.button_setDefaultTraceSetting);
            this.tabPage_Trace.Controls.Add(this.tabControlTraceProxy);
            this.tabPage_Trace.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Trace.Name = "tabPage_Trace";
            this.tabPage_Trace.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Trace.Size = new System.Drawing.Size(601, 388);
            this.tabPage_Trace.TabIndex = 1;
            this.tabPage_Trace.Text = "Advanced";
            this.tabPage_Trace.UseVisualStyleBackColor = true;
            // 
            // button_setDefaultTraceSetting
            // 
            this.button_setDefaultTraceSetting.Location = new System.Drawing.Point(441, 343);
            this.button_setDefaultTraceSetting.Name = "button_setDefaultTraceSetting";
            this.button_setDefaultTraceSetting.Size = new System.Drawing.Size(150, 37);
            this.button_setDefaultTraceSetting.TabIndex = 11;
            this.button_setDefaultTraceSetting.Text = "Set default trace settings";
            this.button_setDefaultTraceSetting.UseVisualStyleBackColor = true;
            this.button_setDefaultTraceSetting.Click += new System.EventHandler(this.traceOverview_SetDefaultButton_Click);
            // 
            // tabControlTraceProxy
            // 
            this.tabControlTraceProxy.Controls.Add(this.tabPageODC);
            this.tabControlTraceProxy.Controls.Add(tabPageOutlook);
            this.tabControlTraceProxy.Controls.Add(this.tabPageNotes);
            this.tabControlTraceProxy.Controls.Add(this.tabPageVSTO);
            this.tabControlTraceProxy.Controls.Add(this.tabPageMOC);
            this.tabControlTraceProxy.Controls.Add(this.tabPageExecutor);
            this.tabControlTraceProxy.Controls.Add(this.tabPageProxy);
            this.tabControlTraceProxy.Controls.Add(this.tabPageSametime);
            this.tabControlTraceProxy.Controls.Add(this.tabPageTeamcenter);
            this.tabControlTraceProxy.Controls.Add(this.tabPageLync);
            this.tabControlTraceProxy.Controls.Add(this.tabPagePersonaMenu);
            this.tabControlTraceProxy.Controls.Add(this.tabPageSmartTags);
            this.tabControlTraceProxy.Controls.Add(this.tabExtensions);
            this.tabControlTraceProxy.Location = new System.Drawing.Point(6, 6);
            this.tabControlTraceProxy.Name = "tabControlTraceProxy";
            this.tabControlTraceProxy.SelectedIndex = 0;
            this.tabControlTraceProxy.Size = new System.Drawing.Size(585, 331);
            this.tabControlTraceProxy.TabIndex = 7;
            this.tabControlTraceProxy.SelectedIndexChanged += new System.EventHandler(this.tabControlTraceProxy_SelectedIndexChanged);
            // 
            // tabPageODC
            // 
            this.tabPageODC.Controls.Add(this.UC_Logging_Control_ODC);
            this.tabPageODC.Controls.Add(this.bstrC20_Control_ODC);
            this.tabPageODC.Location = new System.Drawing.Point(4, 22);
            this.tabPageODC.Name = "tabPageODC";
            this.tabPageODC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageODC.Size = new System.Drawing.Size(577, 305);
            this.tabPageODC.TabIndex = 1;
            this.tabPageODC.Text = "PridaLor Desktop Client";
            this.tabPageODC.UseVisualStyleBackColor = true;
            // 
            // UC_Logging_Control_ODC
            // 
            this.UC_Logging_Control_ODC.Application = OCDIAG.Data.Defaults.APLICATION.ODC;
            this.UC_Logging_Control_ODC.Configuration = null;
            this.UC_Logging_Control_ODC.Location = new System.Drawing.Point(2, 184);
            this.UC_Logging_Control_ODC.Name = "UC_Logging_Control_ODC";
            this.UC_Logging_Control_ODC.Size = new System.Drawing.Size(574, 102);
            this.UC_Logging_Control_ODC.TabIndex = 12;
            this.UC_Logging_Control_ODC.Title = "";
            // 
            // bstrC20_Control_ODC
            // 
            this.bstrC20_Control_ODC.Application = OCDIAG.Data.Defaults.APLICATION.ODC;
            this.bstrC20_Control_ODC.Configuration = null;
            this.bstrC20_Control_ODC.Location = new System.Drawing.Point(3, 6);
            this.bstrC20_Control_ODC.Name = "bstrC20_Control_ODC";
            this.bstrC20_Control_ODC.Size = new System.Drawing.Size(574, 185);
            this.bstrC20_Control_ODC.TabIndex = 11;
            this.bstrC20_Control_ODC.Title = "Trace settings";
            this.bstrC20_Control_ODC.TraceButton = null;
            // 
            // tabPageNotes
            // 
            this.tabPageNotes.Controls.Add(this.lotusNotesLoggingControl);
            this.tabPageNotes.Location = new System.Drawing.Point(4, 22);
            this.tabPageNotes.Name = "tabPageNotes";
            this.tabPageNotes.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNotes.Size = new System.Drawing.Size(577, 305);
            this.tabPageNotes.TabIndex = 3;
            this.tabPageNotes.Text = "Lotus Notes Plugin";
            this.tabPageNotes.UseVisualStyleBackColor = true;
            // 
            // lotusNotesLoggingControl
            // 
            this.lotusNotesLoggingControl.Location = new System.Drawing.Point(2, 2);
            this.lotusNotesLoggingControl.Name = "lotusNotesLoggingControl";
            this.lotusNotesLoggingControl.Size = new System.Drawing.Size(580, 238);
            this.lotusNotesLoggingControl.TabIndex = 0;
            this.lotusNotesLoggingControl.Load += new System.EventHandler(this.lotusNotesLoggingControl_Load);
            // 
            // tabPageVSTO
            // 
            this.tabPageVSTO.Controls.Add(this.vsto_Control);
            this.tabPageVSTO.Location = new System.Drawing.Point(4, 22);
            this.tabPageVSTO.Name = "tabPageVSTO";
            this.tabPageVSTO.Size = new System.Drawing.Size(577, 305);
            this.tabPageVSTO.TabIndex = 2;
            this.tabPageVSTO.Text = "Visual Studio Tools";
            this.tabPageVSTO.UseVisualStyleBackColor = true;
            // 
            // vsto_Control
            // 
            this.vsto_Control.Application = OCDIAG.Data.Defaults.APLICATION.VSTO;
            this.vsto_Control.Location = new System.Drawing.Point(2, 2);
            this.vsto_Control.Name = "vsto_Control";
            this.vsto_Control.Size = new System.Drawing.Size(577, 192);
            this.vsto_Control.TabIndex = 0;
            // 
            // tabPageMOC
            // 
            this.tabPageMOC.Controls.Add(this.mocLog4JControl);
            this.tabPageMOC.Location = new System.Drawing.Point(4, 22);
            this.tabPageMOC.Name = "tabPageMOC";
            this.tabPageMOC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMOC.Size = new System.Drawing.Size(577, 305);
            this.tabPageMOC.TabIndex = 5;
            this.tabPageMOC.Text = "MOC";
            this.tabPageMOC.UseVisualStyleBackColor = true;
            // 
            // mocLog4JControl
            // 
            this.mocLog4JControl.Location = new System.Drawing.Point(1, -1);
            this.mocLog4JControl.Name = "mocLog4JControl";
            this.mocLog4JControl.Size = new System.Drawing.Size(765, 370);
            this.mocLog4JControl.TabIndex = 0;
            // 
            // tabPageExecutor
            // 
            this.tabPageExecutor.Controls.Add(this.log4NetControlExecutor);
            this.tabPageExecutor.Location = new System.Drawing.Point(4, 22);
            this.tabPageExecutor.Name = "tabPageExecutor";
            this.tabPageExecutor.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExecutor.Size = new System.Drawing.Size(577, 305);
            this.tabPageExecutor.TabIndex = 6;
            this.tabPageExecutor.Text = "Executor";
            this.tabPageExecutor.UseVisualStyleBackColor = true;
            // 
            // log4NetControlExecutor
            // 
            this.log4NetControlExecutor.Location = new System.Drawing.Point(2, 2);
            this.log4NetControlExecutor.Name = "log4NetControlExecutor";
            this.log4NetControlExecutor.Size = new System.Drawing.Size(605, 124);
            this.log4NetControlExecutor.TabIndex = 0;
            // 
            // tabPageProxy
            // 
            this.tabPageProxy.Controls.Add(this.log4NetControlProxy);
            this.tabPageProxy.Location = new System.Drawing.Point(4, 22);
            this.tabPageProxy.Name = "tabPageProxy";
            this.tabPageProxy.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageProxy.Size = new System.Drawing.Size(577, 305);
            this.tabPageProxy.TabIndex = 7;
            this.tabPageProxy.Text = "Proxy";
            this.tabPageProxy.UseVisualStyleBackColor = true;
            // 
            // log4NetControlProxy
            // 
            this.log4NetControlProxy.Location = new System.Drawing.Point(2, 2);
            this.log4NetControlProxy.Name = "log4NetControlProxy";
            this.log4NetControlProxy.Size = new System.Drawing.Size(605, 124);
            this.log4NetControlProxy.TabIndex = 0;
            // 
            // tabPageSametime
            // 
            this.tabPageSametime.Controls.Add(this.log4JControlSametime);
            this.tabPageSametime.Location = new System.Drawing.Point(4, 22);
            this.tabPageSametime.Name = "tabPageSametime";
            this.tabPageSametime.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSametime.Size = new System.Drawing.Size(577, 305);
            this.tabPageSametime.TabIndex = 8;
            this.tabPageSametime.Text = "Sametime";
            this.tabPageSametime.UseVisualStyleBackColor = true;
            // 
            // log4JControlSametime
            // 
            this.log4JControlSametime.Location = new System.Drawing.Point(2, 2);
            this.log4JControlSametime.Name = "log4JControlSametime";
            this.log4JControlSametime.Size = new System.Drawing.Size(595, 169);
            this.log4JControlSametime.TabIndex = 0;
            // 
            // tabPageTeamcenter
            // 
            this.tabPageTeamcenter.Controls.Add(this.log4JControlTeamcenter);
            this.tabPageTeamcenter.Location = new System.Drawing.Point(4, 22);
            this.tabPageTeamcenter.Name = "tabPageTeamcenter";
            this.tabPageTeamcenter.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTeamcenter.Size = new System.Drawing.Size(577, 305);
            this.tabPageTeamcenter.TabIndex = 9;
            this.tabPageTeamcenter.Text = "Teamcenter";
            this.tabPageTeamcenter.UseVisualStyleBackColor = true;
            // 
            // log4JControlTeamcenter
            // 
            this.log4JControlTeamcenter.Location = new System.Drawing.Point(2, 2);
            this.log4JControlTeamcenter.Name = "log4JControlTeamcenter";
            this.log4JControlTeamcenter.Size = new System.Drawing.Size(595, 169);
            this.log4JControlTeamcenter.TabIndex = 0;
            // 
            // tabPageLync
            // 
            this.tabPageLync.Controls.Add(this.log4NetControlLync);
            this.tabPageLync.Controls.Add(this.groupBox1);
            this.tabPageLync.Controls.Add(this.log4JControlLync);
            this.tabPageLync.Location = new System.Drawing.Point(4, 22);
            this.tabPageLync.Name = "tabPageLync";
            this.tabPageLync.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLync.Size = new System.Drawing.Size(577, 305);
            this.tabPageLync.TabIndex = 10;
            this.tabPageLync.Text = "Lync";
            this.tabPageLync.UseVisualStyleBackColor = true;
            // 
            // log4NetControlLync
            // 
            this.log4NetControlLync.Location = new System.Drawing.Point(8, 179);
            this.log4NetControlLync.Name = "log4NetControlLync";
            this.log4NetControlLync.Size = new System.Drawing.Size(558, 111);
            this.log4NetControlLync.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(6, 162);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(575, 128);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Lync";
            // 
            // log4JControlLync
            // 
            this.log4JControlLync.Location = new System.Drawing.Point(2, 2);
            this.log4JControlLync.Name = "log4JControlLync";
            this.log4JControlLync.Size = new System.Drawing.Size(595, 169);
            this.log4JControlLync.TabIndex = 0;
            // 
            // tabPagePersonaMenu
            // 
            this.tabPagePersonaMenu.Controls.Add(this.log4NetControlPersonaMenu);
            this.tabPagePersonaMenu.Location = new System.Drawing.Point(4, 22);
            this.tabPagePersonaMenu.Name = "tabPagePersonaMenu";
            this.tabPagePersonaMenu.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePersonaMenu.Size = new System.Drawing.Size(577, 305);
            this.tabPagePersonaMenu.TabIndex = 11;
            this.tabPagePersonaMenu.Text = "PersonaMenu";
            this.tabPagePersonaMenu.UseVisualStyleBackColor = true;
            this.tabPagePersonaMenu.Click += new System.EventHandler(this.PersonaMenu_Click);
            // 
            // log4NetControlPersonaMenu
            // 
            this.log4NetControlPersonaMenu.Location = new System.Drawing.Point(2, 2);
            this.log4NetControlPersonaMenu.Name = "log4NetControlPersonaMenu";
            this.log4NetControlPersonaMenu.Size = new System.Drawing.Size(605, 124);
            this.log4NetControlPersonaMenu.TabIndex = 0;
            // 
            // tabPageSmartTags
            // 
            this.tabPageSmartTags.Controls.Add(this.log4NetControlSmartTags);
            this.tabPageSmartTags.Location = new System.Drawing.Point(4, 22);
            this.tabPageSmartTags.Name = "tabPageSmartTags";
            this.tabPageSmartTags.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSmartTags.Size = new System.Drawing.Size(577, 305);
            this.tabPageSmartTags.TabIndex = 12;
            this.tabPageSmartTags.Text = "SmartTags";
            this.tabPageSmartTags.UseVisualStyleBackColor = true;
            // 
            // log4NetControlSmartTags
            // 
            this.log4NetControlSmartTags.Location = new System.Drawing.Point(2, 2);
            this.log4NetControlSmartTags.Name = "log4NetControlSmartTags";
            this.log4NetControlSmartTags.Size = new System.Drawing.Size(605, 124);
            this.log4NetControlSmartTags.TabIndex = 0;
            // 
            // tabExtensions
            // 
            this.tabExtensions.Controls.Add(this.log4_Control_Ext);
            this.tabExtensions.Location = new System.Drawing.Point(4, 22);
            this.tabExtensions.Name = "tabExtensions";
            this.tabExtensions.Padding = new System.Windows.Forms.Padding(3);
            this.tabExtensions.Size = new System.Drawing.Size(577, 305);
            this.tabExtensions.TabIndex = 13;
            this.tabExtensions.Text = "Extensions";
            this.tabExtensions.UseVisualStyleBackColor = true;
            // 
            // log4_Control_Ext
            // 
            this.log4_Control_Ext.Application = OCDIAG.Data.Defaults.APLICATION.EXTENSIONS;
            this.log4_Control_Ext.Configuration = null;
            this.log4_Control_Ext.Location = new System.Drawing.Point(3, 6);
            this.log4_Control_Ext.Name = "log4_Control_Ext";
            this.log4_Control_Ext.Size = new System.Drawing.Size(574, 185);
            this.log4_Control_Ext.TabIndex = 17;
            this.log4_Control_Ext.Title = "Trace settings";
            this.log4_Control_Ext.TraceButton = null;
            // 
            // menuStrip_Main
            // 
            this.menuStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_Files,
            this.Menu_Overview,
            this.Menu_Trace,
            this.Menu_ODC,
            this.Menu_Outlook,
            this.Menu_LotusNotes,
            this.Menu_MOC,
            this.Menu_System,
            this.Menu_Help});
            this.menuStrip_Main.Location = new System.Drawing.Point(0, 0);
            this.menuStrip_Main.Name = "menuStrip_Main";
            this.menuStrip_Main.Size = new System.Drawing.Size(622, 24);
            this.menuStrip_Main.TabIndex = 8;
            this.menuStrip_Main.Text = "menuStrip1";
            // 
            // Menu_Files
            // 
            this.Menu_Files.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.collectDataToolStripMenuItem,
            this.deleteLogDataToolStripMenuItem,
            this.collectDumpToolStripMenuItem,
            this.deleteDumpToolStripMenuItem,
            this.toolStripMenuItem_Close});
            this.Menu_Files.Name = "Menu_Files";
            this.Menu_Files.Size = new System.Drawing.Size(42, 20);
            this.Menu_Files.Text = "Files";
            // 
            // collectDataToolStripMenuItem
            // 
            this.collectDataToolStripMenuItem.Name = "collectDataToolStripMenuItem";
            this.collectDataToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.collectDataToolStripMenuItem.Text = "Collect Diagnosis Data";
            this.collectDataToolStripMenuItem.Click += new System.EventHandler(this.collectDataToolStripMenuItem_Click);
            // 
            // deleteLogDataToolStripMenuItem
            // 
            this.deleteLogDataToolStripMenuItem.Name = "deleteLogDataToolStripMenuItem";
            this.deleteLogDataToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.deleteLogDataToolStripMenuItem.Text = "Delete log data";
            this.deleteLogDataToolStripMenuItem.Click += new System.EventHandler(this.deleteLogDataToolStripMenuItem_Click);
            // 
            // collectDumpToolStripMenuItem
            // 
            this.collectDumpToolStripMenuItem.Name = "collectDumpToolStripMenuItem";
            this.collectDumpToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.collectDumpToolStripMenuItem.Text = "Collect Memory Dump";
            this.collectDumpToolStripMenuItem.Click += new System.EventHandler(this.TabButton_CollectDump_Click);
            // 
            // deleteDumpToolStripMenuItem
            // 
            this.deleteDumpToolStripMenuItem.Name = "deleteDumpToolStripMenuItem";
            this.deleteDumpToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.deleteDumpToolStripMenuItem.Text = "Delete Memory Dump";
            this.deleteDumpToolStripMenuItem.Click += new System.EventHandler(this.deleteDumpDataToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_Close
            // 
            this.toolStripMenuItem_Close.Name = "toolStripMenuItem_Close";
            this.toolStripMenuItem_Close.Size = new System.Drawing.Size(195, 22);
            this.toolStripMenuItem_Close.Text = "Close";
            this.toolStripMenuItem_Close.Click += new System.EventHandler(this.toolStripMenuItem_Close_Click);
            // 
            // Menu_Overview
            // 
            this.Menu_Overview.Name = "Menu_Overview";
            this.Menu_Overview.Size = new System.Drawing.Size(68, 20);
            this.Menu_Overview.Text = "Overview";
            this.Menu_Overview.Click += new System.EventHandler(this.Menu_Overview_Click);
            // 
            // Menu_Trace
            // 
            this.Menu_Trace.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.defaultTraceOnToolStripMenuItem,
            this.removeTraceSettingFromRegistryToolStripMenuItem,
            this.changeRootFolderForLogFilesToolStripMenuItem,
            this.adjustTraceSettingsToolStripMenuItem,
            this.monitorToolStripMenuItem});
            this.Menu_Trace.Name = "Menu_Trace";
            this.Menu_Trace.Size = new System.Drawing.Size(48, 20);
            this.Menu_Trace.Text = "Trace";
            // 
            // defaultTraceOnToolStripMenuItem
            // 
            this.defaultTraceOnToolStripMenuItem.Name = "defaultTraceOnToolStripMenuItem";
            this.defaultTraceOnToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.defaultTraceOnToolStripMenuItem.Text = "Trace on/off";
            this.defaultTraceOnToolStripMenuItem.Click += new System.EventHandler(this.menuItem_TraceOnOff_Click);
            // 
            // removeTraceSettingFromRegistryToolStripMenuItem
            // 
            this.removeTraceSettingFromRegistryToolStripMenuItem.Name = "removeTraceSettingFromRegistryToolStripMenuItem";
            this.removeTraceSettingFromRegistryToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.removeTraceSettingFromRegistryToolStripMenuItem.Text = "Set default trace settings ";
            this.removeTraceSettingFromRegistryToolStripMenuItem.Click += new System.EventHandler(this.menuItem_setDefaultTraceSettings_Click);
            // 
            // changeRootFolderForLogFilesToolStripMenuItem
            // 
            this.changeRootFolderForLogFilesToolStripMenuItem.Name = "changeRootFolderForLogFilesToolStripMenuItem";
            this.changeRootFolderForLogFilesToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.changeRootFolderForLogFilesToolStripMenuItem.Text = "Change trace folder";
            this.changeRootFolderForLogFilesToolStripMenuItem.Click += new System.EventHandler(this.menuItem_ChangeTraceRootFolder_Click);
            // 
            // adjustTraceSettingsToolStripMenuItem
            // 
            this.adjustTraceSettingsToolStripMenuItem.Name = "adjustTraceSettingsToolStripMenuItem";
            this.adjustTraceSettingsToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.adjustTraceSettingsToolStripMenuItem.Text = "Adjust trace settings";
            this.adjustTraceSettingsToolStripMenuItem.Click += new System.EventHandler(this.menuItem_adjustTraceSettings_Click);
            // 
            // monitorToolStripMenuItem
            // 
            this.monitorToolStripMenuItem.Name = "monitorToolStripMenuItem";
            this.monitorToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.monitorToolStripMenuItem.Text = "Trace monitor";
            this.monitorToolStripMenuItem.Click += new System.EventHandler(this.monitorToolStripMenuItem_Click);
            // 
            // Menu_ODC
            // 
            this.Menu_ODC.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.oDCRegistryToolStripMenuItem});
            this.Menu_ODC.Name = "Menu_ODC";
            this.Menu_ODC.Size = new System.Drawing.Size(159, 20);
            this.Menu_ODC.Text = "PridaLor Desktop Client";
            // 
            // oDCRegistryToolStripMenuItem
            // 
            this.oDCRegistryToolStripMenuItem.Name = "oDCRegistryToolStripMenuItem";
            this.oDCRegistryToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.oDCRegistryToolStripMenuItem.Text = "Registry";
            this.oDCRegistryToolStripMenuItem.Click += new System.EventHandler(this.oDCRegistryToolStripMenuItem_Click);
            // 
            // Menu_Outlook
            // 
            this.Menu_Outlook.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.installedAddinsToolStripMenuItem,
            this.disabledItemsToolStripMenuItem,
            this.personaMenuToolStripMenuItem,
            this.registryToolStripMenuItem1,
            this.executorRegistryMenuItem});
            this.Menu_Outlook.Name = "Menu_Outlook";
            this.Menu_Outlook.Size = new System.Drawing.Size(62, 20);
            this.Menu_Outlook.Text = "Outlook";
            // 
            // installedAddinsToolStripMenuItem
            // 
            this.installedAddinsToolStripMenuItem.Name = "installedAddinsToolStripMenuItem";
            this.installedAddinsToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.installedAddinsToolStripMenuItem.Text = "Installed Addins";
            this.installedAddinsToolStripMenuItem.Click += new System.EventHandler(this.installedAddinsToolStripMenuItem_Click);
            // 
            // disabledItemsToolStripMenuItem
            // 
            this.disabledItemsToolStripMenuItem.Name = "disabledItemsToolStripMenuItem";
            this.disabledItemsToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.disabledItemsToolStripMenuItem.Text = "Disabled Items";
            this.disabledItemsToolStripMenuItem.Click += new System.EventHandler(this.disabledItemsToolStripMenuItem_Click);
            // 
            // personaMenuToolStripMenuItem
            // 
            this.personaMenuToolStripMenuItem.Name = "personaMenuToolStripMenuItem";
            this.personaMenuToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.personaMenuToolStripMenuItem.Text = "Smart Tags";
            this.personaMenuToolStripMenuItem.Click += new System.EventHandler(this.smartTagsMenuToolStripMenuItem_Click);
            // 
            // registryToolStripMenuItem1
            // 
            this.registryToolStripMenuItem1.Name = "registryToolStripMenuItem1";
            this.registryToolStripMenuItem1.Size = new System.Drawing.Size(158, 22);
            this.registryToolStripMenuItem1.Text = "Registry";
            this.registryToolStripMenuItem1.Click += new System.EventHandler(this.registryToolStripMenuItem1_Click);
            // 
            // executorRegistryMenuItem
            // 
            this.executorRegistryMenuItem.Name = "executorRegistryMenuItem";
            this.executorRegistryMenuItem.Size = new System.Drawing.Size(158, 22);
            this.executorRegistryMenuItem.Text = "Executor Registry";
            this.executorRegistryMenuItem.Click += new System.EventHandler(this.executorRegistryMenuItem_Click);
            // 
            // Menu_LotusNotes
            // 
            this.Menu_LotusNotes.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LNInstallationMenuItem,
            this.LNPluginMenuItem});
            this.Menu_LotusNotes.Name = "Menu_LotusNotes";
            this.Menu_LotusNotes.Size = new System.Drawing.Size(82, 20);
            this.Menu_LotusNotes.Text = "Lotus Notes";
            // 
            // LNInstallationMenuItem
            // 
            this.LNInstallationMenuItem.Name = "LNInstallationMenuItem";
            this.LNInstallationMenuItem.Size = new System.Drawing.Size(116, 22);
            this.LNInstallationMenuItem.Text = "Registry";
            this.LNInstallationMenuItem.Click += new System.EventHandler(this.LNInstallationMenuItem_Click);
            // 
            // LNPluginMenuItem
            // 
            this.LNPluginMenuItem.Name = "LNPluginMenuItem";
            this.LNPluginMenuItem.Size = new System.Drawing.Size(116, 22);
            this.LNPluginMenuItem.Text = "About";
            this.LNPluginMenuItem.Click += new System.EventHandler(this.LNPluginMenuItem_Click);
            // 
            // Menu_MOC
            // 
            this.Menu_MOC.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.registryToolStripMenuItem2});
            this.Menu_MOC.Name = "Menu_MOC";
            this.Menu_MOC.Size = new System.Drawing.Size(47, 20);
            this.Menu_MOC.Text = "MOC";
            // 
            // registryToolStripMenuItem2
            // 
            this.registryToolStripMenuItem2.Name = "registryToolStripMenuItem2";
            this.registryToolStripMenuItem2.Size = new System.Drawing.Size(116, 22);
            this.registryToolStripMenuItem2.Text = "Registry";
            this.registryToolStripMenuItem2.Click += new System.EventHandler(this.registryToolStripMenuItem2_Click);
            // 
            // Menu_System
            // 
            this.Menu_System.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.networkConfigurationToolStripMenuItem,
            this.systemEnvironmentToolStripMenuItem,
            this.taskListtoolStripMenuItem,
            this.javaVersionToolStripMenuItem});
            this.Menu_System.Name = "Menu_System";
            this.Menu_System.Size = new System.Drawing.Size(57, 20);
            this.Menu_System.Text = "System";
            // 
            // networkConfigurationToolStripMenuItem
            // 
            this.networkConfigurationToolStripMenuItem.Name = "networkConfigurationToolStripMenuItem";
            this.networkConfigurationToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.networkConfigurationToolStripMenuItem.Text = "Network configuration";
            this.networkConfigurationToolStripMenuItem.Click += new System.EventHandler(this.networkConfigurationToolStripMenuItem_Click);
            // 
            // systemEnvironmentToolStripMenuItem
            // 
            this.systemEnvironmentToolStripMenuItem.Name = "systemEnvironmentToolStripMenuItem";
            this.systemEnvironmentToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.systemEnvironmentToolStripMenuItem.Text = "System environment";
            this.systemEnvironmentToolStripMenuItem.Click += new System.EventHandler(this.systemEnvironmentToolStripMenuItem_Click);
            // 
            // taskListtoolStripMenuItem
            // 
            this.taskListtoolStripMenuItem.Name = "taskListtoolStripMenuItem";
            this.taskListtoolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.taskListtoolStripMenuItem.Text = "Task list";
            this.taskListtoolStripMenuItem.Click += new System.EventHandler(this.taskListtoolStripMenuItem_Click);
            // 
            // javaVersionToolStripMenuItem
            // 
            this.javaVersionToolStripMenuItem.Name = "javaVersionToolStripMenuItem";
            this.javaVersionToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.javaVersionToolStripMenuItem.Text = "Java Version";
            this.javaVersionToolStripMenuItem.Click += new System.EventHandler(this.javaVersionToolStripMenuItem_Click);
            // 
            // Menu_Help
            // 
            this.Menu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.Menu_Help.Name = "Menu_Help";
            this.Menu_Help.Size = new System.Drawing.Size(44, 20);
            this.Menu_Help.Text = "Help";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.configurationToolStripMenuItem.Text = "Configuration";
            this.configurationToolStripMenuItem.Click += new System.EventHandler(this.configurationToolStripMenuItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 465);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(622, 22);
            this.statusStrip.TabIndex = 9;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(105, 17);
            this.toolStripStatusLabel.Text = "PridaLor Fusion";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(622, 487);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip_Main);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip_Main;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            tabPageOutlook.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.mainTab.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPage_Trace.ResumeLayout(false);
            this.tabControlTraceProxy.ResumeLayout(false);
            this.tabPageODC.ResumeLayout(false);
            this.tabPageNotes.ResumeLayout(false);
            this.tabPageVSTO.ResumeLayout(false);
            this.tabPageMOC.ResumeLayout(false);
            this.tabPageExecutor.ResumeLayout(false);
            this.tabPageProxy.ResumeLayout(false);
            this.tabPageSametime.ResumeLayout(false);
            this.tabPageTeamcenter.ResumeLayout(false);
            this.tabPageLync.ResumeLayout(false);
            this.tabPagePersonaMenu.ResumeLayout(false);
            this.tabPageSmartTags.ResumeLayout(false);
            this.tabExtensions.ResumeLayout(false);
            this.menuStrip_Main.ResumeLayout(false);
            this.menuStrip_Main.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip_Main;
        private System.Windows.Forms.ToolStripMenuItem Menu_Files;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Close;
        private System.Windows.Forms.ToolStripMenuItem Menu_Trace;
        private System.Windows.Forms.ToolStripMenuItem defaultTraceOnToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripMenuItem Menu_System;
        private System.Windows.Forms.ToolStripMenuItem networkConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem systemEnvironmentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeTraceSettingFromRegistryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem taskListtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem collectDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Menu_Help;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteLogDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeRootFolderForLogFilesToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPage_Trace;
        private System.Windows.Forms.ToolStripMenuItem Menu_ODC;
        private System.Windows.Forms.ToolStripMenuItem oDCRegistryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Menu_Outlook;
        private System.Windows.Forms.ToolStripMenuItem disabledItemsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installedAddinsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Menu_LotusNotes;
        private System.Windows.Forms.ToolStripMenuItem LNInstallationMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LNPluginMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Menu_Overview;
        private System.Windows.Forms.ToolStripMenuItem Menu_MOC;
        private System.Windows.Forms.ToolStripMenuItem personaMenuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registryToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem javaVersionToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControlTraceProxy;
        private System.Windows.Forms.TabPage tabPageODC;
        private UC_Logging_Control UC_Logging_Control_ODC;
        private BSTRC20_Control bstrC20_Control_ODC;
        private Log4Extensions log4_Control_Ext;
        private Log4NetControl log4NetControlOLK;
        private System.Windows.Forms.TabPage tabPageNotes;
        private LotusNotesLoggingControl lotusNotesLoggingControl;
        private System.Windows.Forms.TabPage tabPageVSTO;
        private VSTO_Control vsto_Control;
        private System.Windows.Forms.TabPage tabPageMOC;
        private Log4JControl mocLog4JControl;
        private System.Windows.Forms.TabPage tabPageExecutor;
        private Log4NetControl log4NetControlExecutor;
        private System.Windows.Forms.TabPage tabPageProxy;
        private Log4NetControl log4NetControlProxy;
        private System.Windows.Forms.TabPage tabPageSametime;
        private Log4JControl log4JControlSametime;
        private System.Windows.Forms.TabPage tabPageTeamcenter;
        private Log4JControl log4JControlTeamcenter;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPageLync;
        private Log4JControl log4JControlLync;
        private Log4NetControl log4NetControlLync;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TabPage tabPagePersonaMenu;
        private System.Windows.Forms.TabPage tabPageSmartTags;
        private Log4NetControl log4NetControlPersonaMenu;
        private Log4NetControl log4NetControlSmartTags;
        private System.Windows.Forms.TabPage mainTab;
        private System.Windows.Forms.Button TabButton_CollectData;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckBox trace_on_off;
        private System.Windows.Forms.Button button_setDefaultTraceSetting;
        private System.Windows.Forms.TextBox rootPathTextBox;
        private System.Windows.Forms.Button deleteLogButton;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TabPage tabExtensions;
        private System.Windows.Forms.Button deleteDumpButton;
        private System.Windows.Forms.Button TabButton_CollectDump;
        private System.Windows.Forms.ToolStripMenuItem collectDumpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteDumpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem adjustTraceSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem monitorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registryToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem executorRegistryMenuItem;
    }
}
