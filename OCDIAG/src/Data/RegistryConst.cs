/*
 * Holds compile-time constants for reading and writing Windows registry settings: subkey paths,
 * value names, on/off integers and default counts and limits for trace and logging options.
 * Nothing here is computed. A subkey path and the value names read under it are linked only by
 * naming, for example a trace subkey with WriteToFile or PathFile.
 */
namespace OCDIAG.Data
{
    /// <summary>
    /// This class has all important Constants for the registry
    /// </summary>
    internal class RegistryConst
    {

        /// <summary>
        /// Subkey where Windows registers per-executable application paths; a regular string
        /// literal, so each separator is written as an escaped backslash.
        /// </summary>
        public const string REG_SUB_KEY_CURRENTVERSION_APPPATH = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths";

        /// <summary>
        /// Windows Error Reporting local-dump subkey for a single executable; REG_KEY_DUMP_FOLDER
        /// is the value name used with a key of this kind.
        /// </summary>
        public const string REG_SUB_KEY_LOCALDUMPS_ODC = "SOFTWARE\\Microsoft\\Windows\\Windows Error Reporting\\LocalDumps\\Elmerio.PridaLor.Exe";

        /// <summary>
        /// Per-component trace subkeys. Each of the five is the matching component root key
        /// declared further down with \Trace appended, for example REG_SUB_KEY_ODC_TRACE is
        /// REG_SUB_KEY_ODC plus \Trace.
        /// </summary>
        public const string REG_SUB_KEY_OLK_TRACE = "SOFTWARE\\Siemens\\OptiClient\\Trace";
        public const string REG_SUB_KEY_ODC_TRACE = "SOFTWARE\\Siemens\\PridaLor\\Trace";
        public const string REG_SUB_KEY_VDI_TRACE = "SOFTWARE\\Siemens\\Softphone\\Trace";
        public const string REG_SUB_KEY_OUC_TRACE = "SOFTWARE\\Elmerio\\PridaLor\\Trace";
        public const string REG_SUB_KEY_SOFTOLA_TRACE = "SOFTWARE\\Siemens\\SoftOla\\Trace";
        /// <summary>
        /// Same string as REG_SUB_KEY_OLK_TRACE; the _NEW constant on the next line names a
        /// different key.
        /// </summary>
        public const string REG_SUB_KEY_EXTENSIONS_TRACE = "SOFTWARE\\Siemens\\OptiClient\\Trace";
        public const string REG_SUB_KEY_EXTENSIONS_TRACE_NEW = "Software\\Elmerio\\Logging\\PridaLor.Outlook.Extensions";
        /// <summary>
        /// Installed-check subkeys with the value names REG_KEY_EXTENSIONS_NAME and
        /// REG_KEY_EXTENSIONS_NAME_NEW; each _NEW constant is named as the counterpart of the one
        /// without the suffix.
        /// </summary>
        public const string REG_SUB_KEY_EXTENSIONS_INSTALLED = "SOFTWARE\\Siemens\\PridaLor";
        public const string REG_SUB_KEY_EXTENSIONS_INSTALLED_NEW = "SOFTWARE\\PridaLor\\NorsaRio\\OutlookExtensions";
        public const string REG_KEY_EXTENSIONS_NAME = "OEOInfoname";
        public const string REG_KEY_EXTENSIONS_NAME_NEW = "VersionNumber";
        
        /// <summary>
        /// Integration subkeys; ApplicationPath is the value name declared beside each.
        /// </summary>
        public const string REG_SUB_KEY_MOC = @"SOFTWARE\\Siemens\\NorsaRio\\AppIntegration\\Moc";
        public const string REG_KEY_MOC_APPLICATION_PATH = @"ApplicationPath";

        public const string REG_SUB_KEY_LYNC = @"SOFTWARE\\Siemens\\NorsaRio\\AppIntegration\\Lync";
        public const string REG_KEY_LYNC_APPLICATION_PATH = @"ApplicationPath";

