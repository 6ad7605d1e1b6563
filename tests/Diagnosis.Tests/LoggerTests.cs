/*
 * Checks that the logger honours the configured level and file. With level Warn, info is dropped,
 * while the warning and the error lines reach the file, the error line with its exception type and
 * message. The static level and path are saved first and restored in finally, because that
 * configuration is shared with the rest of the run.
 */
using System;
using System.IO;
using Siemens.Diagnostics.Logging;
using Xunit;

namespace Diagnosis.Tests
{
    [Collection("Diagnosis")]
    public class LoggerTests
    {
        [Fact]
        public void LoggerWritesFromTheConfiguredLevelOnToTheLogFile()
        {
            LogLevel level = LoggerConfiguration.Level;
            string path = LoggerConfiguration.LogFilePath;
            // A folder named by a new GUID under temp gives a file no other run writes to; finally
            // deletes the whole folder.
            string file = Path.Combine(Path.GetTempPath(), "diag-logger-" + Guid.NewGuid().ToString("N"), "test.log");
            try
            {
                LoggerConfiguration.LogFilePath = file;
                LoggerConfiguration.Level = LogLevel.Warn;
                ILogger log = LoggerFactory.GetCurrentClassLogger();

                log.Info("an info");
                log.Warn("a warning");
                log.Error("an error", new InvalidOperationException("boom"));

                string text = File.ReadAllText(file);
                Assert.DoesNotContain("an info", text);
                Assert.Contains("WARN  Diagnosis.Tests.LoggerTests - a warning", text);
                Assert.Contains("an error System.InvalidOperationException: boom", text);
                Assert.False(log.DebugEnabled);
            }
            finally
            {
                LoggerConfiguration.Level = level;
                LoggerConfiguration.LogFilePath = path;
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }
    }
}
