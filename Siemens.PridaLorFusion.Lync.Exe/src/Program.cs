using System;
using System.Windows.Forms;
using PridaLor.Logger;

namespace Siemens.PridaLorFusion.Lync.Exe {
    /// <summary>
    /// Entry point. The Windows Run key starts the exe with "/runkey"; a user starts it without.
    /// </summary>
    public static class Program {
        [STAThread]
        public static void Main(string[] args) {
            MainForm.RUNFROMRUNKEY = Array.IndexOf(args, "/runkey") >= 0;
            if (Registry.getEnableTraceEx()) {
                new ConsoleLogSink();
            }
            Application.Run(new MainForm());
        }
    }
}