        /// <summary>
        /// Component root keys; the five trace subkeys above are these paths with \Trace appended.
        /// </summary>
        public const string REG_SUB_KEY_ODC = "SOFTWARE\\Siemens\\PridaLor";
        public const string REG_SUB_KEY_OLK = "SOFTWARE\\Siemens\\OptiClient";
        public const string REG_SUB_KEY_VDI = "SOFTWARE\\Siemens\\Softphone";
        public const string REG_SUB_KEY_OUC = "SOFTWARE\\Elmerio\\PridaLor";
        public const string REG_SUB_KEY_SOFTOLA = "SOFTWARE\\Siemens\\SoftOla";

        /// <summary>
        /// Verbatim strings, so single backslashes; the two keys differ only in their version
        /// segment.
        /// </summary>
        public const string REG_SUB_KEY_OLK_11_DISABLED_ITEM = @"Software\Microsoft\Office\11.0\Outlook\Resiliency\DisabledItems";
        public const string REG_SUB_KEY_OLK_12_DISABLED_ITEM = @"Software\Microsoft\Office\12.0\Outlook\Resiliency\DisabledItems";
        public const string REG_SUB_KEY_LOTUS_NOTES = @"Software\Lotus\Notes";
        public const string REG_SUB_KEY_OLK_ADDINS = @"Software\Microsoft\Office\Outlook\Addins";

        /// <summary>
        /// Smart-tag registration subkeys: three under one common settings tree and one under the
        /// browser's settings.
        /// </summary>
        public const string REG_SUB_KEY_MS_OFFICE_ST_ACTIONS = @"Software\Microsoft\Office\Common\Smart Tag\Actions";
        public const string REG_SUB_KEY_MS_OFFICE_ST_RECOGNIZERS = @"Software\Microsoft\Office\Common\Smart Tag\Recognizers";
        public const string REG_SUB_KEY_MS_OFFICE_ST_APPLICATIONS = @"Software\Microsoft\Office\Common\Smart Tag\Applications";
        public const string REG_SUB_KEY_MS_INTERNET_ST = @"Software\Microsoft\Internet Explorer\Smart Tag";

        /// <summary>
        /// Per-application options subkeys, all under the same 11.0 version segment.
        /// </summary>
        public const string REG_SUB_KEY_OFFICE_WORD_OPTIONS = @"Software\Microsoft\Office\11.0\Word\Options";
        public const string REG_SUB_KEY_OFFICE_EXCEL_OPTIONS = @"Software\Microsoft\Office\11.0\Excel\Options";
        public const string REG_SUB_KEY_OFFICE_PP_OPTIONS = @"Software\Microsoft\Office\11.0\PowerPoint\Options";

        /// <summary>
        /// Root key and its Trace child for the executor component.
        /// </summary>
        public const string REG_SUB_KEY_FUSION_EXECEUTOR = @"Software\FusionExecutor";
        public const string REG_SUB_KEY_FUSION_EXECEUTOR_TRACE = @"Software\FusionExecutor\Trace";

        /// <summary>
        /// Integers written as registry flags: 1 means enabled and 0 disabled.
        /// </summary>
        public const int REG_KEY_TRUE = 1;
        public const int REG_KEY_FALSE = 0;

        public const string REG_KEY_WRITELOG_EXTEN_NEW = "WriteLog";
        
        /// <summary>
        /// Value name for switching file output under a trace subkey, with the two integers it
        /// takes.
        /// </summary>
        public const string REG_KEY_WRITE_TO_FILE = "WriteToFile";
        public const int WRITE_TO_FILE_ON = 1;
        public const int WRITE_TO_FILE_OFF = 0;

        /// <summary>
        /// Value names for installer tracing: MSITrace holds the flag, MSITraceFile a file and
        /// PathFile a path.
        /// </summary>
        public const string REG_KEY_MSI_TRACE = "MSITrace";
        public const int MSI_TRACE_ON = 1;
        public const int MSI_TRACE_OFF = 0;

        public const string REG_KEY_MSI_TRACE_FILE = "MSITraceFile";
        public const string REG_KEY_PATH_FILE = "PathFile";

        public const string REG_KEY_DUMP_FOLDER = "DumpFolder";

        /// <summary>
        /// Value name for how many log files are kept, with a general default of 5 and a default of
        /// 14 for the extensions component.
        /// </summary>
        public const string REG_KEY_FILES = "Files";
        public const int DEFAULT_LOG_FILE_COUNT = 5;
        public const int DEFAULT_LOG_EXTENSIONS_FILE_COUNT = 14;

