/*
 * Deletes log, trace and memory dump files from the folders of the monitored applications and
 * reports the outcome on the main form's status line. Folder paths come from MainForm getters, or
 * from SetFilePaths for the proxy. deleteDumpData and deleteLogData_better ask for confirmation in
 * a message box, while deleteLogData lets the user pick applications in an ApplicationChooser
 * built from the configuration flags. Every method hands the files it finds to deleteFiles, which
 * deletes them one at a time and keeps going past files it cannot remove, such as files locked by
 * another process.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using OCDIAG.Forms;
using OCDIAG.Provider;
using OCDIAG.Data;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Utils
{
    public class LogRemover
    {
        private static ILogger log = Siemens.Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger();
        private IConfiguration config = ConfigurationFactory.getConfiguration();
        private IStatusLineHandler statusLine = null;
        private SetFilePaths filePaths = null;

        /// <summary>
        /// The status line handler is fetched once here and used by every method afterwards.
        /// </summary>
        public LogRemover()
        {
            statusLine = MainForm.getStatusLineHandler();
            filePaths = new SetFilePaths(config.Common);
        }

        /// <summary>
        /// Only files directly in the dump folder are deleted, because subfolders are not searched.
        /// A missing folder makes Directory.GetFiles throw, which is reported as an exception on
        /// the status line; failures on single files are handled inside deleteFiles and do not
        /// count here.
        /// </summary>
        public void deleteDumpData(OCDIAG.Forms.MainForm mainForm)
        {
            bool exceptionOccur = false;
            try
            {
                // Dump files are deleted only after a Yes in this confirmation.
                if (MessageBox.Show("Are you sure?", "Delete Memory Dump files", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    String[] files;
                    String path = mainForm.getDumpPath();
                    log.Debug("try delete files on " + path);
                    files = Directory.GetFiles(path);
                    deleteFiles(files, null);
                }
            }
            catch (Exception ex)
            {
                exceptionOccur = true;
            }
            if (exceptionOccur)
            {
                statusLine.setStatusLabel("exceptions occurs during delete");
            }
            else
            {
                statusLine.setStatusLabel("succesful delete logfiles");
            }
        }

        /// <summary>
        /// Clears every known log folder after one OK/Cancel confirmation, with no choice per
        /// application. Each folder sits in its own try block with an empty catch, so a missing
        /// folder or an unusable path skips only that folder and the rest are still tried. Folders
        /// are searched at the top level only, except the folder under TEMP at the end.
        /// </summary>
        public void deleteLogData_better(OCDIAG.Forms.MainForm mainForm)
        {
            DialogResult dr = MessageBox.Show("Are you sure you want to delete all log files?\nFiles currently in use (locked) by any application will not be deleted", "Delete logs", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            // Anything other than OK returns without touching files or the status line.
            if (dr != DialogResult.OK) return;
            // Shown by the finally block whatever happens below.
            string deleteResult = "Delete command completed successfully";
            try
            {
                ApplicationChoose olkChoose = null;
                ApplicationChoose odcChoose = null;
                ApplicationChoose notesChoose = null;
                ApplicationChoose lyncChoose = null;
                ApplicationChoose mocChoose = null;
                ApplicationChoose execChoose = null;
                ApplicationChoose proxyChoose = null;
                ApplicationChoose extensionsChoose = null;

                if (config.UI.OLK)
                {
                    olkChoose = new ApplicationChoose(true, config.UI.OLK);
                }
                if (config.UI.ODC)
                {
                    odcChoose = new ApplicationChoose(true, config.UI.ODC);
                }
                if (config.UI.NOTES)
                {
                    notesChoose = new ApplicationChoose(true, config.UI.NOTES);
                }
                if (config.UI.LYNC)
                {
                    lyncChoose = new ApplicationChoose(true, config.UI.LYNC);
                }
                if (config.UI.MOC)
                {
                    mocChoose = new ApplicationChoose(true, config.UI.MOC);
                }
                if (config.UI.EXECUTOR)
                {
                    execChoose = new ApplicationChoose(true, config.UI.EXECUTOR);
                }
                if (config.UI.PROXY)
                {
                    proxyChoose = new ApplicationChoose(true, config.UI.PROXY);
                }
                if (mainForm.IsExtensionInstalled())
                {
                    extensionsChoose = new ApplicationChoose(true, true);
                }

                string[] files;
                try // ODC
                {
                    bool exceptionOccur = true;
                    {
                        String path = mainForm.getODCPath();
                        log.Debug("try delete files on " + path);
                        files = Directory.GetFiles(path);
                        deleteFiles(files, null);
                    }
                }
                catch {}
                try // OLK
                {
                    bool exceptionOccur = true;
                    {
                        String path = mainForm.getOLKPath();
                        log.Debug("try delete files on " + path);
                        files = Directory.GetFiles(path);
                        deleteFiles(files, null);
                    }
                }
                catch {}
                try // Executor
                {
                    bool exceptionOccur = true;
                    {
                        String path = mainForm.getExecutorPath();
                        log.Debug("try delete files on " + path);
                        files = Directory.GetFiles(path);
                        deleteFiles(files, null);
                    }
                }
                catch {}
                try // MOC
                {
                    bool exceptionOccur = true;
                    {
                        String path = mainForm.getMocPath();
                        log.Debug("try delete files on " + path);
                        files = Directory.GetFiles(path);
                        deleteFiles(files, null);
                    }
                }
                catch {}
                try // LYNC
                {
                    bool exceptionOccur = true;
                    {
                        String path = mainForm.getLyncPath();
                        log.Debug("try delete files on " + path);
                        files = Directory.GetFiles(path);
                        deleteFiles(files, null);
                    }
                }
                catch {}
                try // Proxy
                {
                    // The proxy path comes from SetFilePaths rather than from a MainForm getter.
                    String path = filePaths.getTracePath(Defaults.APLICATION.PROXY);
                    log.Debug("try delete files on " + path);
                    files = Directory.GetFiles(path);
                    deleteFiles(files, null);
                }
                catch {}
                try // Notes
                {
                    String path = mainForm.getNotesPath();
                    log.Debug("try delete files on " + path);
                    files = Directory.GetFiles(path);
                    deleteFiles(files, null);
                }
                catch {}
                try // Extensions
                {
                    String path = mainForm.getExtensionsPath();
                    log.Debug("try delete files on " + path);
                    files = Directory.GetFiles(path);
                    deleteFiles(files, null);
                }
                catch {}
                try // Elmerio
                {
                    // If TEMP is unset, Path.Combine throws on the null value and only this folder
                    // is skipped.
                    var path = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "Elmerio");
                    log.Debug("try delete files on " + path);
                    // Unlike the other folders, this one is searched recursively; files in
                    // subfolders are deleted, but the subfolders themselves remain.
                    files = Directory.GetFiles(path, "*", SearchOption.AllDirectories);
                    deleteFiles(files, null);
                }
                catch {}
            }
            catch
            {
                deleteResult = "Delete command completed: some files were left in place (locked by other processes)";
            }
            finally
            {
                // The summary replaces the per-file messages that deleteFiles wrote to the status
                // line.
                statusLine.setStatusLabel(deleteResult);
            }
        }

        /// <summary>
        /// Lets the user choose applications in an ApplicationChooser. Each ApplicationChoose is
        /// created only when its configuration flag is on, and null is passed otherwise. Only a Yes
        /// result deletes anything, and each selected folder is cleared in its own try block, so
        /// one missing folder does not stop the others.
        /// </summary>
        public void deleteLogData(OCDIAG.Forms.MainForm mainForm)
        {
            bool exceptionOccur = false;
            try
            {
                ApplicationChoose olkChoose = null;
                ApplicationChoose odcChoose = null;
                ApplicationChoose notesChoose = null;
                ApplicationChoose uccextChoose = null;
                ApplicationChoose lyncChoose = null;
                ApplicationChoose mocChoose = null;
                ApplicationChoose execChoose = null;
                ApplicationChoose proxyChoose = null;
                ApplicationChoose extensionsChoose = null;

                if (config.UI.OLK)
                {
                    olkChoose = new ApplicationChoose(true, config.UI.OLK);
                }
                if (config.UI.ODC)
                {
                    odcChoose = new ApplicationChoose(true, config.UI.ODC);
                }
                if (config.UI.NOTES)
                {
                    notesChoose = new ApplicationChoose(true, config.UI.NOTES);
                }
                if (config.UI.LYNC)
                {
                    lyncChoose = new ApplicationChoose(true, config.UI.LYNC);
                }
                if (config.UI.MOC)
                {
                    mocChoose = new ApplicationChoose(true, config.UI.MOC);
                }
                if (config.UI.EXECUTOR)
                {
                    execChoose = new ApplicationChoose(true, config.UI.EXECUTOR);
                }
                if (config.UI.PROXY)
                {
                    proxyChoose = new ApplicationChoose(true, config.UI.PROXY);
                }
                if (mainForm.IsExtensionInstalled())
                {
                    // The extensions entry depends on what is installed, not on the configuration.
                    extensionsChoose = new ApplicationChoose(true, true);
                }

                ApplicationChooser appChooser;

                appChooser = new ApplicationChooser(odcChoose, olkChoose, notesChoose, uccextChoose,
                                   mocChoose, lyncChoose, execChoose, proxyChoose, extensionsChoose,
                    "\nWhich application shall delete his logfiles ?\n\n Please select the appropriate application !");
                appChooser.Activate();
                // ShowDialog blocks until the chooser closes, and its DialogResult then decides
                // whether to go on.
                appChooser.ShowDialog();
                // Any result other than Yes, including simply closing the chooser, leaves all
                // files in place.
                if (appChooser.DialogResult.Equals(DialogResult.Yes))
                {
                    String[] files;
                    try
                    {
                        if (appChooser.isODCSelected())
                        {
                            String path = mainForm.getODCPath();
                            log.Debug("try delete files on " + path);
                            files = Directory.GetFiles(path);
							deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        if (appChooser.isOLKSelected())
                        {
                            String path = mainForm.getOLKPath();
                            log.Debug("try delete files on " + path);
                            files = Directory.GetFiles(path);
							deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        if (appChooser.isEXECUTORSelected())
                        {
                            String path = mainForm.getExecutorPath();
                            log.Debug("try delete files on " + path);
                            files = Directory.GetFiles(path);
                            deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        // The MOC folder is cleared when either MOC or LYNC is selected; LYNC also
                        // clears its own folder in the next block.
                        if (appChooser.isMOCSelected() || appChooser.isLYNCSelected())
                        {
                            String path = mainForm.getMocPath();
                            log.Debug("try delete files on " + path);
                            files = Directory.GetFiles(path);
							deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        if (appChooser.isLYNCSelected())
                        {
                            String path = mainForm.getLyncPath();
                            log.Debug("try delete files on " + path);
                            files = Directory.GetFiles(path);
							deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        if (appChooser.isPROXYSelected())
                        {
                            String path = filePaths.getTracePath(Defaults.APLICATION.PROXY);
                            log.Debug("try delete files on " + path);
                            files = Directory.GetFiles(path);
							deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        if (appChooser.isNotesSelected())
                        {
                            String path = mainForm.getNotesPath();
                            log.Debug("try delete files on " + path);
                            files = Directory.GetFiles(path);
							deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        // Extension logs can be chosen only if IsExtensionInstalled returned true
                        // above.
                        if (appChooser.isExtensionsSelected())
                        {
                            String path = mainForm.getExtensionsPath();
                            log.Debug("try delete files on " + path);
                            files = Directory.GetFiles(path);
							deleteFiles(files, null);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            catch (Exception ex)
            {
            }
            if (exceptionOccur)
            {
                statusLine.setStatusLabel("exceptions occurs during delete");
            }
            else
            {
                statusLine.setStatusLabel("succesful delete logfiles");
            }
        }

        /// <summary>
        /// Deletes each path in turn, and a null array does nothing. When nameStartsWith is set,
        /// only files whose name begins with it are deleted; every call in this class passes null,
        /// so all given files are removed. A failure on one file, for example a lock held by
        /// another process, is logged and shown on the status line, and the loop continues.
        /// </summary>
        private void deleteFiles(String[] files, String nameStartsWith)
        {
            if (files != null)
            {
                foreach (String f in files)
                {
                    try
                    {
                        FileInfo fi = new FileInfo(f);
                        if (nameStartsWith != null)
                        {
                            if (!(fi.Name.StartsWith(nameStartsWith)))
                            {
                                fi = null;
                            }
                        }
                        if (fi != null)
                        {
                            fi.Delete();
                            log.Debug(f + "deleted...");
                            // The status line shows each deleted path in turn, and the caller
                            // overwrites it with a summary afterwards.
                            statusLine.setStatusLabel(f + "deleted...");
                        }
                    }
                    catch (Exception e)
                    {
                        statusLine.setStatusLabel(f + " not deleted...");
                        log.Error("unexpected Exception during deleteLogData", e);

                    }
                }
            }
        }
    }
}
