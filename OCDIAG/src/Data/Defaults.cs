/*
 * Shared constants used across the program. They cover the APLICATION enum that names diagnosed
 * applications, folder and component names, wildcard patterns for finding install logs, dumps and
 * configs, names of the text files the diagnosis writes, and UI titles. ApplicationConfiguration
 * stores APLICATION values, and CommonConfigImpl takes its initial title and zip name from here.
 */
namespace OCDIAG.Data
{
    public class Defaults
    {
        #region Application
        /// <summary>
        /// Underlying values follow declaration order from UNKNOWN = 0. Inserting or reordering
        /// members changes the numbers of those that follow.
        /// </summary>
        public enum APLICATION
        {
            UNKNOWN,
            OLK,
            ODC,
            NOTES,
            TESTAPP,
            VSTO,
            MOC,
            EXECUTOR,
            PROXY,
            SAMETIME,
            TEAMCENTER,
            LYNC,
            OLKJ,
            EXTENSIONS
        }

        /// <summary>
        /// These name strings are separate from the enum, so renaming an enum member leaves them
        /// unchanged, and the reverse.
        /// </summary>
        public const string EXTENSIONS = "extensions";
        public const string EXTENSIONS_NEW = "outlook.calendar";
        public const string OLK = "outlook.fusion";
        public const string OLKJ = "fusionPlugin";
        public const string MOC = "moc";
        public const string EXECUTOR = "executor";
        public const string PROXY = "proxy";
        public const string ODC = "odc";
        public const string NOTES = "notes";

        public const string LYNC = "Lync";
        public const string SYSTEM_LOG_DIR = "system";
        public const string INSTALL_LOG_DIR = "install";
        /// <summary>
        /// DUMP and DUMP_DIR hold the same text but are separate constants, so each can change on
        /// its own.
        /// </summary>
        public const string DUMP = "dump";
        public const string DUMP_DIR = "dump";

        public const string OLK_CONFIG_IN_ZIP = "PridaLorFusion";

        #endregion Application
        #region PathSearchPatterns
        /// <summary>
        /// Wildcard patterns. ODC_DUMP starts with a folder path and OLK_CONFIG with a relative
        /// folder, so both need a base directory in front before searching.
        /// </summary>
        public const string ODC_INSTALL = "Siemens PridaLor Desktop Client_*.*";
        public const string ODC_ELMERIO_INSTALL = "Elmerio PridaLor*.*";
        public const string ODC_DUMP = @"\Elmerio\ODC\Elmerio.PridaLor.exe*.*";
        public const string OLK_INSTALL = "PridaLor*.*";
        public const string OLK_CONFIG = @"Siemens\NorsaRio\*.xml";

        public const string ZIP_FILE_NAME = "PridaLorDiagnosisData.zip";

        #endregion PathSearchPatterns
        #region LogFiles
        public const string ENVIROMENT_LOG_FILE = "Environment.txt";
        public const string ODC_REGISTRY_LOG_FILE = "ODCRegistry.txt";
        public const string MOC_REGISTRY_LOG_FILE = "MOCRegistry.txt";
        public const string OLK_REGISTRY_INSTALLED_ADDINS = "OLK_registry_installed_addins.txt";
        public const string OLK_11_REGISTRY_DISABLED_ITEMS = "OLK11_registry_disabled_items.txt";
        public const string OLK_12_REGISTRY_DISABLED_ITEMS = "OLK12_registry_disabled_items.txt";
        public const string LOTUS_NOTES_REGISTRY = "LotusNotesRegistry.txt";
        public const string NETWORK_LOG_FILE = "Network.txt";
        public const string TASKLIST_LOG_FILE = "Tasklist.txt";
        public const string JAVAVERSION_LOG_FILE = "JavaVersion.txt";
        /// <summary>
        /// readConfiguration and writeConfiguration write this file name as a literal rather than
        /// using this constant.
        /// </summary>
        public const string CONFIG_FILE_NAME = "config.xml";

        #endregion LogFiles
        #region UI_Text

        public const string FORM_TITLE = "PridaLor Client Diagnosis";

        public const string ODC_TITLE = "PridaLor Desktop Client";
        public const string VDI_TITLE = "PridaLor Desktop Client - Softphone VDI";
        public const string OUC_TITLE = "PridaLor UC Connector";
        public const string ADDINS_TITLE = "PridaLor Add-ins";
        public const string EXTENSIONS_TITLE = "PridaLor Extensions"; //Outlook Extensions
        public const string EXECUTOR_TITLE = "Executor";
        public const string OLK_TITLE = "MS Outlook";
        public const string OSC_FUSION = "PridaLor Fusion";

        /// <summary>
        /// Root for Notes configuration. CommonConfigImpl starts its Notes root empty rather than
        /// at this value.
        /// </summary>
        public const string NOTES_CONFIGURATION_ROOT = @"C:\";

        /// <summary>
        /// {0} is replaced with a component name, e.g. "Fusion" gives PridaLorFusionData.zip.
        /// </summary>
        public const string ZIP_FILE_NAME_FORMATTED = @"PridaLor{0}Data.zip";

        #endregion UI_Text
    }
}
