/*
 * Lazily builds one shared InterProcessCommunicationImpl and returns it as the
 * InterProcessCommunication type. A static lock makes the null check and creation atomic, and the
 * private constructor stops the factory itself from being instantiated.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc
{
    public sealed class InterProcessCommunicationFactory
    {
        private static InterProcessCommunicationImpl instance = null;
        private static object instanceLock = new object();

        public static InterProcessCommunication getInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new InterProcessCommunicationImpl();
                }
            }
            return instance;
        }

        private InterProcessCommunicationFactory()
        {
        }
    }
}
