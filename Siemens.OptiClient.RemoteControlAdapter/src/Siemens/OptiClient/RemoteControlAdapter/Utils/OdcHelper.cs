/*
 * Static helpers that find plugin services, read the user's identity and configuration, and probe
 * the Windows registry for the chat/call client settings. Service lookups go through
 * PluginManager, either by type or by scanning all services for a matching Id. Three static fields
 * hold state between calls: the cached UC user id, the cached limited-mode service and the
 * preferred-device flag. getLimitedModeServiceStatus only reports something after
 * queryOpenLimitedModeWebService has found the service, and isPreferedDeviceODC falls back to
 * whatever setPreferedDeviceIsODC last stored. Registry probes use readRegistry (the process's
 * default view), readRegistry64 (the 64-bit view) or GetRegistryValue (an explicit view with a
 * default value).
 */
using System;
using System.Collections.Generic;
using System.Text;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.ProfessionalService;
using Siemens.OptiClient.UserDeviceService;
using Siemens.OptiClient.RemoteControlObjects;
using Microsoft.Win32;
using Siemens.Symphonia.Services;
using Siemens.OptiClient.SharedServices.PresenceService;
using static Siemens.Symphonia.Services.PresenceService.PresenceManagement31;
using System.Diagnostics;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils
{
    using Service = Siemens.OptiClient.Plugins.Services.Service;
    using ProfessionalService = Siemens.OptiClient.ProfessionalService.ProfessionalService;
    using UserDeviceService = Siemens.OptiClient.UserDeviceService.UserDeviceService;

    public static class OdcHelper
    {
        /// <summary>
        /// Shared by every helper below, all of which log under the adapter's common category.
        /// </summary>
        static private ILogger log = LoggerFactory.GetCurrentClassLogger(LogCategory.CATEGORY);

        /// <summary>
        /// Written only by setPreferedDeviceIsODC and read by isPreferedDeviceODC; it stays false
        /// until something sets it.
        /// </summary>
        private static bool preferedDeviceIsODC = false;
        /// <summary>
        /// Cache for getUCUserID; null means the id has not been looked up yet.
        /// </summary>
        static private string UCUserID = null;

        // registry 
        private static readonly string REGISTRY_ENTRY = "LyncIntegration";

        // key and entry for reading DBS version info
        private const string DEFAULT_REG_KEY_ODC = @"SOFTWARE\Elmerio\PridaLor";
        private const string VERSION_KEY = "InfoEdition";

        /// <summary>
        /// Cache for queryOpenLimitedModeWebService; it stays null while no matching service has
        /// been found.
        /// </summary>
        private static Service limitedmode_service = null;
        /// <summary>
        /// Compared case-insensitively with each service Id, so "webclientlimitedmodeservice" would
        /// also match.
        /// </summary>
        static private string limitedMode_service_name = "WebClientLimitedModeService";

        // configuration key of the config property holding the user
        // id used for UC logon (retrieved from ODC configuration).
        private const string UC_USER_ID_FROM_ODC_CONFIG = "siemens.opticlient.sharedservices.sharedservicesprovider/connection/userid";

        //constant used to evaluate registry for MS Lync
        private static readonly string REGKEY_LYNC_VALUE = "Lync";

        /// <summary>
        /// Checked before REGKEY_PATH_WOW by sendKeysToLync; the WOW path is only read when this
        /// one gives nothing.
        /// </summary>
        private static readonly string REGKEY_PATH = @"SOFTWARE\Siemens\PridaLor\Fusion";
        private static readonly string REGKEY_PATH_WOW = @"SOFTWARE\Wow6432Node\Siemens\PridaLor\Fusion";

        // value for enabling Microsoft Lync key sending
        private const string REGKEY_MSLYNCKEYS_ENTRY = "SendKeysToLync";
        private const string REGKEY_MSLYNC_MODE_ENTRY = "TelephonyMode";
        private const string REGKEY_MSLYNC_MODE2_ENTRY = "OCTelephonyMode";
        private const int REGKEY_MSLYNC_MODE_UC = 1;
        /// <summary>
        /// areMSLyncCallsAllowed compares the policy value as a decimal string, so only a stored
        /// value of "5" blocks calls.
        /// </summary>
        private const int REGKEY_MSLYNC_MODE_IM_ONLY = 5;

        // registry key and values for Microsoft Lync 2013 on 32/64
        private const string REGKEY_MSLYNC2013_64_PATH = @"SOFTWARE\Wow6432Node\Microsoft\Office\15.0\Registration\{0EA305CE-B708-4D79-8087-D636AB0F1A4D}";
        private const string REGKEY_MSLYNC2013_PATH = @"SOFTWARE\Microsoft\Office\15.0\Registration\{0EA305CE-B708-4D79-8087-D636AB0F1A4D}";
        private const string REGKEY_MSLYNC2013_ENTRY = "ProductName";
        private const string REGKEY_MSLYNC2013_BASIC_64_PATH = @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Office15.LYNCENTRY";
        private const string REGKEY_MSLYNC2013_BASIC_PATH = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\Office15.LYNCENTRY";
        private const string REGKEY_MSLYNC2013_BASIC_ENTRY = "DisplayName";
        private const string REGKEY_MSLYNC2013_FULL_64_PATH = @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Office15.LYNC";
        private const string REGKEY_MSLYNC2013_FULL_PATH = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\Office15.LYNC";
        private const string REGKEY_MSLYNC2013_FULL_ENTRY = "DisplayName";
        // registry key and value for Microsoft Lync (32/64 bit + Office14/15)
        private const string REGKEY_MSLYNC2010_64_PATH = @"SOFTWARE\Wow6432Node\Microsoft\Office\15.0\Registration\{0EA305CE-B708-4D79-8087-D636AB0F1A4D}";
        private const string REGKEY_MSLYNC2010_PATH = @"SOFTWARE\Microsoft\Office\15.0\Registration\{0EA305CE-B708-4D79-8087-D636AB0F1A4D}";
        private const string REGKEY_MSLYNC2010_ENTRY = "ProductName";

        // dynamically load the plugin service
        static public Service queryPridaLorService(Type serviceType)
        {
            return PluginManager.GetService(serviceType);
        }

        // get the Elmerio Service Colaboration WhiteBoard for 
        static public ProfessionalService getOSCServiceWhiteboard()
        {
            // The as cast yields null both when no service is registered and when the service is
            // of another type, so callers must check for null.
            return queryPridaLorService(typeof(ProfessionalService)) as ProfessionalService;
        }

        // remove "+" in case of number being a string
        static public string removeLeadingPlus(string number)
        {
            string tempresult = number;
            // A null number passes through unchanged, and only the first character is stripped:
            // "+4989" gives "4989", while "++1" gives "+1".
            if (number != null && number.StartsWith("+"))
            {
                tempresult = number.Substring(1, number.Length - 1);
            }
            return tempresult;
        }

        // user the OD Login information or access the OS Connection Configuration 
        static public string getMyOwnSymphoniaId()
        {
            string id = null;
            try
            {
                // Any exception from the lookup is logged below, and null is returned instead of
                // being thrown to the caller.
                id = getUCUserID();
                log.Info("myOwnSymphoniaId: " + id);
            } catch (Exception e)
            {
                log.Error("unexpected exception during execute getMyOwnSymphoniaId", e);
            }
            return id;
        }

        static public string getUCUserID()
        {
            // Once the field is non-null, even an empty string from the config fallback, later
            // calls return it without asking the service or the config again.
            if (UCUserID == null)
            {
                // we need to take the server connection logon paramter, as the ODC can access PC_CA_Client, or OpenStage login, who might have SIP-URI syntax
                ProfessionalService pService = getOSCServiceWhiteboard();
                if (pService != null)
                {
                    // The logon parameter's SymUserId is preferred over the config value because
                    // it is read first, and the config is consulted only when it is null or empty.
                    UCUserID = pService.SymphoniaServicesLogonParameter.SymUserId;
                }
                // if the user ID cannot be retrieved from the logon params, try to get it from the
                // ODC configuration
                if (string.IsNullOrEmpty(UCUserID))
                {
                    log.Info("failed getting the symUserId from the logon parameters, searching in the config info");
                    // The empty default means a missing config entry leaves the cache as "" rather
                    // than null.
                    UCUserID = Siemens.OptiClient.Config.Config.GetString(UC_USER_ID_FROM_ODC_CONFIG, "");
                    log.Info("got the UC user ID from ODC config : >"+UCUserID+"<");
                }
                log.Info("got the UC user ID: >" + UCUserID + "<");
            }
            return UCUserID;
        }

        static public String getResultText(ServiceResultArgs result)
        {
            string resultText = "";
            // A null result yields "". Otherwise the text looks like "Done : True Successful :
            // False : ProblemText : x\n", with each optional part added only when present.
            if (result != null)
            {
                resultText += "Done : " + result.Done;
                resultText += " Successful : " + result.Successful;
                resultText += " : ";
                if (result.ProblemText != null)
                {
                    resultText += "ProblemText : " + result.ProblemText + "\n";
                }
                if (result.SolutionText != null)
                {
                    resultText += "SolutionText : " + result.SolutionText + "\n";
                }
                if (result.Exception != null)
                {
                    resultText += "Exception : " + result.Exception.GetType().Name + " : " + result.Exception.Message + "\n";
                }
            }
            return resultText;
        }

        static public bool isPersonalEdition()
        {
            bool result = false;
            // Only the exact value "Personal Edition" counts; any other value, or the "dummy"
            // default used when the entry is absent, yields false.
            string val = Siemens.Runtime.Registry.Read(Siemens.Runtime.Registry.RegistryRoots.LocalMachine, DEFAULT_REG_KEY_ODC, VERSION_KEY, "dummy", false);
            if ((!String.IsNullOrEmpty(val)) && ((val.Equals("Personal Edition"))))
            {
                result = true;
            }
            return result;
        }

        static public UserDeviceService queryPridaLorUserDeviceService()
        {
            UserDeviceService odc = null;

            // This is a direct cast rather than as, so a registered service of another type throws
            // InvalidCastException here.
            UserDeviceService uds = (UserDeviceService)PluginManager.GetService(typeof(UserDeviceService));

            // The Id must match exactly and is case-sensitive; a service with another Id leaves
            // the result null.
            if ((uds != null) && "UserDeviceService" == uds.Id)
            {
                odc = uds;
            }

            return odc;
        }

        static public string getONS()
        {
            string ons = "";
            UserDeviceService udss = queryPridaLorUserDeviceService();

            if (udss != null)
            {
                Siemens.OptiClient.UserDeviceService.DeviceInfo[] odcDeviceList = udss.GetAllDevices(); // the device list from UserDeviceService
                if (odcDeviceList != null)
                {
                    Device[] devices = new Device[odcDeviceList.Length];
                    // The first device flagged OneNumberService wins, and its Address is returned.
                    // If there are no devices, no flagged device, a null list or no service, the
                    // result is "".
                    for (int index = 0; index < odcDeviceList.Length; index++)
                    {
                        if (odcDeviceList[index].OneNumberService)
                        {
                            ons = odcDeviceList[index].Address;
                            break;
                        }
                    }
                }
                else
                {
                    log.Warn("odcDeviceLists = null");
                }
            }
            else
            {
                log.Error("UserDeviceService = null");
            }

            return ons;
        }

        /// <summary>
        /// Provides the ODC Sip Primaryline
        /// </summary>
        /// <returns>the ODC Sip Primaryline</returns>
        static public string getOwnOdcSipPrimaryline()
        {
            // The empty default means callers see "" rather than null when no primary line is
            // configured.
            return Siemens.OptiClient.Config.Config.GetString(@"siemens.opticlient.sipfunctional.sipfunctionalprovider/primaryline/id", "");
        }

        /// <summary>
        /// Determines, whether to use WebBrowser or WebPage.WebView
        /// </summary>
        /// <returns>True, if WebPage.WebView is configured to be used</returns>
        static internal Boolean shouldUseWebView()
        {
            Boolean useWebView = false;
            // A missing entry reads as the default 1, so web views are used unless the value is
            // set to something other than 1 (for example 0 or 2).
            if (Siemens.OptiClient.Runtime.Registry.ReadInt32("RemoteControlAdapter.UseWebViews", 1) == 1)
            {
                useWebView = true;
            }
            return useWebView;
        }

        static internal void setPreferedDeviceIsODC(Boolean isOdc)
        {
            preferedDeviceIsODC = isOdc;
        }

        /// <summary>
        /// Checks, if the ODC should be used as prefered device
        /// </summary>
        /// <returns></returns>
        static public bool isPreferedDeviceODC()
        {
            // personal edition must be considered
            string odsPrimaryLine = getOwnOdcSipPrimaryline();
            // A Personal Edition with a non-empty primary line returns true whatever the stored
            // flag says. In every other case the flag set through setPreferedDeviceIsODC decides.
            if (OdcHelper.isPersonalEdition())
            {
                log.Info("Personal Edition found");
                if (!String.IsNullOrEmpty(odsPrimaryLine))
                {
                    log.Info("the personal edition supports no PridaLor, but primary line is available");
                    return true;
                }
            }
            return preferedDeviceIsODC;
        }


        /// <summary>
        /// Reduces an adress to considing only relevant characters for Routing and CTI.
        /// </summary>
        static public string Reduce(string adress)
        {
            log.Debug("to reduce:" + adress);
            string reducedAdress = "";
            // adress must not be null, since its Length is read directly. Only digits, '#' and '*'
            // survive, so "+49 (89) 123-4" reduces to "49891234".
            for (int i = 0; i < adress.Length; i++)
            {
                string character = adress.Substring(i, 1);
                switch (character)
                {
                    case "1":
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                    case "8":
                    case "9":
                    case "0":
                    case "#":
                    case "*":
                        reducedAdress += adress.Substring(i, 1);
                        break;
                }
            }
            log.Debug("Reduced:" + reducedAdress);
            return reducedAdress;
        }

        /// <summary>
        /// Provides the PridaLor LimitedMode Web Service
        /// </summary>
        /// <returns></returns>
        static public Service queryOpenLimitedModeWebService()
        {
            log.Debug("queryOpenLimitedModeWebService");
            // A found service is reused on later calls. A failed search stores null, so the next
            // call scans the services again.
            if (limitedmode_service != null)
            {
                return limitedmode_service;
            }

            Service resultservice = null;

            IEnumerable<Service> serviceList = PluginManager.GetServices<Service>();
            foreach (Service otherservice in serviceList)
            {
                // Null entries are skipped, and the Id is lowercased on both sides so the
                // comparison ignores case.
                if (otherservice != null && otherservice.Id.ToLower() == limitedMode_service_name.ToLower())
                {
                    log.Debug("Limited mode service found");
                    resultservice = otherservice;
                    break;
                }
            }
            limitedmode_service = resultservice;
            return resultservice;
        }

        static public bool getLimitedModeServiceStatus()
        {
            // Reads only the cache and never triggers a lookup; it returns false until
            // queryOpenLimitedModeWebService has found the service.
            if (limitedmode_service != null)
            {
                return limitedmode_service.IsConnected;
            }

            return false; // default
        }

        static public bool IsLyncProduct()
        {
            bool result = false;
            // The entry defaults to 0 when absent, and only the value 1 counts as integration; 0,
            // 2 or any other number gives false.
            int lyncRegistryValue = Siemens.OptiClient.Runtime.Registry.ReadInt32(REGISTRY_ENTRY, 0);

            switch (lyncRegistryValue)
            {
                case 1:
                    log.Info("Lync integration detected");
                    result = true;
                    break;
                default: break;
            }

            return result;
        }

        static private string presence_service_name = "PridaLorUserStatus";
        static public UserStatusService queryPridaLorPresenceService()
        {
            Service resultservice = null;

            // Only services of type UserStatusService are listed, and the Id must equal
            // presence_service_name exactly; otherwise null is returned.
            IEnumerable<Service> serviceList = PluginManager.GetServices<UserStatusService>();
            foreach (Service otherservice in serviceList)
            {
                if (otherservice != null && otherservice.Id == presence_service_name)
                {
                    resultservice = otherservice as UserStatusService;
                    break;
                }
            }
            return resultservice as UserStatusService;
        }

        static public Siemens.Symphonia.Services.PresenceService.PresenceManagement31.UserStatus GetStatusByString(string sUserStatus)
        {
            UserStatusService presenceService = queryPridaLorPresenceService();
            // There is no null check, so a presence service must be registered before this is
            // called; otherwise the call throws NullReferenceException.
            return presenceService.GetStatusByString(sUserStatus);
        }

        // --- SendKeys To Lync ---

        /// <summary>
        /// Reads a named registry value below HKEY_LOCAL_MACHINE or HKEY_CURRENT_USER
        /// </summary>
        /// <param name="hive">Local or CurrentUser base key</param>
        /// <param name="key">Key path (excluding the root)</param>
        /// <param name="value">Name of the entry holding the wanted value</param>
        /// <param name="defaultValue">Value returned if lookup fails</param>
        /// <param name="view">Target registry view (x64/x86) of registry, where the value is to be looked up</param>
        /// <returns>Value of the key on success, defaultValue otherwise</returns>
        public static object GetRegistryValue( RegistryHive hive, string key, string value, object defaultValue = null, RegistryView view = RegistryView.Default )
        {
            try
            {
                // A missing subkey makes subKey null, so the GetValue call throws. That exception,
                // like any other here, is swallowed, and defaultValue is returned.
                using ( var hklm = RegistryKey.OpenBaseKey( hive, view ) )
                using ( var subKey = hklm.OpenSubKey( key ) )
                    return subKey.GetValue( value, defaultValue );
            }
            catch { }
            return defaultValue;
        }

        public static bool useMSLyncChatProvider()
        {
            // use MS lync if value == any value
            if (GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine,
                @"Software\Siemens\NorsaRio\AppIntegration\Outlook\Config",
                "UseLyncForChat", string.Empty, Microsoft.Win32.RegistryView.Registry32).ToString().Equals(""))
            {
                return false;
            }
            return true;
        }
        public static bool useMSLyncCallProvider()
        {
            // use MS lync for calls if value == any value
            if (GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine,
                @"Software\Siemens\NorsaRio\AppIntegration\Outlook\Config",
                "AllowLyncCallFromFusion", string.Empty, Microsoft.Win32.RegistryView.Registry32).ToString().Equals(""))
            {
                return false;
            }
            return true;
        }
        public static bool allowLyncPreferredDevice()
        {
            // use MS lync as preferred device if value == any value
            if (GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine,
                @"Software\Siemens\NorsaRio\AppIntegration\Outlook\Config",
                "AllowLyncAsPreferredDevice", string.Empty, Microsoft.Win32.RegistryView.Registry32).ToString().Equals(""))
            {
                return false;
            }
            return true;
        }

        public static bool isMSLyncInstalled()
        {
            // Four probes run in order and the first non-null value returns true. The first three
            // use the 32-bit view and the last repeats the Capabilities probe in the 64-bit view.
            object installationPath = GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine,
                @"Software\Microsoft\Communicator",
                "InstallationDirectory",
                null,
                Microsoft.Win32.RegistryView.Registry32);

            if (installationPath != null)
            {
                return true;
            }

            //Try new registry entries for Lync/Skype for Business
            // "Microsoft Lync 2013" 
            // "Software\Microsoft\Office\15.0\Lync\InstallRoot" "Path"
            // "Lync 2013" 
            // "Software\Microsoft\Office\15.0\Lync\Capabilities" "ApplicationName"

            installationPath = GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine,
                @"Software\Microsoft\Office\15.0\Lync\Capabilities",
                "ApplicationName",
                null,
                Microsoft.Win32.RegistryView.Registry32);

            if (installationPath != null)
            {
                return true;
            }

            installationPath = GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine,
                @"Software\Microsoft\Office\15.0\Lync\InstallRoot",
                "Path",
                null,
                Microsoft.Win32.RegistryView.Registry32);

            if (installationPath != null)
            {
                return true;
            }

            installationPath = GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine,
                @"Software\Microsoft\Office\15.0\Lync\Capabilities",
                "ApplicationName",
                null,
                Microsoft.Win32.RegistryView.Registry64);

            if (installationPath != null)
            {
                return true;
            }

            return false;
        }

        public static bool sendKeysToLync()
        {
            // The plain path is read first and the WOW6432Node path only when it yields null or
            // empty. A missing value, an empty value or "0" gives false; any other text, such as a
            // DWord 1 read back as "1", gives true.
            string sKeysToLync = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_PATH, REGKEY_MSLYNCKEYS_ENTRY);
            if (string.IsNullOrEmpty(sKeysToLync))
            {
                sKeysToLync = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_PATH_WOW, REGKEY_MSLYNCKEYS_ENTRY);
            }

            if (string.IsNullOrEmpty(sKeysToLync))
            {
                return false;
            }

            if (sKeysToLync.Equals("0"))
            {
                return false;
            }

            return true;
        }

        // Lync Path for Voice Over IP
        public static string getLyncInstallPath(bool lyncType2010 = true)
        {
            string val = null;
            // The 64-bit fallback below is tried only on a 64-bit OS, only when lyncType2010 is
            // false, and only when the default-view reads found nothing.
            bool isOS64 = IsOS64();
            if (lyncType2010)
            {// 2010
                // With the default argument only the REGKEY_LYNCPATH InstallationDirectory is
                // read, and null is returned when it is missing.
                val = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH, REGVAL_LYNCPATH);
            }
            else
            {//2013
                val = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                // When the version key has no InstallationDirectory, the InstallRoot subkey's Path
                // value is tried next.
                if (val == null) {
                    //if lync 2013 does not have installation path, read from 365 subkey. Ref: SKFIVE-115
                    val = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                }
            }

            if (val == null && isOS64 && !lyncType2010) //2013
            {
                val = readRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                if (val == null) {
                    //if lync 2013 does not have installation path, read from 365 subkey. Ref: SKFIVE-115
                    val = readRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                }
            }

            return val;
        }

        public static string readRegistry(RegistryKey regKey, string subKey, string keyName)
        {
            string result = null;
            try
            {
                // The subkey is opened read-only in the calling process's default registry view,
                // and a missing subkey returns null straight away.
                Microsoft.Win32.RegistryKey lmKey = regKey.OpenSubKey(subKey);
                if (lmKey == null) return null;
            // A missing value makes GetValueKind throw; the catch below then returns the
            // still-null result. Kinds not listed here, such as None or Unknown, also leave it
            // null.
            switch (lmKey.GetValueKind(keyName))
            {
                case Microsoft.Win32.RegistryValueKind.Binary:
                    byte[] regByte = (byte[])lmKey.GetValue(keyName);
                    if( regByte.Length >0 )
                        result = Convert.ToString( regByte[0] );
                    break;
                case Microsoft.Win32.RegistryValueKind.DWord:
                    result = lmKey.GetValue(keyName).ToString();
                    break;
                case Microsoft.Win32.RegistryValueKind.String:
                case Microsoft.Win32.RegistryValueKind.ExpandString:
                    result = (string)lmKey.GetValue(keyName);
                    break;
                case Microsoft.Win32.RegistryValueKind.MultiString:
                    string[] regArray = (string[])lmKey.GetValue(keyName);
                    if (regArray.Length > 0)
                        result = regArray[0];
                    break;
                case Microsoft.Win32.RegistryValueKind.QWord:
                    // The stored long is reinterpreted as unsigned, so -1 becomes
                    // "18446744073709551615".
                    ulong regInt = unchecked((ulong)(long)lmKey.GetValue(keyName));
                    result = regInt.ToString();
                    break;
            }
            }
            catch (Exception execCount)
            {
                string failMsg = (execCount.Message);
                return result;
            }

            return result;
        }

        public static string readRegistry64(RegistryKey regKey, string subKey, string keyName)
        {
            string result = null;
            // LocalMachine is also the fallback for any base key other than LocalMachine or
            // CurrentUser.
            RegistryHive parentHive = RegistryHive.LocalMachine;
            try
            {
                if (regKey == Microsoft.Win32.Registry.LocalMachine)
                {
                    parentHive = RegistryHive.LocalMachine;
                } 
                else if (regKey == Microsoft.Win32.Registry.CurrentUser)
                {
                    parentHive = RegistryHive.CurrentUser;
                }
                // The key is opened in the 64-bit view whatever the process's bitness, which lets
                // a 32-bit process read entries outside WOW6432Node.
                using( Microsoft.Win32.RegistryKey lKey = Microsoft.Win32.RegistryKey.OpenBaseKey(parentHive, RegistryView.Registry64).OpenSubKey(subKey, false))
                {
                    if (lKey == null) return null;
                    // Value kinds are converted exactly as in readRegistry, so both methods return
                    // the same text for the same stored value.
                    switch (lKey.GetValueKind(keyName))
                    {
                        case Microsoft.Win32.RegistryValueKind.Binary:
                            byte[] regByte = (byte[])lKey.GetValue(keyName);
                            if (regByte.Length > 0)
                                result = Convert.ToString(regByte[0]);
                            break;
                        case Microsoft.Win32.RegistryValueKind.DWord:
                            result = lKey.GetValue(keyName).ToString();
                            break;
                        case Microsoft.Win32.RegistryValueKind.String:
                        case Microsoft.Win32.RegistryValueKind.ExpandString:
                            result = (string)lKey.GetValue(keyName);
                            break;
                        case Microsoft.Win32.RegistryValueKind.MultiString:
                            string[] regArray = (string[])lKey.GetValue(keyName);
                            if (regArray.Length > 0)
                                result = regArray[0];
                            break;
                        case Microsoft.Win32.RegistryValueKind.QWord:
                            ulong regInt = unchecked((ulong)(long)lKey.GetValue(keyName));
                            result = regInt.ToString();
                            break;
                    }
                }
            }
            catch (Exception getException)
            {
                string exp = (getException.Message);
                // Unlike readRegistry, a failure here is logged, for example when the value is
                // missing, before null is returned.
                log.Error("readRegistry64 exception: " + exp);
                return result;
            }

            return result;
        }

        public static bool IsOS64()
        {
            bool isOS64 = false;
            try
            {
                // This answers for the OS, not the process, so it is true for a 32-bit process on
                // a 64-bit Windows.
                if (Environment.Is64BitOperatingSystem)
                {
                    log.Debug("Is64BitOperatingSystem, sysWOW64: " + Environment.GetEnvironmentVariable("SysWOW64"));
                    isOS64 = true;
                }
                else
                {
                    log.Debug("system32: " + Environment.GetEnvironmentVariable("system32"));
                    isOS64 = false;
                }
            }
            catch (Exception CheckException)
            {
                // If the check throws, the exception is logged and false is returned.
                log.Fatal("Exception isOS64:", CheckException);
            }

            return isOS64;
        }

        public static bool isLyncType2010()
        {
            string subVal = null;
            bool isOS64;
            // get lync installation path
            isOS64 = IsOS64();
          
            // Returns true when the 2010 key has an InstallationDirectory, and also when no
            // install path is found at all. It returns false only when one of the version-2013
            // paths is found.
            subVal = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH, REGVAL_LYNCPATH);
            if (subVal == null)
            {
                //try 2013 versions
                subVal = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                if (subVal == null)
                {
                    //if lync 2013 does not have installation path, read from 365 subkey. Ref: SKFIVE-115
                    subVal = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                }
                // A hit in the default view decides the version at once; only when that fails are
                // the same two paths retried in the 64-bit view on a 64-bit OS.
                if (subVal != null)
                {
                    return false;
                }
                else
                {
                    if (subVal == null && isOS64)
                    {
                        subVal = readRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);

                        if (subVal == null) {
                            //if lync 2013 does not have installation path, read from 365 subkey. Ref: SKFIVE-115
                            subVal = readRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                        }
                        if (subVal != null)
                        {
                            return false;
                        }
                    }
                }

            }

            return true;
        }

        public static bool areMSLyncCallsAllowed()
        {
            string sMode = null;
            // get LYNC telephony Mode. Default is UC
            if (isLyncType2010())
            {
                log.Debug("Check if MS Lync 2010 calls are allowed");
                sMode = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_MSLYNC2010_MOCE_PATH, 
                    REGKEY_MSLYNC_MODE_ENTRY);
                // The WOW6432Node policy path is read only when the plain policy path gives null
                // or empty.
                if (string.IsNullOrEmpty(sMode))
                {
                    sMode = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_MSLYNC2010_MOCE_PATH_WOW,
                        REGKEY_MSLYNC_MODE_ENTRY);
                }

                // A missing TelephonyMode policy allows calls. Only the IM-only value "5" forbids
                // them, and any other value such as "1" falls through to true.
                if (string.IsNullOrEmpty(sMode))
                {//entry does not exist
                    return true;
                }
                else if (sMode.Equals(REGKEY_MSLYNC_MODE_IM_ONLY.ToString()))
                {
                    return false;
                }
            }
            else
            {
                log.Debug("Check if MS Lync 2013 calls are allowed");
                sMode = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_MSLYNC2013_MOCE_PATH,
                    REGKEY_MSLYNC_MODE_ENTRY);
                // The version-2013 policy check follows the same order and rules as the 2010
                // branch, only with different key paths.
                if (string.IsNullOrEmpty(sMode))
                {
                    sMode = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_MSLYNC2013_MOCE_PATH_WOW,
                        REGKEY_MSLYNC_MODE_ENTRY);
                }

                if (string.IsNullOrEmpty(sMode))
                {//entry does not exist
                    return true;
                }
                else if (sMode.Equals(REGKEY_MSLYNC_MODE_IM_ONLY.ToString()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Telephony policy keys read by areMSLyncCallsAllowed, chosen by the result of
        /// isLyncType2010. Each _WOW variant is read only when the plain path gives nothing.
        /// </summary>
        private static readonly string REGKEY_MSLYNC2010_MOCE_PATH = @"SOFTWARE\Policies\Microsoft\Communicator";
        private static readonly string REGKEY_MSLYNC2013_MOCE_PATH = @"SOFTWARE\Policies\Microsoft\Office\15.0\Lync";
        private static readonly string REGKEY_MSLYNC2010_MOCE_PATH_WOW = @"SOFTWARE\Wow6432Node\Policies\Microsoft\Communicator";
        private static readonly string REGKEY_MSLYNC2013_MOCE_PATH_WOW = @"SOFTWARE\Wow6432Node\Policies\Microsoft\Office\15.0\Lync";

        // values for looking up MS Lync installation path
        private static readonly string REGVAL_LYNCPATH_ENTRY = "InstallationDirectory";
        /// <summary>
        /// Install-path locations probed by getLyncInstallPath and isLyncType2010. The InstallRoot
        /// key is read with its own value name, Path, instead of InstallationDirectory.
        /// </summary>
        private static readonly string REGKEY_LYNCPATH = @"SOFTWARE\Microsoft\Communicator";
        private static readonly string REGVAL_LYNCPATH = "InstallationDirectory";
        private static readonly string REGVAL_LYNCALWAYSONTOP = "AlwaysOnTop";
        private static readonly string REGVAL_LYNCAUTORUN = "AutoRunWhenLogonToWindows";
        private static readonly string REGVAL_LYNC2013AUTORUN = "Lync";
        private static readonly string REGKEY_LYNCPATH_2013 = @"SOFTWARE\Microsoft\Office\15.0\Lync";
        private static readonly string REGKEY_LYNCPATH_2013_365 = @"SOFTWARE\Microsoft\Office\15.0\Lync\InstallRoot";
        private static readonly string REGVAL_LYNCPATH_2013_365 = "Path";

    } // OdcHelper
}