        /// <summary>
        /// Value name for the maximum log file size; the general default is 50000000 and the
        /// extensions default 989680.
        /// </summary>
        public const string REG_KEY_MAX_FILE_SIZE = "MaxFileSize";
        public const int DEFAULT_LOG_FILE_SIZE = 50000000;  //50kByte = 51200; 50MB = 52428800
        public const int DEFAULT_LOG_EXTENSIONS_FILE_SIZE = 989680;  //50kByte = 51200; 50MB = 52428800
       
        /// <summary>
        /// Value name for removing older files, with defaults 2 and 7 for the general and
        /// extensions cases.
        /// </summary>
        public const string REG_KEY_DEL_OLD_FILES = "DeleteXDaysOldFiles";
        public const int DEFAULT_DEL_OLD_FILES = 2; //days
        public const int DEFAULT_DEL_EXTENSIONS_OLD_FILES = 7; //days

        /// <summary>
        /// Same string as REG_KEY_WRITE_TO_FILE, so both constants address one value name under
        /// whichever key is opened.
        /// </summary>
        public const string REG_KEY_SOFTOLA_WRITE_TO_FILE = "WriteToFile";
        public const int SOFTOLA_WRITE_TO_FILE_ON = 1;
        public const int SOFTOLA_WRITE_TO_FILE_OFF = 0;
        public const string REG_KEY_SOFTOLA_PATH_FILE = "PathFile";

        /// <summary>
        /// Value names for the Sci trace flag and its file path, with the flag's on and off
        /// integers.
        /// </summary>
        public const string REG_KEY_SCI_WRITE_TO_FILE = "SciTrace";
        public const int SCI_WRITE_TO_FILE_ON = 1;
        public const int SCI_WRITE_TO_FILE_OFF = 0;
        public const string REG_KEY_SCI_PATH_FILE = "SciPathFile";

        public const string REG_KEY_SHOW_THREAD_INFO = "showThreadInfo";
        public const string REG_KEY_USE_CONTEXT = "useContext";
        /// <summary>
        /// The default level is spelled Debug, while the log4j classes compare against upper-case
        /// DEBUG.
        /// </summary>
        public const string REG_KEY_LOG_LEVEL = "level";
        public const string REG_KEY_LOG_LEVEL_DEFAULT = "Debug";
        /// <summary>
        /// The seven strings from BASE_CLASSESROOT to BASE_USERS equal the member names of
        /// Microsoft.Win32.RegistryHive, so each can be mapped to a hive by name; BASE_REGISTRY_KEY
        /// and SUB_KEY are separate names.
        /// </summary>
        public const string BASE_REGISTRY_KEY = "BaseRegistryKey";
        public const string BASE_CLASSESROOT = "ClassesRoot";
		public const string BASE_CURRENTCONFIG = "CurrentConfig";
		public const string BASE_CURRENTUSER = "CurrentUser";
		public const string BASE_DYNDATA = "DynData";
		public const string BASE_LOCALMACHINE = "LocalMachine";
		public const string BASE_PERFORMANCEDATA = "PerformanceData";
		public const string BASE_USERS = "Users";
		public const string SUB_KEY = "SubKey";

        /// <summary>
        /// Registry value names are matched case-insensitively by Windows, so the mixed Dlc/DLC
        /// spelling of these names does not change which value is found.
        /// </summary>
        public const string REG_SUB_KEY_ODC_TRACE_VERBOSE = "DlcTraceVerbose";

        public const string REG_SUB_KEY_ODC_TRACE_XML_CONTENT = "DLCTraceXMLContent";

        public const string REG_SUB_KEY_ODC_TRACE_TRANSFORM_VERBOSE = "DLCTransformTraceVerbose";

		/// <summary>
		/// Value name for the ICA channel trace flag with its on and off integers.
		/// </summary>
		public const string REG_KEY_CITRIXICACHANNEL_TRACE = "ICATrace";
		public const int CITRIXICACHANNEL_TRACE_ON = 1;
		public const int CITRIXICACHANNEL_TRACE_OFF = 0;
    } 
}
