/*
 * Serves as the COM class, with a fixed class GUID, that the host creates to reach the instant
 * messaging client. The constructor creates working directories, registers the class object with
 * COM for the process once (not under Mono), and obtains the process-wide ClientPridalor and
 * AutomationPridalor. The host then calls GetAuthenticationInfo, which accepts three exact version
 * strings into static fields, and GetInterface, which returns the client or the automation object.
 * Since the constructor already builds the client, the client gets whatever olkversion held at
 * that moment, which is an empty string unless the public field was set earlier.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using UCCollaborationLib;

namespace fenlaVik
{
    [ClassInterface(ClassInterfaceType.None), Guid("CDCE17C2-9A30-4B2F-9D96-30E936448705"), ComVisible(true)]
    [ComSourceInterfaces(typeof(_IUCOfficeIntegrationEvents))]
    public class fenlaVikOffice: IUCOfficeIntegration, _IUCOfficeIntegrationEvents, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        // Defintion of log4net interface to print log line 
        private static readonly log4net.ILog log = renteRio.Logging.LoggerFactory.getInstance("lib");
        //Variables

        // Name of the folder in %folder%\
        private static string dataDir;
        /// <summary>
        /// Set by InstallDirectories, as dataDir above is; both end up under the temp folder.
        /// </summary>
        private static string logDir;

        //app name

        private static string APPLICATION_NAME = "contactcardapplication";

        //Flag
        private static bool bInitialized = false;
        // cookies for control conection points 
        private static int myCookie=500;

        //IM client object
        public ClientPridalor imClient = null;
        //pridaLor Automation object
        public IAutomation imAutomation = null;
        //olkversion
        public static string olkversion = string.Empty;

        //flags
        private static readonly string supportedOfficeVersionOLK_2010 = "14.0.0.0";
        private static readonly string supportedOfficeVersionOLK_2013 = "15.0.0.0";
        private static readonly string supportedOfficeVersionOLK_2016 = "16.0.0.0";
        public static bool olk2010 = false;
        public static bool olk2013 = false;
        public static bool olk2016 = false;

        /// <summary>
        /// Runs Install, then InitializeCOM, then CreateInterfaces; an exception from directory
        /// creation or COM registration propagates out, so no instance is created.
        /// </summary>
        public fenlaVikOffice()
        {
            log.Debug("fenlaVikOffice library called ("+ ProductInformationalVersion + ")>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            Install();
            InitializeCOM();

            CreateInterfaces();
        }

        public static void SetApplicationName(String host)
        {
            // AutomationPridalor.getInstance() is called first, and the host name is forwarded to
            // the static SetHostApplicationName only when that call returns non-null.
            if (AutomationPridalor.getInstance() != null) AutomationPridalor.SetHostApplicationName(host);
        }

        private static void InitializeCOM()
        {
            try
            {
                // bInitialized is static, so once registration has succeeded it does not run again
                // in the process; until then, every new instance tries again.
                if (!bInitialized)
                {
                    RegistrationServices regging = new RegistrationServices();

                    log.Debug("Start registering COM");

                    log.Debug("Registering COM");
                    log.Debug("ignore regasm in code");

                    // Get the type of the own DLL
                    Type ownType = typeof(fenlaVikOffice);
                    try
                    {
                        log.Debug("Deleting keys");
                        // Removes the InprocServer32 key under this class's CLSID in
                        // HKEY_CLASSES_ROOT; Guid.ToString gives no braces, so they are added
                        // here. If the key is missing or cannot be deleted, the exception is
                        // logged and registration still goes on.
                        Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree("CLSID\\{" + ownType.GUID.ToString() + "}\\InprocServer32");

                    }
                    catch (Exception e)
                    {
                        log.Debug("Deleting keys exception:" + e.Message);
                    }

                    // Register the value of the own DLL as COM assembly
                    log.Debug("Registering Type");
                    // RegisterTypeForComClients takes the class id by ref, so a local copy of the
                    // type's GUID is passed.
                    Guid test = ownType.GUID;
                    // RegisterTypeForComClients registers the type as a class object for the
                    // running process; it writes nothing to the registry.
                    // There is no COM under Mono: the host creates the class itself.
                    if (Type.GetType("Mono.Runtime") == null) regging.RegisterTypeForComClients(ownType, ref test);                                        

                    log.Debug("COM successfully");

                    // This is set only after registration succeeds; any exception skips it and is
                    // rethrown below.
                    bInitialized = true;
                }
                else
                {
                    log.Debug("COM already registered");
                }
            }
            catch (Exception e)
            {
                log.Debug("Failed to initialise COM Server: " + e.Message + " type: "+ Convert.ToString(e.InnerException));
                // Wraps and rethrows the exception, so the failure surfaces from the constructor
                // with the original exception as InnerException.
                throw new Exception("Failed to initialise COM Server", e);
            }
        }

        /// <summary>
        /// Called by MUC IM application to verify that we implement the correct version of the API
        /// </summary>
        /// <param name="_version"></param>
        /// <returns></returns>
        public string GetAuthenticationInfo(string _version)
        {
            log.Debug("Try AuthenticationInfo, version: " + _version);
            if (supportedOfficeVersionOLK_2016 == _version)
            {
                log.Debug("Version: " + supportedOfficeVersionOLK_2016 + " (OLK 2016) is supported");
                olkversion = _version;
                olk2016 = true;
                return "<authenticationinfo>";
            }
            else if (supportedOfficeVersionOLK_2013 == _version)
            {
                log.Debug("Version: " + supportedOfficeVersionOLK_2013 + " (OLK 2013) is supported");
                olkversion = _version;
                olk2013 = true;
                return "<authenticationinfo>";
            }
            else if (supportedOfficeVersionOLK_2010 == _version)
            {
                log.Debug("Version: " + supportedOfficeVersionOLK_2010 + " (OLK 2010) is supported");
                olkversion = _version;
                olk2010 = true;
                return "<authenticationinfo>";
            }
            else
            {
                log.Debug("Version: " + _version + " (OLK unknow) is not supported");
                // A rejected version clears all three flags but leaves olkversion at the last
                // accepted value.
                olk2010 = false;
                olk2013 = false;
                olk2016 = false;
                return null;
            }

        }
        /// <summary>
        /// Called by MUC at Startup.
        /// We give back interfaces for ILyncClient and IAutomation
        /// </summary>
        /// <param name="_version"></param>
        /// <param name="_interface"></param>
        /// <returns></returns>
        public object GetInterface(string _version, OIInterface _interface)
        {
            log.Info("GetInterface of COM");

            // _version is not read. The constructor has already filled imClient, so this line acts
            // only if the public field was reset to null, and even then ClientPridalor.getInstance
            // returns any existing client and ignores olkversion.
            if (imClient == null) imClient = ClientPridalor.getInstance(olkversion);
            if (imAutomation == null) imAutomation = AutomationPridalor.getInstance();

            switch (_interface)
            {
                case OIInterface.oiInterfaceILyncClient:
                    return imClient;

                case OIInterface.oiInterfaceIAutomation:
                    return imAutomation;

                default:
                    // Any other OIInterface value throws instead of returning null.
                    throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Creates the client and automation interfaces
        /// </summary>
        private void CreateInterfaces()
        {
            log.Debug("Create the interfaces");
            //make client ready to use
            if (imClient == null) imClient = ClientPridalor.getInstance(olkversion);
            // The same lazy fill as in GetInterface; both go through the singletons, so repeated
            // calls give the same objects.
            if (imAutomation == null) imAutomation = AutomationPridalor.getInstance();
        }

        public OIFeature GetSupportedFeatures(string _version)
        {
            log.Info("GetSupportedFeatures of COM");
            // A fixed flag set, returned for any _version, including ones that
            // GetAuthenticationInfo rejects.
            return OIFeature.oiFeatureIM | OIFeature.oiFeatureIM2 | OIFeature.oiFeatureIM3 | OIFeature.oiFeatureIMFileTransfer | OIFeature.oiFeatureIMAppSharing | OIFeature.oiFeatureCallRecording;
        }

        public ClientPridalor GetClientInterface()
        {
            log.Info("GetClientInterface");
            // Returns the same client object that GetInterface hands out for
            // oiInterfaceILyncClient.
            return imClient;
        }

        public void OnShuttingDown()
        {
            // Only logs; the client and automation singletons stay in place.
            log.Debug("OLK shutdown");
        }
        #region install

        private static void InstallDirectories()
        {
            // Check existence of application data directory
            string dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "/Corvanta";
            // Each folder is created if it is missing and then checked again; a folder that is
            // still absent raises an exception that fails construction.
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            if (!Directory.Exists(dir))
                throw new Exception("Failed to create " + dir);

            // dataDir holds this app-data path only briefly: it is reassigned below to the
            // temp-based folder, and logDir is built from that folder.
            dataDir = dir + "/contactcardapplication";
            if (!Directory.Exists(dataDir))
                Directory.CreateDirectory(dataDir);
            if (!Directory.Exists(dataDir))
                throw new Exception("Failed to create " + dataDir);


            // Path.GetTempPath returns a path that ends in a directory separator, so the folder
            // name is appended directly.
            string parent = Path.GetTempPath() + "Corvanta";
            if (!Directory.Exists(parent))
                Directory.CreateDirectory(parent);
            if (!Directory.Exists(parent))
                throw new Exception("Failed to create " + parent);
            dataDir = parent + "\\" + APPLICATION_NAME;
            if (!Directory.Exists(dataDir))
                Directory.CreateDirectory(dataDir);
            if (!Directory.Exists(dataDir))
                throw new Exception("Failed to create " + dataDir);

            logDir = dataDir + "\\log";
            if (!Directory.Exists(logDir))
                Directory.CreateDirectory(logDir);
            if (!Directory.Exists(logDir))
                throw new Exception("Failed to create " + logDir);

        }

        // Installs and initialises the Add-In, if not already installed
        private static void Install()
        {
            InstallDirectories();
        }

        public static string ProductInformationalVersion
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Reads the file version from AssemblyFileVersionAttribute. GetCustomAttribute
                // returns null when the assembly has no such attribute, and reading Version then
                // throws NullReferenceException, which would also fail the constructor's first log
                // line.
                AssemblyFileVersionAttribute attribute = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyFileVersionAttribute));
                return attribute.Version;
            }
        }

        public static bool Olk2010Version
        {
            get
            {
                // These readers return the flags that GetAuthenticationInfo last wrote; all three
                // start out false.
                return olk2010;
            }
        }
        public static bool Olk2013Version
        {
            get
            {
                return olk2013;
            }
        }
        public static bool Olk2016Version
        {
            get
            {
                return olk2016;
            }
        }
        #endregion install

        
        /// <summary>
        /// Implementation of IConnectionPointContainer interface
        /// </summary>
        /// <param name="ppEnum"></param>
        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new System.NotSupportedException();
        }
        public void FindConnectionPoint(ref Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            //Get the GUID of the _IContactEvents interface
            GuidAttribute attrGuid = (GuidAttribute)Attribute.GetCustomAttribute(
                            typeof(_IContactEvents), typeof(GuidAttribute));
            // The _IContactEvents GUID is read only to log it beside the requested riid; nothing
            // compares the two, and this object is returned for any interface id.
            string guidInterface = riid.ToString();
            string guidInterface2 = attrGuid.Value;
            log.Debug("FindConnectionPoint of the lib: "+ guidInterface +" my lib: "+ guidInterface2);
            ppCP = this;
        }
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            // Static counter starting at 500 and separate from ClientPridalor's: the first Advise
            // gets 500 and the next gets 501, shared across all instances.
            pdwCookie = myCookie;
            myCookie++;
        }
        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            throw new System.NotSupportedException();
        }
        public void GetConnectionInterface(out Guid pIID)
        {
            log.Debug("GetConnectionInterface");
            throw new System.NotSupportedException();
        }
        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
        {
            log.Debug("GetConnectionPointContainer");
            throw new System.NotSupportedException();
        }
        public void Unadvise(int dwCookie)
        {
            // Unlike ClientPridalor, Unadvise here only logs and does not throw, so a host can
            // release a cookie without getting an error.
            log.Debug("Unadvise");
        }

    }
}
