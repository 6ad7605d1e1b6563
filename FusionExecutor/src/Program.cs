using System;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    /// <summary>
    /// Entry point of FusionExecutor. The shell starts it as "&lt;exe&gt;" "%1" for a registered
    /// link (tel:, im:, ...), the add-ins start it with a command and its arguments, and with no
    /// argument it shows the make-call dialog. All of this is decided by FusionCommandExecutor.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            new FusionCommandExecutor().execute(args);
        }
    }
}
