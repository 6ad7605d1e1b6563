using System;
using System.Windows.Forms;
using OCDIAG.Data;
using OCDIAG.Forms;

namespace OCDIAG
{
    /// <summary>
    /// Entry point: opens the main window, which in a command-line mode (-startCaptureLogs [true],
    /// -collectDiagnosisData &lt;zip&gt;) does its job without showing itself and closes.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // On the first start there is no config.xml under %APPDATA%\Siemens yet; the defaults
            // are written then.
            if (ConfigurationFactory.getConfiguration() == null)
            {
                ConfigurationFactory.createDefaultConfig();
            }

            Application.Run(new MainForm(args));
        }
    }
}
