using Microsoft.Win32;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLorFusion.Lync.Exe.Properties;
using System;
using System.Resources;
using System.Threading;
using System.IO;

namespace Siemens.PridaLorFusion.Lync.Exe
{
    public static partial class Registry
    {
        #region constants

        static readonly string REGKEY_ADDINPATH = @"SOFTWARE\Siemens\NorsaRio\AppIntegration\Lync";
        static readonly string REGKEY_ADDINPATH_MOC = @"SOFTWARE\Siemens\NorsaRio\AppIntegration\MOC";
        static readonly string REGKEY_ADDIN = @"SOFTWARE\Siemens\NorsaRio\AppIntegration";
        static readonly string REGKEY_ADDIN_ENABLE_TRACEEX = "EnableTraceEx";
        static readonly string REGVAL_ADDINPATH = "ApplicationPath";
        static readonly string REGVAL_ADDINLYNCSTARTTIME = "LyncStartTime";

        static readonly string REGKEY_APPLETPATH = @"SOFTWARE\Policies\Microsoft\Communicator";
        static readonly string REGVAL_APPLETPATH = "TabURL";

        static readonly string REGKEY_LYNCPATH = @"SOFTWARE\Microsoft\Communicator";
        static readonly string REGKEY_LYNC2013PATH = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

        static readonly string REGVAL_LYNCPATH = "InstallationDirectory";
        static readonly string REGVAL_LYNCALWAYSONTOP = "AlwaysOnTop";
        static readonly string REGVAL_LYNCAUTORUN = "AutoRunWhenLogonToWindows";
        static readonly string REGVAL_LYNC2013AUTORUN = "Lync";
        static readonly string REGKEY_LYNCPATH_2013 = @"SOFTWARE\Microsoft\Office\15.0\Lync";

        static readonly string REGKEY_LYNC2010_CALL = @"SOFTWARE\Microsoft\Communicator\SessionManager\Apps\{D5C94946-67D2-45E1-A7F5-34BEA9A144A0}";
        static readonly string REGKEY_LYNC2010_ADHOCCONF = @"SOFTWARE\Microsoft\Communicator\SessionManager\Apps\{D5C94946-67D2-45E1-A7F5-34BEA9A144A1}";
        static readonly string REGKEY_LYNC2010_SCHEDCONF = @"SOFTWARE\Microsoft\Communicator\SessionManager\Apps\{D5C94946-67D2-45E1-A7F5-34BEA9A144A2}";

        static readonly string REGKEY_LYNC2010_MENUNAME = "Name";
        static readonly string REGKEY_LYNC2010_MENUPATH = "Path";
        static readonly string REGKEY_LYNC2010_MENUICON = "SmallIcon";

        static readonly string REGKEY_LYNC2013_CALL = @"SOFTWARE\Microsoft\Office\15.0\Lync\SessionManager\Apps\{D5C94946-67D2-45E1-A7F5-34BEA9A144A0}";
        static readonly string REGKEY_LYNC2013_ADHOCCONF = @"SOFTWARE\Microsoft\Office\15.0\Lync\SessionManager\Apps\{D5C94946-67D2-45E1-A7F5-34BEA9A144A1}";
        static readonly string REGKEY_LYNC2013_SCHEDCONF = @"SOFTWARE\Microsoft\Office\15.0\Lync\SessionManager\Apps\{D5C94946-67D2-45E1-A7F5-34BEA9A144A2}";

        static readonly string REGVAL_MENUICONCALL = @"images\CallControlCallHook.png";
        static readonly string REGVAL_MENUICONCONF = @"images\CallControlStartConference.png";
        static readonly string REGVAL_MENUICONSTARTCONF = @"images\CallControlAddConference.png";

        /// <summary>
        /// Wait this long before starting the client so the automatic restart after the applet
        /// closes is not duplicated.
        /// </summary>
        public static readonly int DEFAULTTIMERFORLYNCSTART = 4000; //Timeout to start openlync. After applet close, Lync is automatically restarting again and this can lead to lync duplicate start
        /// <summary>
        /// Used only when started from the Run key and not in the MOC/2010 mode, giving the session
        /// time to settle before the client starts.
        /// </summary>
        public static readonly int DEFAULTTIMERFORLYNCSTARTSTARTUP = 20000; //Timeout to start openlync when stared from windows run

