using Siemens.OptiClient.Plugins;


namespace Elmerio.OptiClient.ServletServices.Forms.Actions
{
    public class ExitAction : IAction
    {
        /// <summary>
        /// Closing the main form starts the normal shutdown path instead of terminating the
        /// process.
        /// </summary>
        public void Run()
        {
            //This method will try normal shutdown.
            Siemens.Windows.Forms.WindowManager.MainForm.Close();
        }

    }
}
