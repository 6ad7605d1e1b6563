/*
 * Declares four parameterless callbacks for start, stop, reading and waiting-for-input
 * notifications.
 */
namespace OCDIAG.Data
{
    internal interface ITraceMonitorDataHandlerListener
    {
        void isStarted();
        void isStopped();
        void isReading();
        void isWaitingForInput();
    }
}
