/*
 * Checks how the diagnosis tool switches client traces on and off, both from its command line and
 * through its configuration classes directly. The tests seed the WRITETOFILE value under the trace
 * key, run MainForm with -startCaptureLogs, and read the result back. The result is read through a
 * RegistryConfiguration on the same key and through the WebViewer trace value in the registry. The
 * last test has Log4NetControl rewrite the Threshold of a log4net file it writes itself.
 */
using System;
using System.IO;
using Microsoft.Win32;
using OCDIAG.Data;
using OCDIAG.Forms;
using Xunit;

namespace Diagnosis.Tests
{
    [Collection("Diagnosis")]
    public class TraceSwitchTests
    {
        /// <summary>
        /// A subkey of the ODC key. It holds the WRITETOFILE value that the tests seed and that
        /// RegistryConfiguration reads.
        /// </summary>
        private const string TraceKey = DiagnosisEnvironment.OdcKey + @"\Trace";
        private readonly DiagnosisEnvironment env;

        public TraceSwitchTests(DiagnosisEnvironment env)
        {
            this.env = env;
        }

        /// <summary>
        /// Reads the flag through the tool's own class rather than the raw value, so the assert
        /// checks what the tool itself would report.
        /// </summary>
        private static bool traceOnAsTheToolReadsIt()
        {
            return new RegistryConfiguration(TraceKey, null, null, null, null).isTraceOn();
        }

        private static string webViewerWriteToFile()
        {
            // Registry.GetValue gives null when the key or value is absent, and Convert.ToString
            // turns that into an empty string, which matches neither "1" nor "0".
            return Convert.ToString(Registry.GetValue(@"HKEY_CURRENT_USER\Software\Siemens\PridaLor\WebViewer\Trace", "WriteToFile", null));
        }

        [Fact]
        public void StartCaptureLogsTrueSwitchesTheClientTraceOnInTheRegistry()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TraceKey))
                key.SetValue("WRITETOFILE", 0);

            // Here "true" follows the switch, so the trace seeded as 0 ends up on and WriteToFile
            // becomes 1.
            using (new MainForm(new[] { "-startCaptureLogs", "true" }))
            {
            }

            Assert.True(traceOnAsTheToolReadsIt());
            Assert.Equal("1", webViewerWriteToFile());
        }

        [Fact]
        public void TrueBeforeTheSwitchDoesNotCountSoTheTraceIsSwitchedOff()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TraceKey))
                key.SetValue("WRITETOFILE", 1);
            Assert.True(traceOnAsTheToolReadsIt());

            // With "true" placed before the switch, nothing follows the switch, and the trace
            // seeded as on is switched off.
            using (new MainForm(new[] { "true", "-startCaptureLogs" }))
            {
            }

            Assert.False(traceOnAsTheToolReadsIt());
            Assert.Equal("0", webViewerWriteToFile());
        }

        [Fact]
        public void SettingTheDlcTracePathsKeepsTheirFlagsOn()
        {
            RegistryConfiguration configuration = new RegistryConfiguration(TraceKey, null, null, null, null);
            configuration.setTraceXmlContentOn();
            configuration.setTraceTransformVerboseOn();

            // Both paths are set after both flags are on, and the flags are read only afterwards,
            // so either setter clearing a flag would fail the test.
            configuration.setDLCTraceXMLContentPath(@"C:\Trace\xml\");
            configuration.setDLCTransformTraceVerbosePath(@"C:\Trace\transform\");

            Assert.True(configuration.isXmlContentTraceOn());
            Assert.True(configuration.isTransformVerboseTraceOn());
        }

        [Fact]
        public void TraceOnOffOfALog4NetApplicationRewritesTheThresholdOfItsFile()
        {
            string file = Path.Combine(env.Root, "log4net_outlook.xml");
            File.WriteAllLines(file, new[]
            {
                "<log4net>",
                "  <appender name=\"File\" type=\"log4net.Appender.RollingFileAppender\">",
                "    <file value=\"${TEMP}\\Elmerio\\outlook.fusion\\fusionplugin.log\" />",
                "    <param name=\"Threshold\" value=\"ERROR\" />",
                "  </appender>",
                "</log4net>"
            });
            using (Log4NetControl control = new Log4NetControl())
            {
                control.setConfigPath(file);

                // Switching on replaces ERROR with DEBUG in the Threshold param, and switching off
                // restores ERROR. isTraceOn follows the file each time.
                control.traceOnOff(true);
                Assert.Contains("<param name=\"Threshold\" value=\"DEBUG\" />", File.ReadAllText(file));
                Assert.True(control.isTraceOn());

                control.traceOnOff(false);
                Assert.Contains("<param name=\"Threshold\" value=\"ERROR\" />", File.ReadAllText(file));
                Assert.False(control.isTraceOn());
            }
        }
    }
}
