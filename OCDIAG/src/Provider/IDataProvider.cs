namespace OCDIAG.Provider
{
    using System.Collections.Generic;

    /// <summary>
    /// Source of diagnostic data, given both as files for the zip archive and as one text block.
    /// </summary>
    public interface IDataProvider
    {
        /// <summary>
        /// This method returns a list of files that should be included in the zip file
        /// </summary>
        /// <returns>A list of paths to files</returns>
        IList<string> provideInfoToZip();

        /// <summary>
        /// This method returns the content of the files as single string
        /// </summary>
        /// <returns>A string with the content</returns>
        string provideInfoAsText();

        /// <summary>
        /// This method returns whether the files created are temporary
        /// and should be deleted after zipping the files
        /// </summary>
        /// <returns>The flag if the files will be deleted or not</returns>
        bool deleteAfterZip();

        /// <summary>
        /// A inner directory where the content should be put to in the zip
        /// file.
        /// 
        /// The \ is needed at the end of the path if a directory is returned.
        /// </summary>
        /// <returns>The path to the inner zip directory</returns>
        string getInnerZipDir();

        /// <summary>
        /// A label that should be added on top of the text
        /// </summary>
        /// <returns>The label</returns>
        string getLabel();

        /// <summary>
        /// Calculates a directory path based on the zip dir and the file name
        /// </summary>
        /// <param name="fileName">The file name</param>
        /// <returns>A full path to the target</returns>
        string getInnerZipDirPath(string fileName);

        /// <summary>
        /// Provides the information about what kind of data is provided to the ZIP
        /// </summary>
        /// <returns>The target collection</returns>
        string getTargetCollection();
    }
}
