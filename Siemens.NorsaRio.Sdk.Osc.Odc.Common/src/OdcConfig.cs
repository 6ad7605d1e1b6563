using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Windows;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Common
{
   /// <summary>
   /// This Class contains all the configurations of ODC required by PL.
   /// </summary>
   public class OdcConfig
   {
      /// <summary>
      /// This variable refers to Registry key path for ODC: Computer\HKEY_LOCAL_MACHINE\Software\Siemens\PridaLor.
      /// </summary>
      private const string DEFAULT_REG_KEY_ODC = @"Software\Siemens\PridaLor";

      /// <summary>
      /// This variable refers to Registry key name for optiClientAppPath.
      /// In this case the registry key path is  : Computer\HKEY_LOCAL_MACHINE\Software\Siemens\PridaLor\optiClientAppPath.
      /// </summary>
      private const string REG_KEY_APP_PATH = "optiClientAppPath";

      /// <summary>
      /// This variable refers to Registry key name for Product Version.
      /// In this case the registry key path is  : Computer\HKEY_LOCAL_MACHINE\Software\Siemens\PridaLor\ProductVersion.
      /// </summary>
      private const string REG_KEY_PRODUCT_VERSION = "ProductVersion";

      /// <summary>
      /// This variable refers to the default name of the Elmerio.PridaLor.exe.
      /// </summary>
      private const string DEFAULT_PROGRAM_NAME = "Elmerio.PridaLor.exe";

      /// <summary>
      /// This variable refers to the default name of the UC-Connector (UC-Package) PridaLor.UCConnector.exe.
      /// </summary>
      private const string UCCONNECTOR_PROGRAM_NAME = "PridaLor.UCConnector.exe";

      /// <summary>
      /// This variable refers to the default path that is appended to the registry path while launching ODC.
      /// </summary>
      private const string DEFAULT_PATH_APPENDIX = @"Client\";

      /// <summary>
      /// This variable refers to the default Registry key value of the default path of ODC application.
      /// </summary>
      private const string DEFAULT_REG_VAL_APP_PATH = @"C:\Program Files\Elmerio\PridaLor Desktop Client\";

      /// <summary>
      /// This variable refers to the default name of applaunher.exe.
      /// </summary>
      private const string DEFAULT_APPLAUNCHER_NAME = "applauncher.exe";

      /// <summary>
      /// This variable refers to the default name of closeapp.exe.
      /// </summary>
      private const string DEFAULT_CLOSEAPP_NAME = "closeapp.exe";

      /// <summary>
      /// This API returns the registry value name for accessing ODC application location on system.
      /// </summary>
      /// <returns>Returns : "optiClientAppPath".</returns>
      public static string getRegKeyAppPath()
      {
         return REG_KEY_APP_PATH;
      }

      /// <summary>
      /// This API returns the default registry key of ODC.
      /// </summary>
      /// <returns>Returns : "Software\Siemens\PridaLor".</returns>
      public static string getRegKeyOdc()
      {
         return DEFAULT_REG_KEY_ODC;
      }

      /// <summary>
      /// This API returns the registry value name of the ProductVersion.
      /// </summary>
      /// <returns>Returns : "ProductVersion".</returns>
      public static string getRegProductVersion()
      {
         return REG_KEY_PRODUCT_VERSION;
      }

      /// <summary>
      /// This API returns the name of the executable of ODC that is set in the SDK configuration file.
      /// </summary>
      /// <returns>Returns : The configured program name, or null if none is set.</returns>
      public static string getProgramNameFromSdkConfiguration()
      {
         try
         {
            // A missing SDK configuration or odc section throws here and is caught below, so the
            // caller gets null and no exception; callers are expected to fall back to
            // getDefaultProgramName.
            string name = ConfigurationManager.getSDKConfiguration().odc.programName;
            // An empty configured name counts the same as none, so null is returned rather than an
            // empty string that would yield no usable executable.
            if (!string.IsNullOrEmpty(name))
            {
               OdcConfig.log.info("Process Launcher using Program Name from SdkConfiguration file: " + name);
               return name;
            }
         }
         catch (System.Exception)
         {
            OdcConfig.log.info("Process Launcher is unable to read Program Name from SdkConfiguration file.");
         }
         // Null is returned both when the name is unset and when reading the configuration failed;
         // the log line is the only way to tell the two apart.
         return null;
      }

      /// <summary>
      /// This API returns the name of the executable of applauncher.exe.
      /// </summary>
      /// <returns>Returns : "applauncher.exe".</returns>
      public static string getDefaultAppLauncher()
      {
         return DEFAULT_APPLAUNCHER_NAME;
      }

      /// <summary>
      /// This API returns the name of the executable of closeapp.exe.
      /// </summary>
      /// <returns>Returns : "closeapp.exe".</returns>
      public static string getDefaultCloseApp()
      {
         return DEFAULT_CLOSEAPP_NAME;
      }

      /// <summary>
      /// This API returns the name of the executable of ODC.
      /// </summary>
      /// <returns>Returns : "PridaLor.UCConnector.exe" for the UC-Connector, otherwise "Elmerio.PridaLor.exe".</returns>
      public static string getDefaultProgramName()
      {
         // The choice follows Utils.IsPridaLorUcConnector, so the same SDK build launches either
         // the UC-Connector executable or the desktop client executable.
         if (Utils.IsPridaLorUcConnector)
         {
            return UCCONNECTOR_PROGRAM_NAME;
         }
         else
         {
            return DEFAULT_PROGRAM_NAME;
         }
      }

      /// <summary>
      /// This API returns the default path that will be appended to the registry while launching the ODC.
      /// </summary>
      /// <returns>Returns : "Client\".</returns>
      public static string getDefaultPathAppendix()
      {
         // Callers combine this with the registry path, so the trailing backslash matters: the
         // folder and the executable name are joined by plain concatenation without adding a
         // separator.
         return DEFAULT_PATH_APPENDIX;
      }

      /// <summary>
      /// This API returns the default installation path of the ODC application.
      /// </summary>
      /// <returns>Returns : "C:\Program Files\Elmerio\PridaLor Desktop Client\".</returns>
      public static string getDefaultRegValAppPath()
      {
         // This path also ends in a backslash, so it can take the appendix directly, for example
         // giving "C:\Program Files\Elmerio\PridaLor Desktop Client\Client\".
         return DEFAULT_REG_VAL_APP_PATH;
      }

      private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;
   }
}
