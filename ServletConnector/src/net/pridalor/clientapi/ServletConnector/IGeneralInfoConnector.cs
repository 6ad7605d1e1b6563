using Newtonsoft.Json;
using NLog;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// What GeneralInfoConnector offers to the users of IxdefenServletConnector; one method a request.
    /// </summary>
    public interface IGeneralInfoConnector
    {
        GeneralInformation GetGeneralInformation();

        SystemStatus GetSystemStatus();
    }
}
