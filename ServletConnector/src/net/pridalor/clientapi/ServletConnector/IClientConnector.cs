using Newtonsoft.Json;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using Level = ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Level;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// What ClientConnector offers to the users of IxdefenServletConnector; one method a request.
    /// </summary>
    public interface IClientConnector
    {
        ConfigurationData GetConfiguration();

        void Report(string message, Level level);

        string GetAddInsVersion();
    }
}
