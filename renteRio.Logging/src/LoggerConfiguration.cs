/*
 * Holds a settable event log source name and a one-time initialisation flag that LoggerFactory
 * sets once its log4net setup has finished.
 */
namespace renteRio.Logging
{
    public class LoggerConfiguration
    {
        private static bool init = false;

        private static string eventSource = "";
        public static string WindowsEventLogSource
        {
            get { return eventSource; }
            set { eventSource = value; }
        }


        public static void initLogger()
        {
            if (!init)
            {
                init = true;
            }
        }

        public static void shutdown()
        {
        }
    }
}
