/*
 * Keeps a downloaded file cached as a file named master in a per-guid folder under the local
 * application data Temp directory, and hands out copies of it. Cache downloads to a temporary file
 * and copies it onto master. Copy duplicates master under a caller-given name, and CleanUp deletes
 * cached files, optionally keeping master. A state field guarded by locker records whether master
 * is present: Clean after a successful download or when master is found, Dirty otherwise.
 */
using System;
using System.IO;

using Siemens.Diagnostics;

namespace Siemens.OptiClient.SharedServices.AppShareService
{
    public class CacheManager
    {
        private String guid;

        /// <summary>
        /// Always ends in a backslash, so file names are appended directly, as in cacheFolder +
        /// "master".
        /// </summary>
        private readonly string cacheFolder;

        /// <summary>
        /// Writes to the trace only while tracing is active, under this class's own category.
        /// </summary>
        private static void log(string sText)
        {
            if (!Siemens.Diagnostics.Trace.Active)
            {
                return;
            }
            Siemens.Diagnostics.Trace.WriteLine(sText, "AppShareServiceCacheManager");
        }

        /// <summary>
        /// Folder name used by the parameterless constructor.
        /// </summary>
        private static readonly string defaultFolderName = "6F866D1B-9394-4b22-AC26-24963CF9CEBE";

        public CacheManager() : this(CacheManager.defaultFolderName){}

        private CacheState state = CacheState.Clean;
        /// <summary>
        /// Guards state and the file operations on master across threads; Cache does not hold it
        /// while the download itself runs.
        /// </summary>
        private Object locker = new Object();

        public CacheManager(String guid)
        {
            log("CacheManager constructing");
            this.guid = guid;
            // The base path gets a backslash if it lacks one, then Temp\, the guid and a closing
            // backslash.
            cacheFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            if (!cacheFolder.EndsWith(@"\"))
            {
                cacheFolder += @"\";
            }
            cacheFolder += @"Temp\" + guid + @"\";
            // CreateDirectory leaves an existing folder as it is, so a second instance with the
            // same guid reuses the cached files.
            Directory.CreateDirectory(cacheFolder);
            // isDirty already sets state from whether master exists, so a folder that already
            // holds master starts Clean.
            if (isDirty())
            {
                log ("CacheManager cache is dirty");
                state = CacheState.Dirty;
            }
        }
        public String CacheFolder
        {
            get
            {
                return cacheFolder;
            }
        }
        public CacheState State
        {
            get
            {
                lock(locker)
                {
                    return state;
                }
            }
        }

        /// <summary>
        /// deletes cached temp files.
        /// if all is set to false, the cached appshare file will not be deleted.
        /// </summary>
        public void CleanUp(Boolean all)
        {
            // Files are matched on their full path, so any file whose path contains "master"
            // survives a partial cleanup. Failures to list or delete are ignored; the finally
            // block always recomputes state: Dirty after a full cleanup, otherwise Clean only if
            // master still exists.
            lock(locker)
            {
                try
                {
                    string[] files = Directory.GetFiles(cacheFolder, "*", SearchOption.AllDirectories);
                    foreach (string file in files)
                    {
                        if ((!all) && file.Contains("master"))
                        {
                            continue;
                        }
                        try
                        {
                            File.Delete(file);
                        }
                        catch { }
                    }
                }
                catch
                {}
                finally
                {
                    if (all)
                    {
                        state = CacheState.Dirty; // since we deleted the appshare as well..
                    }
                    else
                    {
                        state = File.Exists(cacheFolder + "master") ? CacheState.Clean : CacheState.Dirty;
                    }
                }
            }
        }

        /// <summary>
        /// Copies master to cacheFolder + target and returns that path, or null if no file exists
        /// there afterwards. File.Copy does not overwrite, so an existing target makes it throw,
        /// the exception is ignored and the existing file's path is returned.
        /// </summary>
        public string Copy(string target)
        {
            log("CacheManager copying");
            String targetPath = cacheFolder + target;
            lock(locker)
            {
                try
                {
                    File.Copy(cacheFolder + "master", targetPath);
                }
                catch { }
            }
            if (File.Exists(targetPath))
            {
                log("CacheManager successfully copied cached fastclient to " + targetPath);
                return targetPath;
            }
            return null;
        }
        /// <summary>
        /// Downloads the appshare master from the given url if and returns true if 
        /// we have a fastclient present afterwards
        /// </summary>
        /// <param name="masterURL">from which url to download</param>
        /// <param name="force">forces the download in any case</param>
        /// <returns>true on sucess</returns>
        public Boolean Cache(String masterURL, Boolean force)
        {
            log("CacheManager caching from url: " + masterURL);
            // Without force, a Clean cache counts as success and nothing is downloaded.
            if ((! force) && (State == CacheState.Clean))
            {
                log("CacheManager Cache: not forcing or cache clean");
                return true;
            }

            String targetPath = cacheFolder + "master";
            // The download first goes to a uniquely named file, so master only appears once a
            // complete download is copied onto it.
            String targetPath2 = cacheFolder + Guid.NewGuid().ToString();
            try
            {
                // master is removed and state set Dirty before downloading, so a failed download
                // leaves no old master and Cache returns false.
                if (File.Exists(targetPath)) 
                {
                    File.Delete(targetPath);
                }
                lock(locker)
                {
                    state = CacheState.Dirty;
                }

                // Uses a 10000 ms request timeout; Http.Download reports failure as false rather
                // than throwing, which leads to the final return false.
                if (Http.Download(targetPath2, masterURL, 10000))
                {
                    lock(locker)
                    {
                        try
                        {
                            // The return true below still runs the outer finally, which deletes
                            // the temporary download.
                            File.Copy(targetPath2,targetPath);
                            if (File.Exists(targetPath))
                            {
                                log("CacheManager Cache: success -> clean state");
                                state = CacheState.Clean;
                                return true;
                            }
                        }
                        catch (Exception ex)
                        {
                            log("CacheManager Cache exception (inner): " + ex.Message);
                            state = CacheState.Dirty;
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                log("CacheManager Cache exception: " + ex.Message);
                lock(locker)
                {
                    state = CacheState.Dirty;
                }
            }
            finally
            {
                try
                {
                    File.Delete(targetPath2);
                }
                catch { }
            }
            return false;
        }

        /// <summary>
        /// Sets state as a side effect, Clean when master exists and Dirty otherwise, and returns
        /// true for Dirty; an exception while checking also counts as dirty.
        /// </summary>
        private Boolean isDirty()
        {
            lock(locker)
            {
                try
                {
                    string path = cacheFolder + "master";
                    if (File.Exists(path))
                    {
                        state = CacheState.Clean;
                        return false;
                    }
                }
                catch { }
                state = CacheState.Dirty;
                return true;
            }
        }
    }
}
