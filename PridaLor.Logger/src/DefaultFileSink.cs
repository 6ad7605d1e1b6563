/*
 * Appends dispatched log lines to settings.FullPath and rotates the file once a running byte count
 * exceeds MaxFileSize. The constructor subscribes write to the dispatcher events that Verbosity
 * allows, ensures the directory exists, prunes old rotated copies and opens the stream in append
 * mode. write then formats the line, rotates if needed and writes it, all under a shared lock.
 * Stop detaches the handlers and closes the stream, and the finalizer repeats the close for sinks
 * that were never stopped. Rotated files are named <FileName>.<ticks>.copy.log and are pruned to
 * the newest MaxBackupCount.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.IO;

namespace PridaLor.Logger
{
    public class DefaultFileSink
    {
        /// <summary>
        /// Approximate file length in bytes: starts at the opened file's size and grows by each
        /// encoded line, counted before that line is written.
        /// </summary>
        private int roughlength = 0;
        private FileStream stream;
        private BaseLogSettings settings;

        /// <summary>
        /// The stream is null when WriteLog was false and already closed after Stop; the empty
        /// catches absorb both cases.
        /// </summary>
        ~DefaultFileSink()
        {
            try
            {
                stream.Flush();
            }
            catch { }

            try
            {
                stream.Close();
            }
            catch { }

            try
            {
                stream.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Guards stream and roughlength, which write replaces during rotation, against concurrent
        /// writers and Stop.
        /// </summary>
        private object locker = new object();

        public DefaultFileSink(BaseLogSettings settings)
        {
            this.settings = settings;
            // With WriteLog false nothing is subscribed and no file is opened, so write is never
            // called.
            if( settings.WriteLog)
            {
                lock (locker)
                {
                    // append delegates
                    if (settings.Verbosity > Level.N)
                    {
                        LogDispatcher.Instance.LogFatal += write;
                    }
                    if (settings.Verbosity > Level.F)
                    {
                        LogDispatcher.Instance.LogError += write;
                    }
                    if (settings.Verbosity > Level.E)
                    {
                        LogDispatcher.Instance.LogWarning += write;
                    }
                    if (settings.Verbosity > Level.W)
                    {
                        LogDispatcher.Instance.LogInfo += write;
                    }
                    if (settings.Verbosity > Level.I)
                    {
                        LogDispatcher.Instance.LogDebug += write;
                    }
                    if (settings.Verbosity > Level.D)
                    {
                        LogDispatcher.Instance.LogVerbose += write;
                    }
                    if (settings.Verbosity > Level.V)
                    {
                        LogDispatcher.Instance.LogProlix += write;
                    }
                    if (settings.Verbosity > Level.P)
                    {
                        LogDispatcher.Instance.LogHeroic += write;
                    }

                    // create log directory if necessary
                    if (!Directory.Exists(settings.Directory))
                    {
                        try
                        {
                            Directory.CreateDirectory(settings.Directory);
                        } catch{}
                    }

                    // erase old copies if necessary
                    eraseOldFiles("*.copy.log");

                    // open file stream
                    stream = new FileStream(settings.FullPath, FileMode.Append, FileAccess.Write, FileShare.Read);
                    // Seeds the counter with the existing length, since Append positions the
                    // stream at end of file.
                    roughlength = (int)stream.Position;
                }
            }
        }
        /// <summary>
        /// Unsubscribes before closing so no new dispatch reaches this sink; a write already
        /// waiting on the lock then hits the closed stream and ends in its own catch.
        /// </summary>
        public void Stop()
        {
            lock (locker)
            {
                LogDispatcher.Instance.LogFatal -= write;
                LogDispatcher.Instance.LogError -= write;
                LogDispatcher.Instance.LogWarning -= write;
                LogDispatcher.Instance.LogInfo -= write;
                LogDispatcher.Instance.LogDebug -= write;
                LogDispatcher.Instance.LogVerbose -= write;
                LogDispatcher.Instance.LogProlix -= write;
                LogDispatcher.Instance.LogHeroic -= write;

                try
                {
                    stream.Flush();
                }
                catch { }

                try
                {
                    stream.Close();
                }
                catch { }

                try
                {
                    stream.Dispose();
                }
                catch { }
            }
        }

        /// <summary>
        /// Sorts matching files newest first by LastWriteTime and deletes from index MaxBackupCount
        /// onward: with MaxBackupCount 4 and six copies, indexes 4 and 5, the two oldest, are
        /// deleted. The pattern matches every *.copy.log in the directory, and failed deletes are
        /// ignored.
        /// </summary>
        private void eraseOldFiles(string wildcard)
        {
                var dir = new DirectoryInfo(settings.Directory);
                var oldCopies = dir.GetFiles(wildcard, SearchOption.TopDirectoryOnly);
                if (oldCopies.Length > settings.MaxBackupCount)
                {
                    Array.Sort(oldCopies, (f1, f2) => { return f2.LastWriteTime.CompareTo(f1.LastWriteTime); });
                    for (int toErase = settings.MaxBackupCount; toErase < oldCopies.Length; ++toErase)
                    {
                        try
                        {
                            File.Delete(oldCopies[toErase].FullName);
                        }
                        catch { }
                    }
                }
        }

        /// <summary>
        /// Formats before taking the lock; it formats even with no arguments, so "{{" becomes "{"
        /// here but not in the console sink, and a mismatch or a null argument array leaves msg
        /// raw.
        /// </summary>
        private void write(string prefix, string msg, params object[] va)
        {

            // format message with the arguments. If they don't match ignore it.
            try
            {
                msg = string.Format(msg, va);
            }
            catch { }

            lock (locker)
            {
                try
                {
                    var st = string.Format("{0}{1}\n", prefix, msg);
                    var b = System.Text.Encoding.UTF8.GetBytes(st);
                    // Counted before writing so the limit check includes this line.
                    roughlength += b.Length;
                    
                    // Example with the 4194304-byte default: at 4194300 bytes a 10-byte line makes
                    // 4194310, so the file is rotated and the line goes into the new file.
                    if( roughlength > settings.MaxFileSize)
                    {
                        stream.Flush();
                        stream.Close();
                        stream.Dispose();

                        // Tick count makes each copy name distinct, and the .copy.log ending is
                        // what eraseOldFiles matches.
                        var copyname = Path.Combine(settings.Directory, settings.FileName + "." + DateTime.Now.Ticks.ToString() + ".copy.log");
                        // Copy then delete; if either fails the original may remain and the
                        // reopened stream appends to it.
                        try
                        {
                            File.Copy(settings.FullPath, copyname);
                            File.Delete(settings.FullPath);
                        }
                        catch { }


                        // erase old copies if necessary
                        eraseOldFiles("*.copy.log");


                        // reset filestream
                        stream = new FileStream(settings.FullPath, FileMode.Append, FileAccess.Write, FileShare.Read);
                        // Position is 0 after a successful delete, giving roughlength 10 in the
                        // example; if the delete failed, the old length is counted again.
                        roughlength = (int)stream.Position + b.Length;
                    }

                    stream.Write(b, 0, b.Length);
                    stream.Flush();
                }
                catch (Exception ex)
                {
                    try
                    {
                        Trace.WriteLine("Fatal error while writing log: " + ex.Message);
                    }
                    catch { }
                }
            }
        }

    }
}
