/*
 * These tests cover the logging library. The Settings helper makes a fresh temporary install
 * folder with a logconfig subfolder, writes the given lines to a uniquely named ini file there,
 * and builds IniLogSettings from it. The file-sink tests create a DefaultFileSink on those
 * settings and log through the LogDispatcher singleton. Each then stops the sink before reading
 * the file at settings.FullPath. The last test configures the log4net-based factory and finds the
 * dated file it wrote.
 */
using System;
using System.IO;
using PridaLor.Logger;
using Xunit;

namespace Logging.Tests
{
    public class LoggerTests
    {
        /// <summary>The settings of a new install folder whose logconfig holds an ini file of these lines.</summary>
        static IniLogSettings Settings(params string[] lines)
        {
            // A new GUID per call gives each test its own folder, so a log file left by one test
            // can never be read by another.
            var installDir = Path.Combine(Path.GetTempPath(), "logtests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(installDir, "logconfig"));
            var config = Guid.NewGuid().ToString("N") + ".ini";
            File.WriteAllLines(Path.Combine(installDir, "logconfig", config), lines);
            // The config argument is only the ini file's name; IniLogSettings is given installDir
            // separately and reads the file from its logconfig subfolder.
            return new IniLogSettings("client", "tests-" + Guid.NewGuid().ToString("N"), config, installDir);
        }

        [Fact]
        public void DefaultFileSinkWritesAtAndAboveTheVerbosityFromTheIniFile()
        {
            // The "#" line comes before the keys, and the next assertion shows that "warning" is
            // still read as Level.W.
            var settings = Settings("# factory defaults", "WriteLog: yes", "Verbosity: warning");
            Assert.Equal(Level.W, settings.Verbosity);

            var sink = new DefaultFileSink(settings);
            // The {0} placeholder is filled from the argument: the assertion below expects "an
            // error 1".
            LogDispatcher.Instance.error("an error {0}", 1);
            LogDispatcher.Instance.warning("a warning");
            LogDispatcher.Instance.info("an info");
            LogDispatcher.Instance.debug("a debug");
            // The sink is stopped before the file is read, because the assertions depend on
            // everything logged above already being in the file.
            sink.Stop();

            var text = File.ReadAllText(settings.FullPath);
            Assert.Contains("an error 1", text);
            Assert.Contains("a warning", text);
            // Info and debug rank below the warning verbosity, so the sink drops them.
            Assert.DoesNotContain("an info", text);
            Assert.DoesNotContain("a debug", text);
        }

        /// <summary>
        /// At rollover another reader holds the log open without sharing it for reading, so the
        /// copy fails; the sink goes on writing, also once the reader has let go.
        /// </summary>
        [Fact]
        public void DefaultFileSinkKeepsWritingWhenTheRolloverCopyFails()
        {
            // A 100-byte MaxFileSize means the 120-character message below goes past the limit and
            // forces a rollover.
            var settings = Settings("WriteLog: yes", "Verbosity: warning", "MaxFileSize: 100");
            // The log folder has to exist before the FileStream below can create the log file
            // ahead of the sink.
            Directory.CreateDirectory(settings.Directory);
            DefaultFileSink sink;
            // The file is opened read-only and shared only for writing. The sink can still write
            // to it, but any open that needs read access fails while this stream is open.
            using (new FileStream(settings.FullPath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Write))
            {
                sink = new DefaultFileSink(settings);
                LogDispatcher.Instance.error(new string('x', 120));
            }
            // This line is logged after the blocking stream is disposed, so it shows the sink
            // recovered from the failed copy.
            LogDispatcher.Instance.error("after the rollover");
            sink.Stop();

            Assert.Contains("after the rollover", File.ReadAllText(settings.FullPath));
        }

        [Fact]
        public void IniSettingsWithLoggingOffOpenNoFile()
        {
            // "0" is read as false for WriteLog. The unrecognized verbosity "heroic" has no
            // assertion of its own.
            var settings = Settings("WriteLog: 0", "Verbosity: heroic");
            var sink = new DefaultFileSink(settings);
            LogDispatcher.Instance.fatal("not written");

            Assert.False(settings.WriteLog);
            // The file is still absent even after a fatal message, which is the highest level
            // logged here.
            Assert.False(File.Exists(settings.FullPath));
        }

        [Fact]
        public void Log4netLoggerFromTheFactoryWritesToItsFile()
        {
            var file = "renterio-" + Guid.NewGuid().ToString("N") + ".log";
            renteRio.Logging.LoggerFactory.SetCurrentClassLogger(file);
            var log = renteRio.Logging.LoggerFactory.getInstance("tests");
            renteRio.Logging.LoggerFactory.getInstance().info("hello from the factory");
            log.Warn("a log4net warning");
            // Shutdown flushes and closes log4net's appenders so that the file can be read below.
            log4net.LogManager.Shutdown();

            // The same expression LoggerFactory uses for its folder (backslashes as written).
            var logDir = Path.GetTempPath() + "Fabrikam" + @"\" + "contactcardapplication" + @"\log";
            // Not a static file name: log4net adds the date before the extension.
            var written = Directory.GetFiles(logDir, Path.GetFileNameWithoutExtension(file) + "*");
            // Assert.Single fails unless exactly one dated file matches the unique name prefix.
            var text = File.ReadAllText(Assert.Single(written));
            // The parameterless getInstance() logger writes the calling class's full name before "
            // :", so that prefix is part of the expected text.
            Assert.Contains("Logging.Tests.LoggerTests :hello from the factory", text);
            Assert.Contains("a log4net warning", text);
        }
    }
}
