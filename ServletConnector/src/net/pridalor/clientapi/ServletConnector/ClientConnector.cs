/*
 * Wraps a web request handler to call a servlet's client endpoints by relative path, such as
 * client/config. Each public method logs entry and exit at trace level and sends one request.
 * GetConfiguration parses the JSON reply and turns parse failures into a connector-specific
 * exception, while Report and GetAddInsVersion pass any request error straight to the caller.
 */
using Newtonsoft.Json;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using Level = ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Level;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    internal class ClientConnector : IClientConnector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientConnector" /> class.
        /// </summary>
        /// <param name="reqHandler">The request handler.</param>
        public ClientConnector(WebRequestHandler reqHandler)
        {
            _reqHandler = reqHandler;
        }

        public ConfigurationData GetConfiguration()
        {
            Logger.Trace(">>> GetConfiguration");
            // Declared outside the try so the catch block can put the raw response text in its
            // warning.
            var configurationInfoString = "";
            try
            {
                configurationInfoString = _reqHandler.TriggerGetRequestStringResponse("client/config");

                // deserialize json and return client configuration info
                return (ConfigurationData) JsonConvert.DeserializeObject(configurationInfoString, typeof (ConfigurationData));
            }
            catch (JsonException jex)
            {
                var message = string.Format("JsonException occured while trying to deserialize <{0}> to ConferenceData: <{1}>", configurationInfoString, jex.Message);
                Logger.Warn(message);

                // Keeps the JsonException as the inner exception; errors thrown by the request
                // itself are not caught here and reach the caller unchanged.
                throw new IxdefenServletConnectorException(message, jex);
            }
            finally
            {
                // Runs on both return and throw, so the exit trace is logged either way.
                Logger.Trace("<<< GetConfiguration");
            }
        }

        public void Report(string message, Level level)
        {
            Logger.Trace(">>> Report <{0}> <{1}>", message, level);
            var reportData = new Report {Message = message, Level = level};
            try
            {
                // The response string is discarded, so only a thrown error signals failure.
                _reqHandler.TriggerPostRequestStringResponse("client/report", reportData, "application/json");
            }
            finally
            {
                Logger.Trace("<<< Report <{0}> <{1}>", message, level);
            }
        }

        public string GetAddInsVersion()
        {
            Logger.Trace(">>> GetAddInsVersion");
            try
            {
                // The response body is returned as is, without parsing.
                return _reqHandler.TriggerGetRequestStringResponse("client/download/addins-version");
            }
            finally
            {
                Logger.Trace("<<< GetAddInsVersion");
            }
        }

        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly WebRequestHandler _reqHandler;
    }
}
