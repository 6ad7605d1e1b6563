/*
 * Supplies the Connection that handlers attach to through setConnection.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling
{
    public interface ConnectionHandler
    {
        Connection getConnection();
    }
}
