/*
 * Plain settings holder behind ICommonConfig. It stores the window title, config version, Notes
 * trace configuration root, zip file name, and the current and default trace roots, each as a
 * read/write property with no checks. Title and zip name start from Defaults constants.
 * ConfigurationFactory replaces both trace roots and sets the title and version when it builds a
 * default configuration.
 */
namespace OCDIAG.Data
{
    /// <summary>
    /// Global settings. Both trace roots start as the TEMP directory plus "\Elmerio", with the folder
    /// root ignored.
    /// </summary>
    public class CommonConfigImpl : ICommonConfig
    {
        private string _title = Defaults.FORM_TITLE;
        /// <summary>
        /// Starts null. A default configuration fills it from the assembly version, and
        /// ConfigurationFactory compares it with the working-directory copy to decide whether the
        /// user file needs its provider list replaced.
        /// </summary>
        private string _configVersion;
        /// <summary>
        /// Starts empty, not at Defaults.NOTES_CONFIGURATION_ROOT, until a loaded configuration or
        /// a caller sets it.
        /// </summary>
        private string _notesConfigurationRoot = "";
        private string _zipFileName = Defaults.ZIP_FILE_NAME;

        private WinFile _currentTrcRoot;
        private WinFile _defaultTrcRoot;

        public CommonConfigImpl()
        {
            // If TEMP is unset, the concatenation yields just "\Elmerio".
            _currentTrcRoot = new WinFile(Root.Folder.IGNORE, System.Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio");
            _defaultTrcRoot = new WinFile(Root.Folder.IGNORE, System.Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio");
        }

        public string Title
        {
            set { _title = value; }
            get { return _title; }
        }
        public string NotesTraceConfigurationRoot
        {
            set { _notesConfigurationRoot = value; }
            get { return _notesConfigurationRoot; }
        }
        public string ConfigVersion
        {
            set { _configVersion = value; }
            get { return _configVersion; }
        }
        public string ZipFileName
        {
            set { _zipFileName = value; }
            get { return _zipFileName; }
        }
        public WinFile CurrentTraceRoot
        {
            set { _currentTrcRoot = value; }
            get { return _currentTrcRoot; }
        }
        public WinFile DefaultTraceRoot
        {
            set { _defaultTrcRoot = value; }
            get { return _defaultTrcRoot; }
        }
    }
}
