/*
 * Appends log lines to one file that several processes can share. Access is serialised by a named
 * mutex whose name is the SHA-1 hex of the file's full path, so every process writing the same
 * file uses the same mutex. The constructor subscribes write to the dispatcher's level events up
 * to the configured verbosity, creates the directory and prunes old copies. write formats and
 * appends each line, and rotates the file into a timestamped ".copy.log" copy once it would reach
 * MaxFileSize. Stop detaches the handlers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace PridaLor.Logger
{
    public class SharedFileSink
    {
        private Mutex mutex;
        private BaseLogSettings settings;

        public SharedFileSink(BaseLogSettings settings)
        {
            this.settings = settings;

            // Resolving the full path first makes different spellings of the same path produce the
            // same hash, and so the same mutex name.
            byte[] bytes = Encoding.UTF8.GetBytes(new FileInfo(settings.FullPath).FullName);
            bytes = SHA1.Create().ComputeHash(bytes);
            string name = BitConverter.ToString(bytes);

            mutex = new Mutex(false, name);

            if (settings.WriteLog)
            {
                try
                {
                    mutex.WaitOne();

                    // Each check compares enum order, so a verbosity subscribes to every event
                    // ranked before it: W subscribes Fatal, Error and Warning only, and N
                    // subscribes none.
                    if (settings.Verbosity > Level.N)
                        LogDispatcher.Instance.LogFatal += write;

                    if (settings.Verbosity > Level.F)
                        LogDispatcher.Instance.LogError += write;

                    if (settings.Verbosity > Level.E)
                        LogDispatcher.Instance.LogWarning += write;

                    if (settings.Verbosity > Level.W)
                        LogDispatcher.Instance.LogInfo += write;

                    if (settings.Verbosity > Level.I)
                        LogDispatcher.Instance.LogDebug += write;

                    if (settings.Verbosity > Level.D)
                        LogDispatcher.Instance.LogVerbose += write;

                    if (settings.Verbosity > Level.V)
                        LogDispatcher.Instance.LogProlix += write;

                    if (settings.Verbosity > Level.P)
                        LogDispatcher.Instance.LogHeroic += write;

                    if (!Directory.Exists(settings.Directory))
                    {
                        try
                        {
                            Directory.CreateDirectory(settings.Directory);
                        }
                        catch { }
                    }
                    // Pruning at startup also runs under the mutex, so processes starting together
                    // do not delete files at the same time.
                    eraseOldFiles("*.copy.log");
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Every handler is removed whatever the verbosity, because removing a delegate that was
        /// never added leaves a field-like event unchanged.
        /// </summary>
        public void Stop()
        {
            LogDispatcher.Instance.LogFatal -= write;
            LogDispatcher.Instance.LogError -= write;
            LogDispatcher.Instance.LogWarning -= write;
            LogDispatcher.Instance.LogInfo -= write;
            LogDispatcher.Instance.LogDebug -= write;
            LogDispatcher.Instance.LogVerbose -= write;
            LogDispatcher.Instance.LogProlix -= write;
            LogDispatcher.Instance.LogHeroic -= write;
        }

        private void eraseOldFiles(string wildcard)
        {
            DirectoryInfo di = new DirectoryInfo(settings.Directory);
            FileInfo[] files = di.GetFiles(wildcard, SearchOption.TopDirectoryOnly);
            // Sorting newest first keeps the MaxBackupCount most recent copies; with 5 copies and
            // a maximum of 3, the two oldest are deleted.
            if (files.Length > settings.MaxBackupCount)
            {
                Array.Sort(files, (f1, f2) => f2.LastWriteTime.CompareTo(f1.LastWriteTime));
                for (int i = settings.MaxBackupCount; i < files.Length; ++i)
                {
                    try
                    {
                        File.Delete(files[i].FullName);
                    }
                    catch { }
                }
            }
        }

        private void write(string prefix, string msg, params object[] va)
        {
            try
            {
                // If formatting throws, the unformatted message is logged instead.
                msg = string.Format(msg, va);
            }
            catch { }

            try
            {
                mutex.WaitOne();

                string line = string.Format("{0}{1}\n", prefix, msg);
                byte[] bytes = Encoding.UTF8.GetBytes(line);

                long new_file_size;
                using (FileStream fs = new FileStream(settings.FullPath, FileMode.Append, FileAccess.Write, FileShare.Read))
                {
                    // In Append mode the position starts at the end of the file, so this is the
                    // size after writing: 990 bytes plus a 20-byte line against a 1000 limit gives
                    // 1010, so the line is held back and rotation follows.
                    new_file_size = fs.Position + bytes.Length;
                    if (new_file_size < settings.MaxFileSize)
                    {
                        fs.Write(bytes, 0, bytes.Length);
                        fs.Flush();
                    }
                }

                if (new_file_size >= settings.MaxFileSize)
                {
                    string newFileName = Path.Combine(settings.Directory, settings.FileName + "." +
                        DateTime.Now.Ticks.ToString() + ".copy.log");
                    File.Copy(settings.FullPath, newFileName);
                    File.Delete(settings.FullPath);
                    eraseOldFiles("*.copy.log");

                    // The pending line starts the fresh file, even when it alone exceeds
                    // MaxFileSize.
                    using (FileStream fs = new FileStream(settings.FullPath, FileMode.Append, FileAccess.Write, FileShare.Read))
                    {
                        fs.Write(bytes, 0, bytes.Length);
                        fs.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                // Write errors only go to Trace, so logging never throws into the caller.
                try
                {
                    Trace.WriteLine("Fatal error while writing log: " + ex.Message);
                }
                catch { }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }
    }
}
