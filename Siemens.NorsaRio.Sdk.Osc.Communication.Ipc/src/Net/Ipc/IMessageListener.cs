/*
 * Callback that receives a raw message string read from a channel.
 */
namespace Siemens.Net.Ipc
{
    public interface IMessageListener
    {
       void handleMessage(string msg);
    }
}    
