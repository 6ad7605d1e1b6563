/*
 * Keeps a local copy of a Windows client executable, downloaded through the app-share service,
 * under the user's application-data folder, with its version stored in a text file beside it, and
 * hands out copies of it in a temp subfolder. The constructor starts a background task that builds
 * both folder paths and sets the first state and version, so every member that builds a path
 * depends on that task having run. Cache downloads when forced or when the state is Dirty, Copy
 * duplicates the cached file, and SupportJoin judges the cached version. A lock object guards the
 * state and file access in several members.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Elmerio.OptiClient.ServletServices.AppShareService;
using ClientApi = global::ServletConnector.net.pridalor.clientapi.ServletConnector;

namespace Elmerio.OptiClient.ServletServices.AppShareService
{
  public class CacheManager
  {
    /// <summary>
    /// Writes only while tracing is active, and every entry carries the CACHE category.
    /// </summary>
    private static void log(string sText)
    {
      if (!Siemens.Diagnostics.Trace.Active)
        return;
      Siemens.Diagnostics.Trace.WriteLine(sText, "CACHE");
    }
    /// <summary>
    /// The format string is only expanded when tracing is active, so inactive tracing costs no
    /// formatting.
    /// </summary>
    private static void log(string sText, params object[] args)
    {
      if (!Siemens.Diagnostics.Trace.Active)
        return;
      Siemens.Diagnostics.Trace.WriteLine(String.Format(sText, args), "CACHE");
    }
    /// <summary>
    /// The startup task overwrites this with Dirty or Clean, depending on whether a cached
    /// executable with the expected product name exists.
    /// </summary>
    CacheState state = CacheState.Clean;
    /// <summary>
    /// Full path ending in a backslash, so file names are appended by plain concatenation; null
    /// until CreateFolder has run.
    /// </summary>
    string cacheFolder;
    string cacheTempFolder;
    /// <summary>
    /// Empty means unknown; several members fill it from the executable's file version when it is
    /// empty.
    /// </summary>
    string cacheVersion = String.Empty;
    object locker = new Object();

    public CacheManager()
    {
      log("CacheManager Constructor (E)");
      // Startup runs on a pool task, so construction does not wait for disk access, and callers
      // may see the default state and null folders until it finishes.
      Task.Factory.StartNew(() => CreateCacheManager());
      log("CacheManager Constructor (L)");
    }

    private void CreateCacheManager()
    {
      log("CreateCacheManager (E)");
      CreateFolder();
      // A dirty cache leaves cacheVersion empty; otherwise the stored version is read and, if the
      // .cfg file is missing or empty, it is taken from the executable's file version and written
      // back.
      if (IsDirty())
      {
        log("CacheManager CreateCacheManager: cache is dirty");
        state = CacheState.Dirty;
      }
      else
      {
        cacheVersion = GetCacheVersion();
        if (String.IsNullOrEmpty(cacheVersion))
        {
          cacheVersion = GetCacheFileVersion();
          SetCacheVersion(cacheVersion);
        }
        log("CacheManager CreateCacheManager: cache version is '{0}'", cacheVersion);
      }
      log("CreateCacheManager (L)");
    }

    public string CacheFolder
    {
      get { return cacheFolder; }
    }
    public CacheState State
    {
      get { lock (locker) { return state; } }
    }
    /// <summary>
    /// Deletes every file under the temp folder, subfolders included, ignoring a failure on any
    /// single file or on the listing; the folders themselves stay.
    /// </summary>
    public void CleanUp()
    {
      lock (locker)
      {
        try
        {
          string[] arFiles = Directory.GetFiles(cacheTempFolder, "*", SearchOption.AllDirectories);
          foreach (string sFile in arFiles)
          {
            try
            {
              File.Delete(sFile);
            }
            catch { }
          }
        }
        catch { }
      }
    }
    /// <summary>
    /// target is appended directly to the temp folder path, so it is expected as a bare file name,
    /// and an existing file of that name is reused rather than overwritten. Errors are swallowed,
    /// and the final existence check decides the result: the full path, or null.
    /// </summary>
    public string Copy(string target)
    {
      log("CacheManager copying");
      string targetFile = cacheTempFolder + target;
      lock (locker)
      {
        try
        {
          if (!File.Exists(targetFile))
          {
            log("CacheManager copy started");
            File.Copy(cacheFolder + "fastclient.exe", targetFile);
            log("CacheManager copy finish");
          }
          else
          {
            log("CacheManager file already copied");
          }
        }
        catch { }
      }
      if (File.Exists(targetFile))
      {
        log("CacheManager successfully copied cached fastclient to {0}", targetFile);
        return targetFile;
      }
      else
        return null;
    }
    /// <summary>
    /// Null or empty input is ignored. The in-memory version is read back from the file after
    /// writing, so it matches what is on disk; if the write fails, it takes the older file contents
    /// instead.
    /// </summary>
    public void SetVersion(string version)
    {
      if (!String.IsNullOrEmpty(version))
      {
        SetCacheVersion(version);
        cacheVersion = GetCacheVersion();
        log("CacheManager SetVersion: cache version is '{0}'", cacheVersion);
      }
    }
    /// <summary>
    /// True only for a non-empty argument equal to the in-memory version under String.Compare's
    /// culture-sensitive, case-sensitive comparison.
    /// </summary>
    public bool CheckVersion(string version)
    {
      if (String.IsNullOrEmpty(version))
      {
        return false;
      }
      else if (String.Compare(version, cacheVersion) == 0)
      {
        return true;
      }
      else
        return false;
    }
    /// <summary>
    /// When no version is known, it is first taken from the cached executable and persisted.
    /// Versions up to and including 3.20.51 give false: "3.20.51" and "3.20" (Build -1) fail, while
    /// "3.20.52" and "4.0" pass. An empty string or one that Version cannot parse gives false.
    /// </summary>
    public bool SupportJoin()
    {
      if (string.IsNullOrEmpty(cacheVersion))
      {
        cacheVersion = GetCacheFileVersion();
        SetCacheVersion(cacheVersion);
        log("CacheManager SupportJoin: cache version is '{0}'", cacheVersion);
      }
      if (!string.IsNullOrEmpty(cacheVersion))
      {
        try
        {
          Version ver = new Version(cacheVersion);
          if (ver.Major < 3 || (ver.Major == 3 && (ver.Minor < 20 || (ver.Minor == 20 && ver.Build <= 51))))
          {
            return false;
          }
          return true;
        }
        catch (Exception ex)
        {
          log("CacheManager SupportJoin exception (inner): {0}", ex.Message);
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    /// <summary>
    /// Returns true with no download when not forced and the state is Clean. Otherwise the old
    /// executable is deleted, which sets Dirty, and the new one is written to a GUID-named temp
    /// file and then copied into place; only a successful copy sets Clean. The version is filled in
    /// only when none is known, so a forced refresh keeps the old version unless SetVersion
    /// follows. The finally block removes the temp file on every path.
    /// </summary>
    public bool Cache(string conferenceId, AppShareService appShareService, bool force)
    {
      log("CacheManager caching from conferenceId: {0}", conferenceId);
      if (!force && State == CacheState.Clean)
      {
        log("CacheManager Cache: not forcing or cache clean");
        return true;
      }
      string localFile = cacheFolder + "fastclient.exe";
      string localResource = cacheTempFolder + System.Guid.NewGuid().ToString();
      try
      {
        if (File.Exists(localFile))
        {
          File.Delete(localFile);
          lock (locker) { state = CacheState.Dirty; }
        }
        if (GetFastViewerExecutable(localResource, conferenceId, appShareService, 10000))
        {
          lock (locker)
          {
            try
            {
              File.Copy(localResource, localFile);
              if (File.Exists(localFile))
              {
                log("CacheManager Cache: success -> clean state");
                state = CacheState.Clean;
                if (string.IsNullOrEmpty(cacheVersion))
                {
                  cacheVersion = GetCacheFileVersion();
                  SetCacheVersion(cacheVersion);
                  log("CacheManager Cache: cache version is '{0}'", cacheVersion);
                }
                return true;
              }
            }
            catch (Exception ex)
            {
              log("CacheManager Cache exception (inner): {0}", ex.Message);
              state = CacheState.Dirty;
            }
          }
        }
      }
      catch (Exception ex)
      {
        log("CacheManager Cache exception: {0}", ex.Message);
        lock (locker)
        {
          state = CacheState.Dirty;
        }
      }
      finally
      {
        try
        {
          File.Delete(localResource);
        }
        catch { }
      }
      return false;
    }
    private bool GetFastViewerExecutable(string localResource, string conferenceId, AppShareService appShareService, int p)
    {
      try
      {
        // Requests the Windows build for this conference; a null reply or any exception gives
        // false, and the whole byte array replaces any file at localResource.
        ClientApi.ByteArrayFile file = appShareService.GetFastviewerExecutable(conferenceId, ClientApi.OperatingSystem.Windows);
        if (file != null)
        {
          using (FileStream fs = new FileStream(localResource, FileMode.Create, FileAccess.Write))
          {
            fs.Write(file.Data, 0, file.Data.Length);
          }
          return true;
        }
        return false;
      }
      catch (Exception ex)
      {
        log("AppShareService Http.Download exception: {0}", ex.Message);
        return false;
      }
    }
    private void SetCacheVersion(string version)
    {
      lock (locker)
      {
        try
        {
          string sPath = cacheFolder + "fastclient.cfg";
          // CreateText overwrites the whole file, so only the latest version string is kept.
          StreamWriter sw = File.CreateText(sPath);
          sw.Write(version);
          sw.Close();
        }
        catch (Exception ex)
        {
          log("SetCacheVersion exception: {0}", ex.Message);
        }
      }
    }
    private string GetCacheVersion()
    {
      lock (locker)
      {
        string version = String.Empty;
        try
        {
          string sPath = cacheFolder + "fastclient.cfg";
          if (File.Exists(sPath))
          {
            StreamReader sr = File.OpenText(sPath);
            version = sr.ReadToEnd();
            sr.Close();
          }
        }
        catch (Exception ex)
        {
          log("GetCacheVersion exception: {0}", ex.Message);
        }
        return version;
      }
    }
    /// <summary>
    /// Gives an empty string when the executable is missing or its version info cannot be read.
    /// </summary>
    private string GetCacheFileVersion()
    {
      lock (locker)
      {
        try
        {
          string file = cacheFolder + "fastclient.exe";
          if (File.Exists(file))
          {
            return FileVersionInfo.GetVersionInfo(file).FileVersion;
          }
        }
        catch (Exception ex)
        {
          log("GetCacheFileVersion exception: {0}", ex.Message);
        }
        return String.Empty;
      }
    }
    private string GetCacheProductName()
    {
      try
      {
        string file = cacheFolder + "fastclient.exe";
        if (File.Exists(file))
        {
          return FileVersionInfo.GetVersionInfo(file).ProductName;
        }
      }
      catch (Exception ex)
      {
        log("GetCacheProductName exception: {0}", ex.Message);
      }
      return String.Empty;
    }
    /// <summary>
    /// Clean only when the executable exists and its product name matches a fixed name, ignoring
    /// case; every other outcome, an exception included, means Dirty. The state field is set here
    /// as well as returned.
    /// </summary>
    private bool IsDirty()
    {
      try
      {
        string file = cacheFolder + "fastclient.exe";
        if (File.Exists(file) && String.Compare(GetCacheProductName(), "FastViewer", true) == 0)
        {
          state = CacheState.Clean;
          return false;
        }
      }
      catch (Exception ex)
      {
        log("IsDirty exception: {0}", ex.Message);
      }
      state = CacheState.Dirty;
      return true;
    }
    /// <summary>
    /// Both folders sit under the roaming application-data folder, and the temp folder is a
    /// subfolder of the cache folder; CreateDirectory leaves existing folders alone. A failure is
    /// only logged, so the paths may stay null or partly built.
    /// </summary>
    private void CreateFolder()
    {
      try
      {
        cacheFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        if (!cacheFolder.EndsWith("\\"))
          cacheFolder += "\\";
        cacheFolder += "Siemens\\PridaLor\\fastclient\\";
        Directory.CreateDirectory(cacheFolder);
        cacheTempFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        if (!cacheTempFolder.EndsWith("\\"))
          cacheTempFolder += "\\";
        cacheTempFolder += "Siemens\\PridaLor\\fastclient\\Temp\\";
        Directory.CreateDirectory(cacheTempFolder);
      }
      catch (Exception ex)
      {
        log("CreateFolder exception: {0}", ex.Message);
      }
    }
  }
}
