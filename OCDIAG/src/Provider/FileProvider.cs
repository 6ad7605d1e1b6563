/*
 * Resolves the WinFile path into a list of existing files to zip. A directory yields its top-level
 * files, and an existing file yields its full name. A path with a wildcard in its last segment is
 * routed to the ArgumentException handler. That handler splits the path at the last backslash and
 * passes the tail to Directory.GetFiles as a search pattern. The result stays null when the path
 * is null, nothing matches or an error occurs, so callers must expect null rather than an empty
 * list.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using System;
using System.Collections;
using System.Collections.Generic;

namespace OCDIAG.Provider
{
    class FileProvider : AbstractDataProvider
    {
        private static ILogger logger = LoggerFactory.GetCurrentClassLogger();
        public FileProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para) : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
        }

        public override IList<string> provideInfoToZip()
        {
            // Stays null unless one of the branches below finds at least one file.
            IList<string> files = null;
            String file = winFile.getFile();
            logger.Info("FileProvider: " + file);

            // try to handle the string as directory
            try
            {
                if (file != null)
                {
                    // .NET on Windows rejects wildcards in a path with ArgumentException, which
                    // leads to the wildcard handling below; Mono accepts them, so it is thrown here.
                    if (file.IndexOfAny(new char[] { '*', '?' }) >= 0)
                        throw new ArgumentException("wildcards in path: " + file);
                    System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(file);
                    if (dir.Exists)
                    {
                        // Without a pattern, Directory.GetFiles lists only the files directly in
                        // the folder; subfolders and their contents are not included.
                        files = System.IO.Directory.GetFiles(file);
                        logger.Info("FileProvider: " + file + " is Directory...");

                    }
                    else
                    {
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                        if (fileInfo != null)
                        {
                            if (fileInfo.Exists)
                            {
                                files = new List<string>();
                                files.Add(fileInfo.FullName);
                                logger.Info("FileProvider: " + file + " is File...");
                            }
                        }
                        else
                        {
                            logger.Info("Fileinfo is null: " + file);
                        }
                    }
                }
                else
                {
                    logger.Info("File is null: " + file);
                }
            }
            catch (ArgumentException)
            {
                // switch for wildcards-handling 
                try
                {
                    // The split needs a backslash after the first character, so a bare pattern
                    // such as "PridaLor*.*" without a folder matches nothing and leaves files
                    // null.
                    int indexOfSplitter = file.LastIndexOf("\\");
                    if (indexOfSplitter > 0)
                    {
                        string path = file.Remove(indexOfSplitter);
                        System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(path);
                        if (dir.Exists)
                        {
                            // For example, "C:\Temp\PridaLor*.*" gives the folder "C:\Temp" and
                            // the pattern "PridaLor*.*".
                            string filePattern = file.Substring(indexOfSplitter + 1); ;
                            logger.Info("Directory is : " + filePattern);
                            string[] filePaths = System.IO.Directory.GetFiles(path, filePattern);
                            // No matches leaves files null rather than an empty list.
                            if (filePaths.Length > 0)
                            {
                                files = new List<string>(filePaths);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure while expanding the pattern is only logged, and the method still
                    // returns null.
                    logger.Error("unexpected exception during work with wildcards ", e);
                }
            }
            catch (Exception e)
            {
                // This handler catches any exception that is not an ArgumentException, such as a
                // folder listing that is refused. It logs the exception and leaves files as it
                // was.
                logger.Error("unexpected exception during provideInfoToZip ", e);
            }

            return files;
        }

    }
}
