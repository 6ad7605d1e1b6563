/*
 * Collects the files of one directory and of its subdirectories up to two levels deep for zipping,
 * skipping every name that ends in ".zip". For each file it remembers an inner zip path formed
 * from its parent directory names. The constructor derives a default inner zip directory from the
 * directory path when none is given. provideInfoToZip rebuilds the shared static fileToPath map on
 * each call, and getInnerZipDirPath only reads that map. It therefore answers meaningfully only
 * after provideInfoToZip has run, and then only for the files of the most recent call by any
 * instance.
 */
using OCDIAG.Data;

using Siemens.Diagnostics.Logging;

using System;
using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    class DirectoryProvider : AbstractDataProvider
    {
        private static ILogger logger = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Maps each collected full file path to its inner zip sub path: "" for files directly in
        /// the root, one directory name for the first level and two for the second. Being static,
        /// it is shared by every DirectoryProvider instance and replaced wholesale by each
        /// provideInfoToZip call.
        /// </summary>
        private static SortedList<string, string> fileToPath;

        public DirectoryProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
            : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {

            // With no inner directory given, the directory path is flattened into one name. For
            // example "C:\Program Files\Logs" becomes "C:_Program Files_Logs", then "C_Program
            // Files_Logs", then "C_ProgramFiles_Logs". The last Replace is a single pass, so "__"
            // shrinks to "_" but four underscores only shrink to two.
            if (string.IsNullOrEmpty(innerDir))
            {
                string dirPath = wFile.getFile();

                string str1 = dirPath.Replace("\\", "_");
                string str2 = str1.Replace(":", "");
                string str3 = str2.Replace(" ", "");
                string str4 = str3.Replace("__", "_");

                setInnerZipDir(str4);

            }

        }

        public override IList<string> provideInfoToZip()
        {
            // Created fresh on each call, so entries from an earlier call do not carry over. Full
            // paths are unique, so SortedList.Add meets no duplicate key within one call.
            fileToPath = new SortedList<string, string>();

            IList<string> thisBaseFolderContent = null;
            IList<string> firstLvlDirNameContent = null;
            List<string> result = null;

            result = new List<string>();
            try
            {
                // With no file descriptor the result is empty and the freshly created map stays
                // empty too.
                if (winFile == null)
                {
                    return result;
                }

                string dirPath = winFile.getFile();

                if (dirPath != null)
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(dirPath);

                    if (dirInfo.Exists)
                    {
                        thisBaseFolderContent = Directory.GetFiles(dirPath);

                        foreach (String file in thisBaseFolderContent)
                        {
                            if (!file.EndsWith(".zip"))
                            {
                                Console.WriteLine("Add file: " + file);
                                logger.Info("Add file: " + file);
                                result.Add(file);
                                fileToPath.Add(file, "");
                            }
                        }

                        firstLvlDirNameContent = Directory.GetDirectories(dirPath);


                        foreach (String firstLvlDirName in firstLvlDirNameContent)
                        {
                            Console.WriteLine("Add files form: " + firstLvlDirName);
                            logger.Info("Add files form: " + firstLvlDirName);
                            thisBaseFolderContent = Directory.GetFiles(firstLvlDirName);


                            foreach (String file in thisBaseFolderContent)
                            {
                                // lastDir1 keeps the leading backslash: for "C:\logs\app"
                                // LastIndexOf returns 7 and Substring(7, 4) gives "\app".
                                int lastBSidx1 = firstLvlDirName.LastIndexOf("\\");
                                int tempLen1 = firstLvlDirName.Length - lastBSidx1;
                                string lastDir1 = firstLvlDirName.Substring(lastBSidx1, firstLvlDirName.Length - lastBSidx1);

                                if (!file.EndsWith(".zip"))
                                {
                                    Console.WriteLine("Add file: " + file);
                                    logger.Info("Add file: " + file);
                                    result.Add(file);
                                    fileToPath.Add(file, lastDir1);
                                }
                            }

                            IList<string> secondLvlDirNameContent = Directory.GetDirectories(firstLvlDirName);

                            foreach (String secondLvlDirName in secondLvlDirNameContent)
                            {

                                Console.WriteLine("Add files form: " + secondLvlDirName);
                                logger.Info("Add files form: " + secondLvlDirName);
                                // Reusing firstLvlDirNameContent for this file list does not
                                // disturb the enclosing foreach, which already holds the
                                // enumerator of the directory array it started with.
                                firstLvlDirNameContent = Directory.GetFiles(secondLvlDirName);


                                foreach (String file in firstLvlDirNameContent)
                                {
                                    int lastBSidx1 = firstLvlDirName.LastIndexOf("\\");
                                    int tempLen1 = firstLvlDirName.Length - lastBSidx1;
                                    string lastDir1 = firstLvlDirName.Substring(lastBSidx1, firstLvlDirName.Length - lastBSidx1);

                                    int lastBSidx2 = secondLvlDirName.LastIndexOf("\\");
                                    int tempLen2 = secondLvlDirName.Length - lastBSidx2;
                                    string lastDir2 = secondLvlDirName.Substring(lastBSidx2, secondLvlDirName.Length - lastBSidx2);


                                    if (!file.EndsWith(".zip"))
                                    {
                                        Console.WriteLine("Add file: " + file);
                                        logger.Info("Add file: " + file);
                                        result.Add(file);
                                        // Both names carry their leading backslash, so a file in
                                        // C:\logs\app\sub maps to "\app\sub".
                                        fileToPath.Add(file, lastDir1 + lastDir2);
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        logger.Warn("Directory does not exist: " + dirPath);
                    }

                }
            }
            catch (Exception e)
            {
                // Any exception, such as an unreadable subdirectory, ends the walk; files gathered
                // before it are still returned, and fileToPath keeps their entries.
                logger.Error("unexpected exception during provideInfoToZip ", e);
            }
            return result;
        }

        /// <summary>
        /// TryGetValue leaves dirPath null for a file that was not collected, so such a file yields
        /// null rather than "". fileToPath is only created in provideInfoToZip, which must run
        /// first.
        /// </summary>
        public override string getInnerZipDirPath(string fileName)
        {
            string dirPath = "";
            fileToPath.TryGetValue(fileName, out dirPath);
            return (dirPath);
        }
    }
}