        static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Decides whether the 2013 menu and language writes go through the 64-bit registry view.
        /// Nothing shown here sets it, so it keeps its false default.
        /// </summary>
        static bool Lync2013_64b = false;
        /// <summary>
        /// Cache for getLyncAlwaysOnTop. Null means the registry has not been read yet. Set it back
        /// to null to force a fresh read.
        /// </summary>
        public static bool? lyncAlwaysOnTop = null;
        #endregion constants

        #region public methods
        /// <summary>
        /// Function reads currently active addin installation path in the Windows Registry
        /// </summary>
        /// <returns>string</returns>
        public static string getAddInInstallPath()
        {
            string installPath = null;

            // The Lync key takes priority, and the MOC key is read only when the Lync value is
            // absent or unreadable.
            installPath = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_ADDINPATH, REGVAL_ADDINPATH);
            if (installPath == null)
            {
                installPath = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_ADDINPATH_MOC, REGVAL_ADDINPATH);
            }

            return installPath;
        }//public static string getAddInInstallPath()


        /// <summary>
        /// Function reads the timer value to start lync in the Windows Registry
        /// </summary>
        /// <returns>Integer</returns>

        public static int getLyncStartTime()
        {
            string lyncStartTime = null;
            int showLyncTime = 0;
            showLyncTime = DEFAULTTIMERFORLYNCSTART; //default value

            // isTypeMocORLync2010 always returns true, so the startup default is never chosen and
            // the default stays at 4000 ms.
            if ((!isTypeMocORLync2010()) && (MainForm.RUNFROMRUNKEY))
            {
                showLyncTime = DEFAULTTIMERFORLYNCSTARTSTARTUP; //default value when starting from windows run keys
            }
            lyncStartTime = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_ADDINPATH, REGVAL_ADDINLYNCSTARTTIME);

            // On 64-bit Windows, try the 64-bit view when the default view has no value.
            if ((lyncStartTime == null)&& (MainForm.OS64))
            {
                lyncStartTime = readRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_ADDINPATH, REGVAL_ADDINLYNCSTARTTIME);
            }

            if (lyncStartTime != null)
            {
                // Convert.ToInt32 throws FormatException or OverflowException on a value that is
                // not numeric or is out of range, and nothing here catches it. A DWORD value
                // arrives as its decimal text, for example 6000.
                showLyncTime = Convert.ToInt32(lyncStartTime);
            }//if (lyncStartTime != null)
            return showLyncTime;
        }//public static int getLyncStartTime()

        /// <summary>
        /// Function reads enable trace(DebugView) value in the Windows Registry
        /// </summary>
        /// <returns>bool</returns>
        public static bool getEnableTraceEx()
        {
            string enableTrace = null;
            bool status = false;

            enableTrace = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_ADDIN, REGKEY_ADDIN_ENABLE_TRACEEX);

            if (enableTrace != null)
            {
                // Convert.ToBoolean accepts only "True" or "False", ignoring case. A DWORD
                // arrives as its decimal text, so a number is read as on when it is not 0.
                int traceValue;
                if (int.TryParse(enableTrace, out traceValue))
                    status = traceValue != 0;
                else
                    status = Convert.ToBoolean(enableTrace);
            }//if (enableTrace != null)
            return status;
        }//public static bool getEnableTraceEx()


        /// <summary>
        /// Function reads the applet tab URL in the Windows Registry
        /// </summary>
        /// <returns>string</returns>
        public static string getAppletConfigPath()
        {
            return readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_APPLETPATH, REGVAL_APPLETPATH);
        }//public static string getAppletConfigPath()

        /// <summary>
        /// Function reads if Lync configured to run always on top in the Windows Registry
        /// </summary>
        /// <returns>bool</returns>
        public static bool getLyncAlwaysOnTop()
        {
            // Only the first call reads the registry. Later calls return the cached value even if
            // the setting changes.
            if (lyncAlwaysOnTop != null)
                return lyncAlwaysOnTop.Value;

            string alwaysOnTopRegistryValue = null;

            alwaysOnTopRegistryValue = readRegistry(Microsoft.Win32.Registry.CurrentUser, REGKEY_LYNCPATH, REGVAL_LYNCALWAYSONTOP);

            if ((alwaysOnTopRegistryValue == null) && (MainForm.OS64))
            {
                alwaysOnTopRegistryValue = readRegistry64(Microsoft.Win32.Registry.CurrentUser, REGKEY_LYNCPATH, REGVAL_LYNCALWAYSONTOP);
            }

            // A missing value means false. Any value other than "0" means true, so "00" and the
            // empty string both count as on.
            lyncAlwaysOnTop = (alwaysOnTopRegistryValue != null) ? !alwaysOnTopRegistryValue.Equals("0") : false;

            return lyncAlwaysOnTop.Value;

        }//public static bool getLyncAlwaysOnTop()

        /// <summary>
        /// Function reads if Lync configured to run after logon in the Windows Registry
        ///     default true
        /// </summary>
        /// <returns>bool</returns>
        public static bool getLyncAutoRun()
        {
            string autoRunRegistry = null;

            // With the current isTypeMocORLync2010 this always reads AutoRunWhenLogonToWindows
            // under the Communicator key.
            if (isTypeMocORLync2010())
                autoRunRegistry = readRegistry(Microsoft.Win32.Registry.CurrentUser, REGKEY_LYNCPATH, REGVAL_LYNCAUTORUN);
            else
                autoRunRegistry = readRegistry64(Microsoft.Win32.Registry.CurrentUser, REGKEY_LYNC2013PATH, REGVAL_LYNC2013AUTORUN);

            // On 64-bit Windows this repeats exactly the same read as the one above, so it gives
            // the same result.
            if ((autoRunRegistry == null) && (MainForm.OS64))
            {
                if (isTypeMocORLync2010())
                    autoRunRegistry = readRegistry(Microsoft.Win32.Registry.CurrentUser, REGKEY_LYNCPATH, REGVAL_LYNCAUTORUN);
                else
                    autoRunRegistry = readRegistry64(Microsoft.Win32.Registry.CurrentUser, REGKEY_LYNC2013PATH, REGVAL_LYNC2013AUTORUN);
            }

            // A missing value means autorun is on, so only an explicit "0" turns it off.
            if (autoRunRegistry == null)
                return true;
            else
                return !autoRunRegistry.Equals("0");
        }//public static bool getLyncAutoRun()

        /// <summary>
        /// Function reads Fusión Lync application installation path in the Windows Registry
        /// </summary>
        /// <returns>string</returns>
        public static string getFusionLyncInstallPath()
        {
            string installPath = null;

            installPath = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_ADDINPATH, REGVAL_ADDINPATH);
            if (installPath == null)
            {
                installPath = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_ADDINPATH_MOC, REGVAL_ADDINPATH);
            }

            return installPath;
        }//public static string getFusionLyncInstallPath()


        /// <summary>
        /// Function reads Microsoft Lync application installation path in the Windows Registry
        /// </summary>
        /// <returns>string</returns>
        public static string getLyncInstallPath(LYNCTYPE lyncType)
        {
            string installPath = null;

            //Lync market version dependent folder override
            installPath = readRegistry(Microsoft.Win32.Registry.LocalMachine, "Software\\Siemens\\NorsaRio\\AppIntegration\\Lync", "InstalledLyncFolder");
            if (!string.IsNullOrWhiteSpace(installPath))
            {
                return installPath;
            }

            if (lyncType == LYNCTYPE.Lync2013)
            {
                installPath = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
            }
            else
            {
                installPath = readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH, REGVAL_LYNCPATH);
            }

            // Only the 2013 branch falls back to the 64-bit view. Other types return null when the
            // default view has no value.
            if (lyncType == LYNCTYPE.Lync2013)
            {
                if ((installPath == null) && MainForm.OS64)
                {
                    installPath = readRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                }
            }

            return installPath;
        }//public static string getLyncInstallPath()

        public static LYNCTYPE GetLyncType()
        {

            return LYNCTYPE.Mocha;

        }

        public static bool isTypeMocORLync2010()
        {

            return true;
        }

        /// <summary>
        /// Function reads the default value of the Microsoft Lync key in the Windows Registry
        /// </summary>
        /// <returns>string</returns>

        public static string getLyncTitle()
        {
            // An empty value name reads the key's default (unnamed) value.
            return readRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNCPATH, "");

        }//public static string getLyncTitle()
        #endregion public methods
    }//public static partial class Registry
}//namespace Siemens.PridaLorFusion.Lync.Exe
