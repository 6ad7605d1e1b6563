/*
 * Observer contract with one callback for a client-termination notice.
 */
namespace Siemens.Net.Ipc.NamedPipeServer
{
    public interface IODCObserver
    {
        void OnPridaLorClientTerminated();
    }
}
