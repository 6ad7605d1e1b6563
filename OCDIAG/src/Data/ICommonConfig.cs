using System;

namespace OCDIAG.Data
{
    /// <summary>
    /// This interface defines the different commands 
    /// for the config settings.
    /// </summary>
    public interface ICommonConfig
    {

        /// <summary>
        /// Gets/Sets titel of config file.
        /// </summary>
        String Title
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets version of the config file.
        /// </summary>
        String ConfigVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the file name of the zip file.
        /// </summary>
        String ZipFileName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the OS-separated current Trace Root.
        /// </summary>
        WinFile CurrentTraceRoot
        {
            // The WinFile keeps the folder type and the relative path apart; getFile joins them.
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the OS-separated default Trace Root.
        /// </summary>
        WinFile DefaultTraceRoot
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the Notes Trace Configuration Path
        /// </summary>
        String NotesTraceConfigurationRoot
        {
            get;
            set;
        }
    }
}
