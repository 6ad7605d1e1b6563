/*
 * Checks a shared update site for a newer add-in build and, if the user agrees, launches its setup
 * program. The single instance registers with the lifecycle manager in start(); each availability
 * event sends one GetSoftwareUpdateInfoTask, and the task calls back here with the update info. A
 * successful result starts one immediate check on a background thread and, for periodic mode, a
 * loop thread that repeats the check every interval. A check picks a folder under the site from
 * the Outlook major version, reads setup2010.xml, compares versions, asks the user and runs the
 * setup program. The flags stopped and isCheckRunning and the field swUpdateInfo are shared by
 * these threads.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Threading;
using System.Security.Principal;
using System.Windows.Forms;
using System.Diagnostics;

using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using OutlookContext = Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.OutlookContext;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.SoftwareUpdate;

using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Managers
{
    public class SoftwareUpdateManager : TaskExecutionListener, IPridaLorLifecycleEventListener
    {
        protected static  LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Eager singleton: the private constructor runs during type initialization and stores the
        /// Outlook application in the static Outlook property.
        /// </summary>
        private static readonly SoftwareUpdateManager INSTANCE = new SoftwareUpdateManager();

        /// <summary>
        /// Matched exactly, and case-sensitively, against the name of each Product entry in the
        /// setup file by getProductVersion and getProductLauncher.
        /// </summary>
        private static readonly string ODC_PRODUCT_NAME = "PridaLor Fusion Client";
        private static readonly string OFO_PRODUCT_NAME = "PridaLor Fusion for Microsoft® Outlook®";
        /// <summary>
        /// A setup whose OFO major version equals this value is never reported as newer by
        /// checkForNewOfoVersion.
        /// </summary>
        private static readonly int OLD_OFO_VERSION_MAJOR = 10;
        /// <summary>
        /// Major version numbers that getOutlookVersion can return; getOlkUpdRelativePath switches
        /// on them to choose the update folder.
        /// </summary>
        public  const int OUTLOOK_VERSION_2003 = 11;
        public  const int OUTLOOK_VERSION_2007 = 12;
        public  const int OUTLOOK_VERSION_2010 = 14;
        public  const int OUTLOOK_VERSION_2013 = 15;

        /// <summary>
        /// Static, so one value serves every caller; it stays empty until setOlkVersion is called,
        /// and then getOutlookVersion returns 0.
        /// </summary>
        private static string olk_version = "";

        /// <summary>
        /// Folders relative to the update site; getOlkUpdRelativePath tries them in fallback order,
        /// ending with the bare root folder.
        /// </summary>
        private const string UPDATE_PATH_OFO_2013 = @"fusion\ofo2013";
        private const string UPDATE_PATH_OFO_2010 = @"fusion\ofo2010";
        private const string UPDATE_PATH_OFO_2007 = @"fusion\ofo2007";
        private const string UPDATE_PATH_OFO_2003 = @"fusion\ofo2003";
        private const string UPDATE_PATH_OFO = @"fusion\ofo";
        private const string UPDATE_PATH_ROOT = "fusion";

        /// <summary>
        /// Looked for inside the chosen folder and deserialized into a Setup object that lists the
        /// products and their versions.
        /// </summary>
        private const string SETUP_XML_FILE = "setup2010.xml";
        /// <summary>
        /// Used when the setup's OFO version is 1.1; otherwise the product's launcher is used, or
        /// the 2010 program name when no launcher is given.
        /// </summary>
        private const string SETUP_PRG_OFO_V1R1 = "ofo-setup.exe";
        private const string SETUP_PRG_OFO_V1R2_OUTLOOK_2003 = "setup-ofo2003.exe";
        private const string SETUP_PRG_OFO_V1R2_OUTLOOK_2007 = "setup-ofo2007.exe";
        private const string SETUP_PRG_OFO_V1R2_OUTLOOK_2010 = "setup-ofo2010.exe";


        private LifecycleDelegate lifecycleDelegate = null;

        private PridaLorLifecycleManager lifecycleManager = null;

        /// <summary>
        /// Created in start(); readSetupXmlFile depends on it, so start() must run before any check
        /// reaches the setup file.
        /// </summary>
        private XmlSerializer ser = null;

        /// <summary>
        /// Null until the first successful task result; checkForSWUpdate reads the site and version
        /// from it.
        /// </summary>
        private SWUpdateInfo swUpdateInfo = null;

        /// <summary>
        /// swUpdateThread runs the periodic loop, swUpdateCheckThread runs one immediate check, and
        /// isCheckRunning keeps two checks from overlapping.
        /// </summary>
        private Thread swUpdateThread = null;
        private Thread swUpdateCheckThread = null;
        private bool isCheckRunning = false;

        /// <summary>
        /// Sleep time of the periodic loop in milliseconds; the default is one minute and
        /// checkSWUpdateMode replaces it with the configured minutes times 60000.
        /// </summary>
        private int swUpdateInterval = 60000;

        /// <summary>
        /// True until checkSWUpdateMode starts the loop; stop() sets it back so the loop ends after
        /// its current sleep.
        /// </summary>
        private bool stopped = true;

        /// <summary>
        /// Makes the test and set of isCheckRunning at the start of checkForSWUpdate one atomic
        /// step.
        /// </summary>
        private object checkForSWUpdateLock = new object();

        /// <summary>
        /// Non-null while a request is pending; each task callback clears it so a later
        /// availability event can send a new request.
        /// </summary>
        private GetSoftwareUpdateInfoTask getSoftwareUpdateInfoTask = null;

        public static Microsoft.Office.Interop.Outlook.Application Outlook { get; private set; }

        private SoftwareUpdateManager()
        {
            Outlook = OutlookContext.getOutlookApplication();
        }

        public static SoftwareUpdateManager getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Builds a new serializer on every call, but gets the lifecycle delegate and registers the
        /// listener only once. If getting the delegate fails, it shows an error dialog and returns
        /// before registering, so no update info is ever requested.
        /// </summary>
        public void start()
        {
            log.info("Start Software Update Manager");

            ser = new XmlSerializer(typeof(Setup));

            if (lifecycleDelegate == null)
            {
                try
                {
                    //Init SDK Delegate
                    lifecycleDelegate = LifecycleDelegateFactory.getInstance();
                }
                catch (System.Exception ex)
                {
                    log.error("Lifecycle Delegate Factory Error! {0}", ex);
                    ReportSdkProblemForm.ShowErrorDialog(ex.Message);
                    return;
                }
            }

            if (lifecycleManager == null)
            {
                lifecycleManager = PridaLorLifecycleManager.getInstance();
                lifecycleManager.addLifecycleEventListener(this);
            }
        }

        /// <summary>
        /// Clears stopped so the periodic loop exits after its current sleep, and unregisters the
        /// listener so no new requests are sent. Threads are not joined, and the update info stays
        /// in place. Clearing the delegate makes the next start() fetch it again.
        /// </summary>
        public void stop()
        {
            log.info("Stop Software Update Manager");

            stopped = true;

            if (lifecycleManager != null)
            {
                lifecycleManager.removeLifecycleEventListener(this);
                lifecycleManager = null;
            }

            lifecycleDelegate = null;
        }

        /// <summary>
        /// Returns null until a task has succeeded.
        /// </summary>
        public SWUpdateInfo getSoftwareUpdateInfo()
        {
            return this.swUpdateInfo;
        }

        #region IPridaLorLifecycleEventListener

        /// <summary>
        /// Sends at most one request at a time. A second availability event while the task is
        /// pending only logs, because the field is cleared only by the task callbacks.
        /// </summary>
        public void onPridaLorAvailable()
        {
            log.debug("PridaLorAvailable");

            if (getSoftwareUpdateInfoTask == null)
            {
                try
                {
                    getSoftwareUpdateInfoTask = new GetSoftwareUpdateInfoTask(this);
                    getSoftwareUpdateInfoTask.run();
                }
                catch (System.Exception ex)
                {
                    log.error("Error while getting the Software Update Info {0}", ex);
                }
            }
            else
            {
                log.debug("Request has already been sent");
            }
        }

        public void onPridaLorUnavailable()
        {
            log.debug("PridaLorUnavailable");
        }

        public void onLimitedModeChangedStatus()
        {
        }

        #endregion

        #region TaskExecutionListener Members

        /// <summary>
        /// Clearing the pending task lets the next availability event try again.
        /// </summary>
        public void onExecutionFailed(System.Exception ex)
        {
            log.error("Execution has failed");

            getSoftwareUpdateInfoTask = null;
        }

        public void onExecutionStopped(int attempts)
        {
            log.warning("The task has been stopped after " + attempts + " attempts");

            getSoftwareUpdateInfoTask = null;
        }

        /// <summary>
        /// A result of the wrong type makes the cast throw; the catch logs it. In mode NONE nothing
        /// starts. Otherwise periodic mode is set up first, then one check runs at once on a
        /// background thread, so the callback thread never shows the dialog or waits for it.
        /// </summary>
        public void onExecutionSucceeded(object result)
        {
            log.info("Software Update Info successfully received");

            try
            {
                swUpdateInfo = (SWUpdateInfo)result;

                if (swUpdateInfo != null)
                {

                    SWUpdateInfo.UpdateMode updateMode = swUpdateInfo.getUpdateMode();
                    log.info("Software Update Mode: " + updateMode.ToString());

                    if (updateMode != SWUpdateInfo.UpdateMode.NONE)
                    {
                        checkSWUpdateMode(swUpdateInfo);

                        // startSWUpdateCheck nulls the field when it ends; the IsAlive test also
                        // lets a finished thread be replaced.
                        if (swUpdateCheckThread == null || 
                           (swUpdateCheckThread != null && !swUpdateCheckThread.IsAlive))
                        {
                            swUpdateCheckThread = new Thread(new ThreadStart(this.startSWUpdateCheck));
                            swUpdateCheckThread.Name = "SWUpdateCheckThread";
                            swUpdateCheckThread.SetApartmentState(ApartmentState.MTA);
                            swUpdateCheckThread.IsBackground = true;
                            swUpdateCheckThread.Start();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                log.error("Error during checking SW Info {0}", ex);
            }

            // Cleared after processing, also when processing threw, so the next availability event
            // can request again.
            getSoftwareUpdateInfoTask = null;
        }

        #endregion

        #region Software Update

        /// <summary>
        /// Catches everything, because an unhandled exception on a worker thread would end the
        /// whole process, and then frees the thread slot for the next successful result.
        /// </summary>
        private void startSWUpdateCheck()
        {
            try
            {
                checkForSWUpdate();
            }
            catch (System.Exception ex)
            {
                log.error("Error during evaluating SWUpdateInfo {0}", ex);
            }
            finally
            {
                swUpdateCheckThread = null;
            }
        }

        /// <summary>
        /// Only PERIODIC mode does anything here. The interval is given in minutes; for example 30
        /// gives 30 * 60000 = 1,800,000 ms. A later result while the loop is running only changes
        /// the interval, which the next sleep then uses, because the thread is started only when
        /// stopped is true.
        /// </summary>
        private void checkSWUpdateMode(SWUpdateInfo swUpdateInfo)
        {
            SWUpdateInfo.UpdateMode updateMode = swUpdateInfo.getUpdateMode();
            if (updateMode == SWUpdateInfo.UpdateMode.PERIODIC)
            {
                //Check inteval if zero do nothing
                if (swUpdateInfo.getInterval() != 0)
                {
                    swUpdateInterval = swUpdateInfo.getInterval() * 60000;

                    if (stopped)
                    {
                        stopped = false;

                        if (swUpdateThread == null || 
                           (swUpdateThread != null && !swUpdateThread.IsAlive))
                        {

                            swUpdateThread = new Thread(new ThreadStart(this.checkForSWUpdatePeriodically));
                            swUpdateThread.Name = "SoftwareUpdateThread";
                            swUpdateThread.SetApartmentState(ApartmentState.MTA);
                            swUpdateThread.IsBackground = true;
                            swUpdateThread.Start();
                        }
                    }
                }
                else
                {
                    log.error("Software Update Interval = 0");
                }
            }
        }

        /// <summary>
        /// Sleeps before checking, so the first periodic check comes one interval after start; the
        /// immediate check is run by swUpdateCheckThread instead.
        /// </summary>
        private void checkForSWUpdatePeriodically()
        {
            while (!stopped)
            {
                try
                {
                    // Thread.Sleep throws ThreadInterruptedException if the thread is interrupted;
                    // the loop swallows it and goes on to the check.
                    Thread.Sleep(swUpdateInterval);
                }
                catch (System.Exception)
                {
                }

                // Skips this round if a check is running; checkForSWUpdate would return Abort
                // anyway.
                if (!isCheckRunning)
                {
                    checkForSWUpdate();
                }
            }
        }

        /// <summary>
        /// Public entry point that the threads also use. Returns Abort if another check holds the
        /// flag, OK or Cancel from the user's choice, and No when nothing is offered or an error
        /// occurs.
        /// </summary>
        public DialogResult checkForSWUpdate()
        {
            lock (checkForSWUpdateLock)
            {
                if(isCheckRunning)
                {
                    return DialogResult.Abort;
                }

                isCheckRunning = true;
            }

            DialogResult dialogResult = DialogResult.No;

            log.info("Check for Software Update");

            try
            {
                // In that product scenario the check returns No without looking at the update
                // site.
                if(Registry.IsLyncProduct())
                {
                    log.info("Do not try any Software Update in the Lync Scenario");
                    return dialogResult;
                }

                // Builds the path as site, then relative folder, then file name; for example site
                // S with Outlook 14 and an existing fusion\ofo2010 folder gives
                // S\fusion\ofo2010\setup2010.xml.
                if (Directory.Exists(swUpdateInfo.getSite()))
                {
                    string relativePath = getOlkUpdRelativePath(swUpdateInfo.getSite());
                    string setupXmlFileRelative = Path.Combine(relativePath, SETUP_XML_FILE);
                    string setupXmlFile = Path.Combine(swUpdateInfo.getSite(), setupXmlFileRelative);

                    if (File.Exists(setupXmlFile))
                    {
                        Setup setup = readSetupXmlFile(setupXmlFile);

                        // Both checks run before the test. Each throws if its product is missing
                        // from the setup or a version string is malformed; the catch below logs
                        // that.
                        bool newOfoVersion = checkForNewOfoVersion(setup);
                        bool newMinOdcVersion = checkForMinOdcVersion(setup);

                        // The update is offered only when the setup holds a newer OFO build and
                        // the ODC condition also holds.
                        if (newOfoVersion && newMinOdcVersion)
                        {
                            dialogResult = showSoftwareUpdateMessageBox(setup);

                            if (dialogResult == DialogResult.OK)
                            {
                                string SetupPrg = getSetupPrg(setup);
                                string SetupPrgRelative = Path.Combine(relativePath, SetupPrg);
                                string SetupPrgFile = Path.Combine(swUpdateInfo.getSite(), SetupPrgRelative);

                                // startProcess checks that the file exists again before starting
                                // it.
                                if (File.Exists(SetupPrgFile))
                                {
                                    bool success = startProcess(SetupPrgFile);

                                    if(success)
                                    {
                                        // Runs only when Process.Start reported that a new process
                                        // was started.
                                        closeOutlook();
                                    }
                                }
                                else
                                {
                                    // If the setup program is missing, the full expected path is
                                    // added to the error text so the user can see which file was
                                    // not found.
                                    String Caption = GlobalResources.ProductName;

                                    MessageBox.Show(Common.Properties.Resources.SoftwareUpdateMessageBoxError_Text + SetupPrgFile,
                                                    Caption,
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                    else
                    {
                        log.error(SETUP_XML_FILE + " does not exist");
                    }
                }
                else
                {
                    log.error("Update site does not exist: " + swUpdateInfo.getSite());
                }
            }
            catch (System.Exception ex)
            {
                log.error("Error during Software Update Check {0}", ex);
            }

            // Every path through the catch reaches this reset, because the catch does not rethrow.
            isCheckRunning = false;
            return dialogResult;
        }

        /// <summary>
        /// Runs doCloseOutlook on a background thread so the check thread returns without waiting.
        /// </summary>
        private void closeOutlook()
        {
            Thread closeOutlookThread = new Thread(new ThreadStart(this.doCloseOutlook));
            closeOutlookThread.Name = "CloseOutlookThread";
            closeOutlookThread.SetApartmentState(ApartmentState.MTA);
            closeOutlookThread.IsBackground = true;
            closeOutlookThread.Start();
        }

        private void doCloseOutlook()
        {
            Thread.Sleep(1000);
           
        }

        private bool checkForNewOfoVersion(Setup setup)          
        {
            Version setupVersion = new Version(getProductVersion(setup, OFO_PRODUCT_NAME));
            // new Version throws on an empty or malformed string; the exception reaches the catch
            // in checkForSWUpdate.
            Version installedVersion = new Version(GlobalResources.ProductFileVersion);

            log.info("Current version: " + installedVersion.ToString() + " update folder available version: " + setupVersion.ToString());

            if (setupVersion.Major != OLD_OFO_VERSION_MAJOR)
            {
                if (setupVersion.Major > installedVersion.Major)
                {
                    return true;
                }
                else if (setupVersion.Major == installedVersion.Major &&
                         setupVersion.Minor > installedVersion.Minor)
                {
                    return true;
                }
                else if (setupVersion.Major == installedVersion.Major &&
                         setupVersion.Minor == installedVersion.Minor &&
                         setupVersion.Build > installedVersion.Build)
                {
                    return true;
                }
                else if (setupVersion.Major == installedVersion.Major &&
                         setupVersion.Minor == installedVersion.Minor &&
                         setupVersion.Build == installedVersion.Build &&
                         setupVersion.Revision > installedVersion.Revision)
                {
                    return true;
                }
            }

            return false;
        }

        private bool checkForMinOdcVersion(Setup setup)
        {
            Version odcVersion = new Version(getProductVersion(setup, ODC_PRODUCT_NAME));

            string odcInfVersion = swUpdateInfo.getVersion();

            int indexStart = odcInfVersion.IndexOf('(');
            if (indexStart == -1)
            {
                throw new System.Exception("Couldn't find '(' within ODC informational version");
            }

            int indexEnd = odcInfVersion.IndexOf(')');
            if (indexEnd == -1)
            {
                throw new System.Exception("Couldn't find ')' within ODC informational version");
            }

            Version odcMinVersion = new Version(odcInfVersion.Substring(indexStart + 1, indexEnd - indexStart - 1));

            if (odcMinVersion.Major > odcVersion.Major)
            {
                return true;
            }
            else if (odcMinVersion.Major == odcVersion.Major &&
                     odcMinVersion.Minor > odcVersion.Minor)
            {
                return true;
            }
            else if (odcMinVersion.Major == odcVersion.Major &&
                     odcMinVersion.Minor == odcVersion.Minor &&
                     odcMinVersion.Build > odcVersion.Build)
            {
                return true;
            }
            else if (odcVersion.Major == odcMinVersion.Major &&
                     odcVersion.Minor == odcMinVersion.Minor &&
                     odcVersion.Build == odcMinVersion.Build &&
                     odcMinVersion.Revision > odcVersion.Revision)
            {
                return true;
            }
            else if (odcVersion.Major == odcMinVersion.Major &&
                     odcVersion.Minor == odcMinVersion.Minor &&
                     odcVersion.Build == odcMinVersion.Build &&
                     odcVersion.Revision == odcMinVersion.Revision)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills {0} with the setup's OFO version and {1} with the installed file version. Literal
        /// \n sequences in the resource text are turned into real line breaks first. Returns OK or
        /// Cancel.
        /// </summary>
        private DialogResult showSoftwareUpdateMessageBox(Setup setup)
        {
            String Caption = GlobalResources.ProductName;

            String OdcFileVersion = getProductVersion(setup, OFO_PRODUCT_NAME);

            String OfoFileVersion = GlobalResources.ProductFileVersion;

            return MessageBox.Show(String.Format(Common.Properties.Resources.SoftwareUpdateMessageBox_Text.Replace(@"\n", "\n"), OdcFileVersion, OfoFileVersion),
                                   Caption,
                                   MessageBoxButtons.OKCancel,
                                   MessageBoxIcon.Asterisk);
        }
        #endregion

        #region Read setupXmlFile

        /// <summary>
        /// Opens the file read-only and deserializes it with the serializer made in start(). Any
        /// failure goes to the caller, and the finally block closes the stream on every path.
        /// </summary>
        private Setup readSetupXmlFile(String setupXmlFile)
        {
            FileStream fsSetupXml = null;
            Setup setup = null;

            try
            {
                fsSetupXml = new FileStream(setupXmlFile, FileMode.Open, FileAccess.Read);
                setup = (Setup)ser.Deserialize(fsSetupXml);
                fsSetupXml.Close();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (fsSetupXml != null)
                {
                    fsSetupXml.Close();
                }
            }

            return setup;
        }

        /// <summary>
        /// Linear search that uses the first entry whose name matches exactly; throws when there is
        /// no match, which stops the current check.
        /// </summary>
        private String getProductVersion(Setup setup, String productName)
        {
            String ProductVersion = null;

            for (int i = 0; i < setup.products.Length; i++)
            {
                Product product = setup.products[i];

                if (productName == product.name)
                {
                    ProductVersion = product.version;
                    break;
                }
            }

            if (ProductVersion == null)
            {
                throw new System.Exception("Couldn't find product version of " + productName);
            }

            return ProductVersion;
        }

        /// <summary>
        /// Same search as getProductVersion, but a missing or empty launcher is only logged and
        /// returned as null or empty, so getSetupPrg can fall back.
        /// </summary>
        private string getProductLauncher(Setup setup, string productName)
        {
            string productLauncher = null;

            for (int i = 0; i < setup.products.Length; i++)
            {
                Product product = setup.products[i];

                if (productName == product.name)
                {
                    productLauncher = product.launcher;
                    break;
                }
            }

            if (string.IsNullOrEmpty(productLauncher))
            {
                log.debug("Couldn't find product launcher of " + productName);
            }

            return productLauncher;
        }

        #endregion

        #region Start Software Update

        private String getSetupPrg(Setup setup)
        {
            String SetupPrg = null;
            string odcSetupPrg = null;

            Version version = new Version(getProductVersion(setup, OFO_PRODUCT_NAME));


            if (version.Major == 1 && version.Minor == 1)
            {
                SetupPrg = SETUP_PRG_OFO_V1R1;
            }
            else
            {
                odcSetupPrg = getProductLauncher(setup, OFO_PRODUCT_NAME);

                if(!string.IsNullOrEmpty(odcSetupPrg))
                {
                    SetupPrg = odcSetupPrg;
                }
                else
                {
                    SetupPrg = SETUP_PRG_OFO_V1R2_OUTLOOK_2010;
                }
            }

            return SetupPrg;
        }

        /// <summary>
        /// The file is started through the shell. Returns Process.Start's result, and false when
        /// the file is missing or starting throws. Disposing the Process object frees its handle
        /// but leaves the started program running.
        /// </summary>
        private bool startProcess(string softwareUpdateProgram)
        {
            bool win32ReturnValue = false;

            if (File.Exists(softwareUpdateProgram))
            {
                using (Process Proc = new Process())
                {
                    Proc.StartInfo.FileName = softwareUpdateProgram;
                    Proc.StartInfo.UseShellExecute = true;

                    try
                    {
                        log.info("Start update program: " + softwareUpdateProgram);
                        win32ReturnValue = Proc.Start();
                        log.info("Process.Start returned: " + win32ReturnValue.ToString());
                    }
                    catch (System.Exception ex)
                    {
                        log.error("Error starting update program {0}", ex);
                    }
                }

            }
            else
            {
                log.error("Starting program for update failed, program not found: '" + softwareUpdateProgram);
            }

            return win32ReturnValue;
        }

#endregion

        #region OutlookVersion

        /*
         * Outlook Version major
         * 11 == XP (2003)
         * 12 == 2007
         * 14 == 2010
         * 15 == 2013
         */
        public static int getOutlookVersion()
        {
            log.debug("getOutlookVersion");

            int ole_version = 0;
            string version = olk_version;

            if (!string.IsNullOrEmpty(version))
            {
                Version ver = new Version(version);
                ole_version = ver.Major;
            }

            return ole_version;
        }

        /// <summary>
        /// Maps the Outlook major version to a folder; unknown versions, including 0, get the 2010
        /// folder. Only versions 14 and 15 probe the site and return the first folder that exists.
        /// Other versions, and 14 or 15 when no folder exists, return the mapped folder even if it
        /// is missing, and only log the result.
        /// </summary>
        public static string getOlkUpdRelativePath(string site_path)
        {
            string update_path = "";
            string combine_path = "";

            log.debug("getOlkUpdRelativePath");

            int ole_version = getOutlookVersion();
            log.debug("getOlkUpdRelativePath - current version: " + ole_version.ToString());

            switch (ole_version)
            {
                case OUTLOOK_VERSION_2003:
                    update_path = UPDATE_PATH_OFO_2003;
                    break;
                case OUTLOOK_VERSION_2007:
                    update_path = UPDATE_PATH_OFO_2007;
                    break;
                case OUTLOOK_VERSION_2010:
                    update_path = UPDATE_PATH_OFO_2010;
                    break;
                case OUTLOOK_VERSION_2013:
                    update_path = UPDATE_PATH_OFO_2013;
                    break;
                default:
                    update_path = UPDATE_PATH_OFO_2010;
                    break;
            }

            log.debug("getOlkUpdRelativePath - relative path: " + update_path);

            log.debug("Validate the relative path");

            if (ole_version == OUTLOOK_VERSION_2010)
            {
                log.debug("OLK 2010");

                /* To compatibility  */
                combine_path = Path.Combine(site_path, update_path);

                if (Directory.Exists(combine_path))
                {
                    log.debug("Found valid site path: " + combine_path);
                    return update_path;
                }

                combine_path = Path.Combine(site_path, UPDATE_PATH_OFO);

                if (Directory.Exists(combine_path))
                {
                    log.debug("Found valid site path: " + combine_path);
                    return UPDATE_PATH_OFO;
                }

                combine_path = Path.Combine(site_path, UPDATE_PATH_ROOT);

                if (Directory.Exists(combine_path))
                {
                    log.debug("Found valid site path: " + combine_path);
                    return UPDATE_PATH_ROOT;
                }
            }

            // For version 15 the fallback order is ofo2013, ofo2010, ofo, then the root folder.
            if (ole_version == OUTLOOK_VERSION_2013)
            {
                log.debug("OLK 2013");

                /* To compatibility  */
                combine_path = Path.Combine(site_path, update_path);
                if (Directory.Exists(combine_path))
                {
                    log.debug("Found valid site path: " + combine_path);
                    return update_path;
                }

                combine_path = Path.Combine(site_path, UPDATE_PATH_OFO_2010);

                if (Directory.Exists(combine_path))
                {
                    log.debug("Found valid site path: " + combine_path);
                    return UPDATE_PATH_OFO_2010;
                }

                combine_path = Path.Combine(site_path, UPDATE_PATH_OFO);

                if (Directory.Exists(combine_path))
                {
                    log.debug("Found valid site path: " + combine_path);
                    return UPDATE_PATH_OFO;
                }

                combine_path = Path.Combine(site_path, UPDATE_PATH_ROOT);

                if (Directory.Exists(combine_path))
                {
                    log.debug("Found valid site path: " + combine_path);
                    return UPDATE_PATH_ROOT;
                }
            }

            combine_path = Path.Combine(site_path, update_path);

            if (Directory.Exists(combine_path))
            {
                log.debug("Found valid site path: " + combine_path);
            }
            else
            {
                log.debug("No valid relative path: " + combine_path);
            }

            return update_path;
        }

        /// <summary>
        /// Sets a static field, so it affects every caller; it must be called before a check, or
        /// the folder falls back to the 2010 mapping.
        /// </summary>
        public void setOlkVersion(string version)
        {
            olk_version = version;
        }
        #endregion
    }
}
