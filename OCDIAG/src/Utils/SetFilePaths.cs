using System;
using OCDIAG.Data;

namespace OCDIAG.Utils
{
    /// <summary>
    /// Gives the current trace root and the trace folder of each application below it
    /// ("&lt;root&gt;\&lt;application folder&gt;\"). A root set through setCurrentTraceRoot is kept
    /// in HKCU\Software\Siemens\NorsaRio (TraceRoot); until one is set, the root comes from the
    /// common configuration.
    /// </summary>
    public class SetFilePaths
    {
        private const string REG_KEY = @"Software\Siemens\NorsaRio\";
        private const string REG_VALUE_TRACE_ROOT = "TraceRoot";

        private ICommonConfig commonConfig;
        /// <summary>
        /// True: start from the configured default root and ignore a stored one.
        /// </summary>
        private bool useDefaultRoot = false;
        private string currentTraceRoot = null;

        /// <summary>
        /// Uses the common part of the shared configuration; true starts from its default trace
        /// root instead of the current one.
        /// </summary>
        public SetFilePaths(bool useDefaultRoot) : this(ConfigurationFactory.getConfiguration().Common)
        {
            this.useDefaultRoot = useDefaultRoot;
        }

        public SetFilePaths(ICommonConfig commonConfig)
        {
            this.commonConfig = commonConfig;
        }

        /// <summary>
        /// The current trace root without a trailing backslash.
        /// </summary>
        public string getCurrentTraceRoot()
        {
            string root = currentTraceRoot;
            if (string.IsNullOrEmpty(root) && !useDefaultRoot)
            {
                root = new RegistryUtils("CurrentUser").Read(REG_KEY, REG_VALUE_TRACE_ROOT);
            }
            if (string.IsNullOrEmpty(root) && commonConfig != null)
            {
                WinFile file = useDefaultRoot ? commonConfig.DefaultTraceRoot : commonConfig.CurrentTraceRoot;
                if (file != null)
                {
                    // TRACEROOT would resolve through this class again, so only its file part
                    // counts.
                    root = file.Root == Root.Folder.TRACEROOT ? file.File : file.getFile();
                }
            }
            if (root == null)
            {
                root = "";
            }
            // Root and file are joined as they are, e.g. "C:\Temp\" + "\Elmerio".
            root = root.Replace("\\\\", "\\");
            return root.TrimEnd('\\');
        }

        /// <summary>
        /// Makes path the current trace root and stores it.
        /// </summary>
        public void setCurrentTraceRoot(string path)
        {
            currentTraceRoot = path;
            new RegistryUtils("CurrentUser").Write(REG_KEY, REG_VALUE_TRACE_ROOT, path, true);
        }

        /// <summary>
        /// The trace folder of an application below the current root, ending in a backslash,
        /// e.g. "C:\Temp\Elmerio\odc\".
        /// </summary>
        public string getTracePath(Defaults.APLICATION application)
        {
            return getCurrentTraceRoot() + "\\" + getFolderName(application) + "\\";
        }

        private static string getFolderName(Defaults.APLICATION application)
        {
            switch (application)
            {
                case Defaults.APLICATION.ODC: return Defaults.ODC;
                case Defaults.APLICATION.OLK: return Defaults.OLK;
                case Defaults.APLICATION.OLKJ: return Defaults.OLKJ;
                case Defaults.APLICATION.NOTES: return Defaults.NOTES;
                case Defaults.APLICATION.MOC: return Defaults.MOC;
                case Defaults.APLICATION.EXECUTOR: return Defaults.EXECUTOR;
                case Defaults.APLICATION.PROXY: return Defaults.PROXY;
                case Defaults.APLICATION.LYNC: return Defaults.LYNC;
                case Defaults.APLICATION.EXTENSIONS: return Defaults.EXTENSIONS;
                default: return application.ToString().ToLower();
            }
        }
    }
}
