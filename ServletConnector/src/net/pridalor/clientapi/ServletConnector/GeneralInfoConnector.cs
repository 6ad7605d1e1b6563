/*
 * Fetches two JSON documents through a WebRequestHandler, one requested with an empty path and one
 * with "status", and deserializes them into GeneralInformation and SystemStatus. Malformed JSON is
 * logged and rethrown wrapped in IxdefenServletConnectorException. Exceptions from the request
 * itself pass through unwrapped.
 */
using Newtonsoft.Json;
using NLog;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    public class GeneralInfoConnector: IGeneralInfoConnector
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set once by the constructor; both getters issue their requests through it.
        /// </summary>
        private readonly WebRequestHandler _reqHandler;

        public GeneralInfoConnector(WebRequestHandler reqHandler)
        {
            _reqHandler = reqHandler;
        }

        /// <summary>
        /// Get the General Info from the API interface
        /// </summary>
        /// <returns>General Information</returns>
        public GeneralInformation GetGeneralInformation()
        {
            Logger.Trace(">>> GetGeneralInformation");
            // Starts as "" so the catch and finally blocks can log it even when the request throws
            // before assignment.
            var response = "";
            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("");
                return JsonConvert.DeserializeObject(response, typeof(GeneralInformation)) as GeneralInformation;
            }
            catch (JsonException ex)
            {
                var errMsg = $"JsonException occured when trying to deserialize <{response}> to GeneralInformation: <{ex.Message}>";
                Logger.Warn(errMsg);
                // Unlike EventConverter, which substitutes an empty object, a parse failure
                // reaches the caller here, with the raw response in the message and the
                // JsonException kept as the inner exception.
                throw new IxdefenServletConnectorException(errMsg, ex);
            }
            finally
            {
                Logger.Trace("<<< GetGeneralInformation -> <{0}>", response);
            }
        }

        public SystemStatus GetSystemStatus()
        {
            Logger.Trace(">>> GetSystemStatus");
            var response = "";
            try
            {
                // Same flow as GetGeneralInformation; only the path and the target type differ.
                response = _reqHandler.TriggerGetRequestStringResponse("status");
                return JsonConvert.DeserializeObject(response, typeof(SystemStatus)) as SystemStatus;
            }
            catch (JsonException ex)
            {
                var errMsg = $"JsonException occured when trying to deserialize <{response}> to SystemStatus: <{ex.Message}>";
                Logger.Warn(errMsg);
                throw new IxdefenServletConnectorException(errMsg, ex);
            }
            finally
            {
                Logger.Trace("<<< GetSystemStatus -> <{0}>", response);
            }
        }
    }
}
