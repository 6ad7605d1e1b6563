/*
 * Operations to start and stop a lifecycle and, separately, its IPC endpoint.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Lifecycle
{
    public interface Lifecycle
    {
        void start();
        void start(bool startIpcEndpoint);

        void startIpcEndpoint();
        void stopIpcEndpoint();

        void stop();
    }
}
