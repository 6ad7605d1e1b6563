/*
 * Client-side wrapper for the user resource of a remote servlet API. Each method builds a relative
 * path under "user", sends a GET, POST, PUT or DELETE through the shared WebRequestHandler, and,
 * where a result is expected, deserializes the JSON response text with Json.NET into the matching
 * proto type. The methods that send requests themselves log entry and exit at trace level, the
 * exit line from a finally block so it appears even when the request throws. Only deserialization
 * failures are caught and rewrapped as IxdefenServletConnectorException, so other errors from the
 * handler pass through unchanged. The exception is CreatedException, which the two create methods
 * treat as their success path. GetUser writes the returned user id back into the handler, so it
 * changes state seen by later calls on that handler.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using NLog;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using static ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserAction;

            
namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    ///   This class is a specific connector that handles user post requests.
    /// </summary>
    public class UserConnector : IUserConnector
    {
        /// <summary>
        /// One NLog logger per class, named after UserConnector and shared by all instances.
        /// </summary>
        private static Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Every request of this instance goes through this handler. It is the only instance state,
        /// and GetUser mutates it.
        /// </summary>
        private WebRequestHandler _reqHandler;


        /// <summary>
        /// The handler is stored without a null check, so it must be usable before the first
        /// request method is called.
        /// </summary>
        public UserConnector(WebRequestHandler reqHandler)
        {
            _reqHandler = reqHandler;
        }

        /// <summary>
        /// Returns a String for logging where absent and present values can be distinguished.
        /// </summary>
        /// <param name="userPresenceState"></param>
        /// <returns></returns>
        private static String GetUserPresenceStateLogString(UserPresenceState userPresenceState)
        {
            // A null argument yields the text null rather than an empty string, which keeps an
            // absent state distinct from an empty one in the log.
            if (userPresenceState == null)
            {
                return "null";
            }

            var sb = new StringBuilder("{");

            // Null fields are written out as explicit null because StringBuilder.Append(object)
            // writes nothing for null, which would make an unset field look empty. Example: State
            // set and IsUserSelectable unset gives {State:<value>,IsUserSelectable:null}.
            if (userPresenceState.State == null)
            {
                sb.Append("State:null");
            }
            else
            {
                sb.Append("State:").Append(userPresenceState.State);
            }

            sb.Append(",");

            if (userPresenceState.IsUserSelectable == null)
            {
                sb.Append("IsUserSelectable:null");
            }
            else
            {
                sb.Append("IsUserSelectable:").Append(userPresenceState.IsUserSelectable);
            }

            sb.Append("}");
            return sb.ToString();
        }

        /// <summary>
        /// Returns a String for logging where absent and present values can be distinguished. 
        /// </summary>
        /// <param name="presenceState"></param>
        /// <returns></returns>
        private static String GetUserPresenceStateLogString(PresenceState presenceState)
        {
            if (presenceState == null)
            {
                return "null";
            }

            var sb = new StringBuilder("{");
            // Nests the other overload's output. A wrapper with an unset user presence logs as
            // {UserPresence:null}, while a null wrapper logs as plain null.
            sb.Append("UserPresence:").Append(GetUserPresenceStateLogString(presenceState.UserPresence));
            sb.Append("}");
            return sb.ToString();
        }

        public PassphrasePolicy GetPassphrasePolicy(String domain = null)
        {
            Logger.Trace(">>> GetPassphrasePolicy");

            // Starts as an empty string so the finally trace and the error message have a value
            // even if the request throws before assignment.
            String responseContent = "";
            try
            {
                // A null domain asks for the default policy path. Any other value, even an empty
                // one, is appended unescaped as a path segment; for example, domain corp gives
                // user/getPassphrasePolicy/corp.
                if (domain == null)
                {
                    responseContent = _reqHandler.TriggerGetRequestStringResponse("user/getPassphrasePolicy");
                }
                else
                {
                    responseContent = _reqHandler.TriggerGetRequestStringResponse(string.Format("user/getPassphrasePolicy/{0}", domain));
                }

                return JsonConvert.DeserializeObject(responseContent, typeof(PassphrasePolicy)) as PassphrasePolicy;
            }
            catch (JsonException e)
            {
                // Only JSON parse errors are wrapped here, with the raw response included. Request
                // failures raised by the handler propagate as thrown.
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to PassphrasePolicy: <{1}>", responseContent, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                // Runs on success and failure alike and logs the raw response text, which stays
                // empty if the request itself failed.
                Logger.Trace("<<< GetPassphrasePolicy -> <{0}>", responseContent);
            }
        }

        public void ChangePassword(string currentPassword, string newPassword)
        {
            Logger.Trace(">>> ChangePassword");
            try
            {
                // Both passwords are UTF-8 encoded and then Base64 encoded before sending; for
                // example, ab becomes bytes 61 62 and then YWI=. ASCIIEncoding.UTF8 is the
                // inherited Encoding.UTF8, so non-ASCII characters are kept. A null password
                // throws ArgumentNullException before any request is made.
                var changePwd = new ChangePassword { CurrentPassword = Convert.ToBase64String(ASCIIEncoding.UTF8.GetBytes(currentPassword)), 
                        NewPassword = Convert.ToBase64String(ASCIIEncoding.UTF8.GetBytes(newPassword)) 
                };

                // The response text is discarded, so failure is reported only through exceptions
                // thrown by the handler.
                _reqHandler.TriggerPostRequestStringResponse("user/password", changePwd, "application/json");
            }
            finally
            {
                Logger.Trace("<<< ChangePassword");
            }
        }

        public Device CreateDevice(String address, Device.DeviceType type, String name, long ringNoAnswerTimeout)
        {
            // Convenience overload that builds the Device from its parts and defers to the
            // overload below, so both share the same created-response handling.
            return CreateDevice(new Device() { Address = address, Type = type, Name = name, RnaTimeout = ringNoAnswerTimeout });
        }

        public Device CreateDevice(Device newDevice)
        {
            Logger.Trace(">>> CreateDevice");

            String responseContent = "";
            try
            {
                // A normal return from this POST is treated as failure and falls through to the
                // throw below. A successful creation is taken from the CreatedException caught
                // next, whose response body holds the new device.
                _reqHandler.TriggerPostRequestStringResponse("user/device", newDevice, "application/json");

                var msg = "Device could not be created";
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg);
            }
            catch (CreatedException e)
            {
                try
                {
                    // Assigned before deserializing so that both the warning and the finally trace
                    // show the body that failed to parse.
                    responseContent = e.GetResponseBody();
                    return JsonConvert.DeserializeObject(responseContent, typeof(Device)) as Device;
                }
                catch (JsonException e1)
                {
                    var msg = String.Format("JsonException occured when trying to deserialize <{0}> to Device: <{1}>", responseContent, e1.Message);
                    Logger.Warn(msg);
                    throw new IxdefenServletConnectorException(msg, e1);
                }

            }
            finally
            {
                // On the path where the POST returns normally, responseContent is still empty
                // here, so the trace shows an empty result.
                Logger.Trace("<<< CreateDevice -> <{0}>", responseContent);
            }
        }

        public Device CreateNamedDeviceList(String name)
        {
            Logger.Trace(">>> CreateNamedDeviceList <{0}>", name);

            String responseContent = "";
            try
            {
                // Only Type and Name are set on the list; every other Device field keeps its
                // default value in the request.
                var newNamedDeviceList = new Device() { Type = Device.DeviceType.NamedDeviceList, Name = name };
                // Follows the same contract as CreateDevice: a plain return means failure, and the
                // created list is read from the CreatedException response body.
                _reqHandler.TriggerPostRequestStringResponse("user/device/list", newNamedDeviceList, "application/json");

                var msg = "Named device list could not be created";
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg);
            }
            catch (CreatedException e)
            {
                try
                {
                    responseContent = e.GetResponseBody();
                    return JsonConvert.DeserializeObject(responseContent, typeof(Device)) as Device;
                }
                catch (JsonException e1)
                {
                    var msg = String.Format("JsonException occured when trying to deserialize <{0}> to Device: <{1}>", responseContent, e1.Message);
                    Logger.Warn(msg);
                    throw new IxdefenServletConnectorException(msg, e1);
                }

            }
            finally
            {
                Logger.Trace("<<< CreateNamedDeviceList <{0}> -> <{1}>", name, responseContent);
            }
        }

        public void DeleteDevice(string deviceId)
        {
            Logger.Trace(">>> DeleteDevice <{0}>", deviceId);
            try
            {
                // The id is concatenated unescaped, so a null id yields the path user/device/. No
                // body is sent, and the response text is discarded.
                _reqHandler.TriggerDeleteRequestStringResponse("user/device/" + deviceId, null, "application/json");
            }
            finally
            {
                Logger.Trace("<<< DeleteDevice <{0}>", deviceId);
            }
        }

        public void DeleteNamedDeviceList(string deviceListId)
        {
            Logger.Trace(">>> DeleteNamedDeviceList <{0}>", deviceListId);
            try
            {
                // Lists live under user/device/list/, so a list id passed to DeleteDevice would
                // target a different path.
                _reqHandler.TriggerDeleteRequestStringResponse("user/device/list/" + deviceListId, null, "application/json");
            }
            finally
            {
                Logger.Trace("<<< DeleteNamedDeviceList <{0}>", deviceListId);
            }
        }

        public PresenceState[] GetAvailablePresenceStates()
        {
            Logger.Trace(">>> GetAvailablePresenceStates");

            String responseContent = "";
            try
            {
                responseContent = _reqHandler.TriggerGetRequestStringResponse("user/presence/states");
                // The response must be a JSON array. Any length, including zero, maps directly
                // onto the returned array.
                return JsonConvert.DeserializeObject(responseContent, typeof(PresenceState[])) as PresenceState[];
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to PresenceState[]: <{1}>", responseContent, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetAvailablePresenceStates -> <{0}>", responseContent);
            }
        }

        public TimeZoneData[] GetAvailableTimeZones()
        {
            Logger.Trace(">>> GetAvailableTimeZones");

            String responseContent = "";
            try
            {
                responseContent = _reqHandler.TriggerGetRequestStringResponse("user/timezones");
                return JsonConvert.DeserializeObject(responseContent, typeof(TimeZoneData[])) as TimeZoneData[];
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to TimeZoneData[]: <{1}>", responseContent, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetAvailableTimeZones -> <{0}>", responseContent);
            }
        }

        public Device[] GetDeviceList()
        {
            Logger.Trace(">>> GetDeviceList"); 

            String responseContent = "";
            try
            {
                responseContent = _reqHandler.TriggerGetRequestStringResponse("user/device");
                // Devices and named device lists share the Device type, as CreateNamedDeviceList
                // shows, so entries of either kind may appear here.
                return JsonConvert.DeserializeObject(responseContent, typeof(Device[])) as Device[];
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to Device[]: <{1}>", responseContent, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetDeviceList -> <{0}>", responseContent);
            }
        }

        public Device[] GetDevicesOfNamedDeviceList(String deviceListId)
        {
            Logger.Trace(">>> GetDevicesOfNamedDeviceList <{0}>", deviceListId);
            String responseContent = "";
            try
            {
                // Returns the member devices of one list, with the list id appended unescaped.
                responseContent = _reqHandler.TriggerGetRequestStringResponse("user/device/list/" + deviceListId);
                return JsonConvert.DeserializeObject(responseContent, typeof(Device[])) as Device[];
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to Device[]: <{1}>", responseContent, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetDevicesOfNamedDeviceList <{0}> -> <{1}>", deviceListId, responseContent);
            }
        }

        public ExtendedConfiguration GetExtendedSettings()
        {
            Logger.Trace(">>> GetExtendedSettings");
            String responseContent = "";
            try
            {
                responseContent = _reqHandler.TriggerGetRequestStringResponse("user/extendedsettings");
                return JsonConvert.DeserializeObject(responseContent, typeof(ExtendedConfiguration)) as ExtendedConfiguration;
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to ExtendedConfiguration: <{1}>", responseContent, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetExtendedSettings -> <{0}>", responseContent);
            }
        }

        public TimeZoneData GetMobileTimeZone()
        {
            Logger.Trace(">>> GetMobileTimeZone");
            String responseContent = "";
            try
            {
                responseContent = _reqHandler.TriggerGetRequestStringResponse("user/mobile/timezone");
                // Reads the same path that SetMobileTimeZone writes with PUT.
                return JsonConvert.DeserializeObject(responseContent, typeof(TimeZoneData)) as TimeZoneData;
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to TimeZoneData: <{1}>", responseContent, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetMobileTimeZone -> <{0}>", responseContent);
            }
        }

        public PreferredDeviceSettings GetPreferredDeviceSettings()
        {
            Logger.Trace(">>> GetPreferredDeviceSettings");

            String responseContent = "";
            try
            {
                // Reads the same path that SetPreferredDeviceSettings writes with PUT. The segment
                // userId is part of the literal path as written.
                responseContent = _reqHandler.TriggerGetRequestStringResponse("user/userId/device");
                return JsonConvert.DeserializeObject(responseContent, typeof(PreferredDeviceSettings)) as PreferredDeviceSettings;
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to PreferredDeviceSettings: <{1}>", responseContent, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetPreferredDeviceSettings -> <{0}>", responseContent);
            }
        }

        public String GetPresenceStatusText()
        {
            Logger.Trace(">>> GetPresenceStatusText");

            String responseContent = "";
            try
            {
                // Returned as raw text without JSON parsing, so this method has no JsonException
                // handling. SetPresenceStatusText sends the value back as text/plain.
                responseContent = _reqHandler.TriggerGetRequestStringResponse("user/presence/statustext");
                return responseContent;
            }

            finally
            {
                Logger.Trace("<<< GetPresenceStatusText -> <{0}>", responseContent);
            }
        }

        public User GetUser()
        {
            Logger.Trace(">>> GetUser");

            String responseContent = "";
            try
            {
                responseContent = _reqHandler.TriggerGetRequestStringResponse("user");
                // The handler is updated only after parsing succeeds, so a JsonException leaves
                // the handler's previous user id in place.
                User user = JsonConvert.DeserializeObject(responseContent, typeof(User)) as User;
                
                // Pass back the userId to the WebReqHandler so it is included in all consecutive requests.
                _reqHandler.UpdateUserId(user.UserId);
                return user;
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to User: <{1}>", responseContent, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetUser -> <{0}>", responseContent);
            }
        }

        public UserSettings GetUserSettings()
        {
            Logger.Trace(">>> GetUserSettings");
            String responseContent = "";
            try
            {
                responseContent = _reqHandler.TriggerGetRequestStringResponse("user/settings");
                return JsonConvert.DeserializeObject(responseContent, typeof(UserSettings)) as UserSettings;
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to UserSettings: <{1}>", responseContent, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< GetUserSettings -> <{0}>", responseContent);
            }
        }

        public void SetMobileTimeZone(TimeZoneData mobileTimeZone)
        {
            Logger.Trace(">>> SetMobileTimeZone");

            try
            {
                // The PUT response body is discarded, so only handler exceptions signal failure.
                _reqHandler.TriggerPutRequestStringResponse("user/mobile/timezone", mobileTimeZone, "application/json");
            }
            finally
            {
                Logger.Trace("<<< SetMobileTimeZone");
            }

        }

        public void SetPreferredDeviceSettings(PreferredDeviceSettings preferredDeviceSettings)
        {
            Logger.Trace(">>> SetPreferredDeviceSettings");
            try
            {
                _reqHandler.TriggerPutRequestStringResponse("user/userId/device", preferredDeviceSettings, "application/json");
            }
            finally
            {
                Logger.Trace("<<< SetPreferredDeviceSettings");
            }
        }

        public void SetPresenceState(UserPresenceState.PresenceState userPresenceState)
        {
            // Wraps a bare state value in the nested request shape and leaves IsUserSelectable
            // unset.
            SetPresenceState(new PresenceState { UserPresence = new UserPresenceState { State = userPresenceState } });
        }

        public void SetPresenceState(PresenceState presenceState)
        {
            // Logged through the null-aware formatter so that unset nested fields show as null in
            // both trace lines.
            Logger.Trace(">>> SetPresenceState <{0}>", GetUserPresenceStateLogString(presenceState));
            try
            {
                _reqHandler.TriggerPutRequestStringResponse("user/presence", presenceState, "application/json");
            }
            finally
            {
                Logger.Trace("<<< SetPresenceState <{0}>", GetUserPresenceStateLogString(presenceState));
            }
        }

        public void SetPresenceStatusText(String statusText)
        {
            Logger.Trace(">>> SetPresenceStatusText <{0}>", statusText);
            try
            {
                // Sent as UTF-8 plain text rather than JSON, which matches GetPresenceStatusText
                // reading the value back as raw text.
                _reqHandler.TriggerPutRequestStringResponse("user/presence/statustext", statusText, "text/plain; charset=UTF-8");
            }
            finally
            {
                Logger.Trace("<<< SetPresenceStatusText <{0}>", statusText);
            }
        }

        public Device UpdateDevice(String deviceId, Device device)
        {
            Logger.Trace(">>> UpdateDevice <{0}>", deviceId);
            String responseContent = "";
            try
            {
                // Unlike the other PUT methods, this one keeps the response body and parses it as
                // the updated Device.
                responseContent = _reqHandler.TriggerPutRequestStringResponse("user/device/" + deviceId, device, "application/json");
                return JsonConvert.DeserializeObject(responseContent, typeof(Device)) as Device;
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to Device: <{1}>", responseContent, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            finally
            {
                Logger.Trace("<<< UpdateDevice  <{0}> -> <{1}>", deviceId, responseContent);
            }
        }

        public void UpdateNamedDeviceList(string deviceListId, NamedDeviceList namedDeviceList)
        {
            Logger.Trace(">>> UpdateNamedDeviceList <{0}>", deviceListId);
            try
            {
                // Returns nothing; unlike UpdateDevice, any response body is dropped.
                _reqHandler.TriggerPutRequestStringResponse("user/device/list/" + deviceListId, namedDeviceList, "application/json");
            }
            finally
            {
                Logger.Trace("<<< UpdateNamedDeviceList <{0}>", deviceListId);
            }
        }

        public void UpdateExtendedSettings(ExtendedConfiguration extendedConfiguration)
        {
            Logger.Trace(">>> UpdateExtendedSettings");
            try
            {
                _reqHandler.TriggerPutRequestStringResponse("user/extendedsettings", extendedConfiguration, "application/json");
            }
            finally
            {
                Logger.Trace("<<< UpdateExtendedSettings");
            }
        }

        public void UpdateUserSettings(UserSettings userSettings)
        {
            Logger.Trace(">>> UpdateUserSettings");

            try
            {
                _reqHandler.TriggerPutRequestStringResponse("user/settings", userSettings, "application/json");
            }
            finally
            {
                Logger.Trace("<<< UpdateUserSettings");
            }
        }

        public void sendUserGenericMessage(GenericMessage genericMessage)
        {
            Logger.Trace(">>> sendUserGenericMessage");
            try
            {
                    // Sent with PUT like the setters above, and any response body is ignored.
                    _reqHandler.TriggerPutRequestStringResponse("user/sendUserGenericMessage", genericMessage, "application/json");
            }
            finally
            {
                Logger.Trace("<<< sendUserGenericMessage");
            }
        }
    }
}
