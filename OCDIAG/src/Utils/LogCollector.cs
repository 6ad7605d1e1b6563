/*
 * Collects diagnostic trace files from the data providers into one zip archive on a background
 * thread. collectLogData picks the archive path, either the preset one from MainForm or one chosen
 * in a save dialog, and then starts doCollectLogData. That worker walks the provider list, adds
 * the accepted files of each matching provider, and afterwards deletes the files that providers
 * mark as temporary. Progress goes to the log and, through form.Invoke, to the status line on the
 * UI thread. The static isCollecting flag is set before the worker starts and cleared in the
 * worker's finally block, so a second request while one is running only updates the status line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.Threading;
using OCDIAG.Provider;
using OCDIAG.Data;
using Siemens.Diagnostics.Logging;
using OCDIAG.Forms;

namespace OCDIAG.Utils
{

    /// <summary>
    /// One instance serves one collection request, and the target collection given to the
    /// constructor decides which providers take part.
    /// </summary>
    public class LogCollector
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Set on the calling thread before the worker starts and then read by the worker; null
        /// means the save dialog was cancelled.
        /// </summary>
        private string zipFileName;
        /// <summary>
        /// Static, so it is shared by every instance and blocks a second collection from any
        /// LogCollector until the running worker clears it.
        /// </summary>
        public static bool isCollecting = false;
        private IConfiguration config = ConfigurationFactory.getConfiguration();
        private IStatusLineHandler statusLine = null;
        private SetFilePaths filePaths = null;
        private System.Windows.Forms.Form form = null;
        /// <summary>
        /// Matched case-insensitively against each provider's target collection; an empty value
        /// selects the providers that report none.
        /// </summary>
        string targetCollection = null;


        public LogCollector(System.Windows.Forms.Form f, string targetCollection)
        {
            statusLine = MainForm.getStatusLineHandler();
            filePaths = new SetFilePaths(config.Common);
            form = f;
            this.targetCollection = targetCollection;
        }

        /// <summary>
        /// With an empty target collection, only providers whose target collection is null or empty
        /// are archived.
        /// </summary>
        public LogCollector(System.Windows.Forms.Form f) : this(f, "") { }


        public void collectLogData()
        {
            try
            {
                if (isCollecting)
                {
                    statusLine.setStatusLabel("is collecting...");
                    return;
                }
                isCollecting = true;
                statusLine.setStatusLabel("collect data");
                // An empty preset path makes the user pick a file, and a cancelled dialog leaves
                // zipFileName null, which the worker then reports as a cancel.
                if (MainForm.getPathCollectTraces() == "")
                    zipFileName = zipSaveDialog(targetCollection);
                else
                    zipFileName = MainForm.getPathCollectTraces();
                // The cursor stays busy until the worker resets it through _setCursorDefault.
                form.Cursor = Cursors.WaitCursor;

                Thread tr = new Thread(this.doCollectLogData);
                // targetCollection reaches the worker as its object parameter.
                tr.Start(targetCollection);
                // Without a GUI the caller waits until the worker ends, pumping messages so the
                // worker can still reach the form, and the close timer starts only after the
                // archive is finished.
                if (MainForm.SuppressGUI)  
                {
                    while (tr.IsAlive) Application.DoEvents();  
                    MainForm.getInstance().TimerToClose();  
                }
            }
            catch (Exception e)
            {
                // Only exceptions on the calling thread arrive here; the worker catches its own.
                log.Error("unexpected exception during collectLogData()", e);
            }
        }

        private delegate void SetCursorDefaultCallback();

        private delegate void ShowTextInStatusLineCallback(string text);

        /// <summary>
        /// Callable from the worker thread: Invoke runs showTextInStatusLine on the form's UI
        /// thread and waits for it to finish. Any failure, for example a form that is already
        /// disposed, is ignored, so reporting progress never stops a collection.
        /// </summary>
        public void _writeToStatusLine(string text)
        {
            ShowTextInStatusLineCallback d = new ShowTextInStatusLineCallback(showTextInStatusLine);
            try
            {
                form.Invoke(d, new object[] { text });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same marshalling as _writeToStatusLine, used for the cursor reset at the end of the
        /// worker.
        /// </summary>
        public void _setCursorDefault()
        {
            SetCursorDefaultCallback d = new SetCursorDefaultCallback(setCursorDefault);
            try
            {
                form.Invoke(d);
            }
            catch (Exception)
            {
            }
        }

        public void setCursorDefault()
        {
            form.Cursor = Cursors.Default;
        }

        public void showTextInStatusLine(string text)
        {
            statusLine.setStatusLabel(text);
        }

        /// <summary>
        /// Tells whether any provider belongs to the given collection, using the same
        /// case-insensitive match as doCollectLogData, with null or empty provider values read as
        /// empty. For example, "UC" matches a provider that reports "uc", while a null argument
        /// matches nothing because String.Compare places null before the empty string. Any
        /// exception from the factory or a provider gives false.
        /// </summary>
        public bool containTargetCollection(string targetCollection)
        {
            try
            {
                ProviderListFactory providerListFactory = new ProviderListFactory();
                List<IDataProvider> providerList = providerListFactory.getProviderList();
                foreach (IDataProvider iDataProvider in providerList)
                {
                    string trgtCollction = String.IsNullOrEmpty(iDataProvider.getTargetCollection()) ? string.Empty : iDataProvider.getTargetCollection();
                    if (string.Compare(trgtCollction, targetCollection, true) == 0)
                    {
                        return true;
                    }
                }

            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Runs on the worker thread. It ensures a fixed folder under %ALLUSERSPROFILE% exists,
        /// builds the archive, deletes the queued temporary files and reports the result. A failure
        /// while building the archive shows a message and returns before any deletion, so the
        /// temporary files stay on disk.
        /// </summary>
        private void doCollectLogData(Object o)
        {
            try
            {
                // Failures while creating this folder are ignored and do not stop the collection.
                string apppath = Environment.ExpandEnvironmentVariables("%ALLUSERSPROFILE%") + "\\siemens";
                if (!(Directory.Exists(apppath)))
                {
                    Directory.CreateDirectory(apppath);
                }

            }
            catch (Exception)
            {
            }

            string targetCollectionParam = o as string;

            // Holds the last action, which the error messages below quote.
            string printText = "start";
            // Files are only queued here and deleted after the archive is closed, so each one is
            // read into the zip before it disappears.
            List<string> FileToDelete = new List<string>();
            try
            {
                if (zipFileName != null)
                {
                    try
                    {
                        if (File.Exists(zipFileName))
                        {
                            // ZipArchiveMode.Create opens the file as new and fails if it already
                            // exists, so an old archive with the same name is removed first.
                            File.Delete(zipFileName);
                        }

                        using (ZipArchive archive = ZipFile.Open(zipFileName, ZipArchiveMode.Create))
                        {
                            ProviderListFactory providerListFactory = new ProviderListFactory();
                            List<IDataProvider> providerList = providerListFactory.getProviderList();
                            foreach (IDataProvider iDataProvider in providerList)
                            {
                                string trgtCollction = String.IsNullOrEmpty(iDataProvider.getTargetCollection()) ? string.Empty : iDataProvider.getTargetCollection();
                                // A provider with no target collection counts as empty, so with
                                // the default empty parameter only such providers are archived.
                                if (string.Compare(trgtCollction, targetCollectionParam, true) != 0) 
                                {
                                    log.Info(iDataProvider.getLabel() + "won't be collected.");
                                    continue;
                                }
                                printText = "Please wait. Collecting data: " + iDataProvider.getLabel();
                                showStatusAndLogInfo(printText);

                                // provide TraceData for Zip file.
                                IList<string> ListOfFilenameToSave = iDataProvider.provideInfoToZip();
                                // A provider with nothing to add is skipped without error.
                                if (ListOfFilenameToSave == null)
                                {
                                    continue;
                                }

                                foreach (string filename in ListOfFilenameToSave)
                                {
                                    // Files that are missing or have an excluded ending are
                                    // neither archived nor deleted.
                                    if (checkFileName(filename))
                                    {
                                        // The entry path is the provider folder, then the per-file
                                        // sub path, then the bare file name; for a folder "X", an
                                        // empty sub path and "C:\t\a.log" this gives "X\a.log".
                                        String filenameInsideZip = iDataProvider.getInnerZipDir() + @iDataProvider.getInnerZipDirPath(filename) + @"\" + Path.GetFileName(filename);

                                        printText = "Please wait. Zip data: " + filename;
                                        showStatusAndLogInfo(printText);
                                        try
                                        {
                                            // A file that cannot be read is left out silently and
                                            // the loop goes on.
                                            archive.CreateEntryFromFile(filename, filenameInsideZip);
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        // The file is queued even when adding it to the archive
                                        // failed.
                                        if (iDataProvider.deleteAfterZip())
                                        {
                                            FileToDelete.Add(filename);
                                        }

                                    }
                                }
                            }
                            // The archive is written out when the using block disposes it, just
                            // after this status.
                            printText = "save the zip file...";
                            showStatusAndLogInfo(printText);
                        };

                    }
                    catch (Exception e)
                    {
                        string msg = "\nUnexpected exception during saving diagnosis data!\n\n ";
                        msg += e.Message + "\n\n";
                        msg += "\n\nlast action:\n";
                        msg += printText;

                        log.Error(msg, e);
                        MessageBox.Show(msg, config.Common.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Returning here skips the deletion and the success message, but the
                        // finally block still resets the cursor and the flag.
                        return;
                    }

                    printText = "delete temporary data...";
                    showStatusAndLogInfo(printText);
                    if (FileToDelete != null)
                    {
                        foreach (string filename in FileToDelete)
                        {
                            printText = "delete temporary file: " + filename;
                            showStatusAndLogInfo(printText);
                            try
                            {
                                FileInfo fi = new FileInfo(filename);
                                if (fi.Exists)
                                {
                                    fi.Delete();
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    printText = "collecting data finished";
                    showStatusAndLogInfo(printText);
                    // Without a GUI the caller's wait loop handles the end, so no dialog blocks
                    // the worker.
                    if(!MainForm.SuppressGUI)
                      MessageBox.Show("\nSuccesful zipping of diagnosis data!\n\n Please find data at : " + zipFileName, config.Common.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else // null => User Abort
                {
                    printText = "user cancel collection of diagnosis data";
                    showStatusAndLogInfo(printText);
                }
            }
            catch (Exception e)
            {
                string msg = "\nUnexpected exception during collect and zip diagnosis data!\n\n ";
                msg += e.Message + "\n\n";
                msg += e.StackTrace + "\n\n";
                msg += "\n\nlast action:\n";
                msg += printText;
                log.Error(msg, e);
                MessageBox.Show(msg, config.Common.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // The flag is cleared only here, at the very end, so a new collection can start
                // only after this one has fully ended.
                if (form != null)
                {
                    _setCursorDefault();
                    isCollecting = false;
                }
            }
        }

        /// <summary>
        /// Every progress step goes both to the log and to the status line.
        /// </summary>
        private void showStatusAndLogInfo(string infoTxt)
        {
            log.Info(infoTxt);
            _writeToStatusLine(infoTxt);
        }

        private string zipSaveDialog()
        {
            return zipSaveDialog("");
        }
        /// <summary>
        /// Shows a save dialog and returns the chosen full path, or null on cancel. The start
        /// folder is the one stored in the registry, else the user's documents folder, and if that
        /// folder does not exist, the current trace root.
        /// </summary>
        private string zipSaveDialog(string targetCollection)
        {

            string zipName = null;
            string path = null;
            RegistryUtils regutils = new RegistryUtils("CurrentUser");
            path = regutils.Read(@"Software\Siemens\NorsaRio\", "SAVEPATH");
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            SetFilePaths filePaths = new SetFilePaths(config.Common);

            saveFileDialog1.DefaultExt = "zip";
            saveFileDialog1.Filter = "Zip (*.zip)|*.zip|All files (*.*)|*.*";
            saveFileDialog1.AddExtension = true;
            saveFileDialog1.RestoreDirectory = true;
            String initialDirectory = path != null ? path : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (!Directory.Exists(initialDirectory))
            {
                initialDirectory = filePaths.getCurrentTraceRoot();
            }
            saveFileDialog1.InitialDirectory = initialDirectory;
            // With no collection given, the default file name comes from the configuration.
            if (string.IsNullOrEmpty(targetCollection))
            {
                saveFileDialog1.FileName = config.Common.ZipFileName;
            }
            else
            {
                // Suggested name for a specific collection; for example "uc" gives
                // PridaLorUCData.zip.
                saveFileDialog1.FileName = String.Format("PridaLor{0}Data.zip", targetCollection.ToUpperInvariant());
            }
            saveFileDialog1.Title = "name of the zip file with all collected trace data?";

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                zipName = saveFileDialog1.FileName;
            }
            else
            {
                zipName = null;
            }
            saveFileDialog1.Dispose();
            saveFileDialog1 = null;
            // Remembers the chosen folder for next time. The path is cut at the last backslash (or
            // slash, as Mono's dialog gives), so "C:\tmp\a.zip" stores "C:\tmp".
            if (zipName != null)
            {
                // remember path :
                int idx = zipName.LastIndexOfAny(new char[] { '\\', '/' });
                string path1 = zipName.Substring(0, idx);
                regutils.Write(@"Software\Siemens\NorsaRio\", "SavePath", path1, true);
            }
            return zipName;
        }


        /// <summary>
        /// Accepts a file only if it exists and its lower-cased name does not end with one of the
        /// listed endings. The test uses no dot, so "report.PDF" and "mydll" are both rejected,
        /// while "trace.log" passes.
        /// </summary>
        private bool checkFileName(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            // Zip is among the excluded endings, so existing archives are never packed into the
            // new one.
            string[] filter = { "lck", "zip", "doc", "pdf", "ppt", "pps", "sys", "dll", "exe" };
            foreach (String f in filter)
            {
                if (fileName.ToLower().EndsWith(f))
                {
                    return false;
                }
            }
            return true;
        }

        private bool isInUse(string fileName)
        {
            bool locked = false;
            FileStream fs = null;
            try
            {
                fs = System.IO.File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.None);

            }
            catch (Exception)
            {
                fs = null;
                locked = true;
            }
            if (fs != null)
            {
                fs.Close();
            }
            return locked;
        }


    }
}
