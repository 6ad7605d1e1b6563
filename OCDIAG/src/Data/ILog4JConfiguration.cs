using System;

namespace OCDIAG.Data
{

    /// <summary>
    /// This interface defines the different commands 
    /// for the log4j settings.
    /// </summary>
    public interface ILog4JConfiguration
    {

        /// <summary>
        /// Gets the current logging level
        /// </summary>
        /// <returns>the current logging level, "?" in a problem occurs</returns>
        String getLoggingLevel();

        /// <summary>
        /// Changes the current logging level
        /// </summary>
        /// <param name="level">new logging level</param>
        /// <returns>success flag</returns>
           bool setLoggingLevel(String level);

        /// <summary>
        /// gets the logging file path, this value means 
        /// the location of the log4j file.
        /// </summary>
        /// <returns>the current logging file path, "?" in a problem occurs</returns>
        string getConfigurationPath();

        /// <summary>
		/// Gets the current logging log path, this value means 
		/// the location of the log file.
		/// </summary>
		/// <returns> 
		/// the current logging file path, "?" in a problem occurs
		/// </returns>		
		String getLoggingPath();

		/// <summary>
		/// Check if the path for the log4j files is valid
		/// </summary>
		/// <returns>
		/// if the config path is valid or not
		/// </returns>
		bool checkConfigurationPath();

		/// <summary>
		/// Changes the current logging path
		/// </summary>
		/// <param name="logPath">new logging log path</param>
		/// <returns>success flag</returns>		
		bool setLoggingPath(String logPath);

	}
}
