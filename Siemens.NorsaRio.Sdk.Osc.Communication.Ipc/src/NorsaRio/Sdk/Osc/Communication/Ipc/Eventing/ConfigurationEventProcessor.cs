/*
 * Empty subclass inheriting all behaviour from AbstractEventProcessor; registered for
 * ConfigurationEvent.
 */
using Siemens.OptiClient.RemoteControlObjects;


namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{
    internal class ConfigurationEventProcessor : AbstractEventProcessor
    {
    }
}
