/*
 * Implements the user-service management interface by forwarding each operation to a user
 * connector obtained from the injected ServletConnectorService, and by translating between the
 * connector's proto types and the service DTOs. Every operation reaches the connector through the
 * UserConnector property, which yields null when no service was injected, and the public
 * operations that call it check for null first. GetDeviceList(UserIdentityDTO) flattens the
 * server's preferred-device settings into one DeviceListDTO and fetches the members of each named
 * device list through CreateNamedDeviceListDTO. The preferred-device setters each build a fresh
 * PreferredDeviceSettings in which only the inbound or only the outbound device is filled. Error
 * handling differs by method: ChangePassword and DeleteAssociatedDevice trace and rethrow, while
 * the others trace and turn the failure into a null return or a result object.
 */
using System;
using System.Collections.Generic;

using Elmerio.OptiClient.ServletServices.ServletConnector;
using Elmerio.OptiClient.ServletServices.Provider;

using Siemens.Diagnostics;

using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.UserService;

using Siemens.Symphonia.Services.UserWebService;
using Trace = Elmerio.OptiClient.ServletServices.Provider.Trace;

namespace Elmerio.OptiClient.ServletServices.UserService
{
    /// <summary>
    /// Apart from the Connected flag, this class keeps no state of its own. All server work goes
    /// through the connector owned by the injected service.
    /// </summary>
    internal class UserServiceManagement : Siemens.Symphonia.Services.UserService.IUserServiceManagement
    {
        private Elmerio.OptiClient.ServletServices.Provider.Trace Trace = 
            new Trace("USMNG");

        /// <summary>
        /// May be null. In that case UserConnector yields null and each operation takes its
        /// missing-connector branch instead of calling the server.
        /// </summary>
        private ServletConnectorService _servletConnectorService = null;

        private bool _connected = false;

        /// <summary>
        /// Only keeps the reference and makes no server call here. A null service is therefore
        /// accepted, and it only shows up later in the missing-connector branches.
        /// </summary>
        internal UserServiceManagement(
            ServletConnectorService servletConnectorService)
        {
            if (Trace.Active) Trace.TWE("UserServiceManagement cctor");

            _servletConnectorService = servletConnectorService;

            if (Trace.Active) Trace.TWL("UserServiceManagement cctor");
        }

        #region IUserServiceManagement Members

        /// <summary>
        /// Only stores and returns the flag. None of the operations in this class read it, so
        /// setting it to false does not stop calls to the server.
        /// </summary>
        public bool Connected
        {
            get
            {
                return _connected;
            }
            set
            {
                _connected = value;
            }
        }

        /// <summary>
        /// Read anew on every access rather than cached in a field. A method that tests it and then
        /// calls through it reads it twice.
        /// </summary>
        private global::ServletConnector.net.pridalor.clientapi.ServletConnector.IUserConnector UserConnector
        {
            get
            {
                if (_servletConnectorService != null)
                    return _servletConnectorService.UserConnector;
                else
                    return null;
            }
        }

        /// <summary>
        /// A failure of the server call is traced and passed on to the caller. A missing connector
        /// is only traced, as in the other operations.
        /// </summary>
        public void ChangePassword(
            string currentPassword,
            string newPassword)
        {
            if (Trace.Active) Trace.TWE("ChangePassword");

            try
            {
                if (UserConnector != null)
                {
                    UserConnector.ChangePassword(
                        currentPassword,
                        newPassword);
                }
                else
                {
                    if (Trace.Active) Trace.TW(
                        "ChangePassword: User connector IS NULL.");
                }
            }
            catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
                // A bare throw keeps the original stack trace. Both catch blocks do the same, so
                // the connector's own exception type is traced and rethrown exactly like any other
                // exception.
                throw;
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
                throw;
            }
            finally
            {
                if (Trace.Active) Trace.TWL("ChangePassword");
            }
        }

        public global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.
            PassphrasePolicy GetPassphrasePolicy()
        {
            if (Trace.Active) Trace.TWE("GetPassphrasePolicy");

            try
            {
                if (UserConnector != null)
                {
                    // The policy is requested with a null argument, and the connector's answer is
                    // returned as is, including a null answer.
                    return UserConnector.GetPassphrasePolicy(null);
                }
                else
                {
                    if (Trace.Active) Trace.TW(
                        "GetPassphrasePolicy: User connector IS NULL.");
                }
            }
            catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException ex)
            {
                // Failures are swallowed after tracing, and execution falls through to the final
                // null. A caller therefore sees the same null for a failure, a missing connector
                // or a server that returned no policy.
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                // The finally block also runs on the early return inside the try, so the leave
                // trace is written on every path.
                if (Trace.Active) Trace.TWL("GetPassphrasePolicy");
            }

            return null;
        }

        public global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.
            Device[] GetDeviceList()
        {
            if (Trace.Active) Trace.TWE("GetDeviceList");

            try
            {
                if (UserConnector != null)
                {
                    // The connector's array is returned unchanged. A missing connector or any
                    // exception falls through to the null below, as in GetPassphrasePolicy.
                    return UserConnector.GetDeviceList();
                }
                else
                {
                    if (Trace.Active) Trace.TW(
                        "GetDeviceList: User connector IS NULL.");
                }
            }
            catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetDeviceList");
            }

            return null;
        }

        /// <summary>
        /// Builds the device view from the server's preferred-device settings. Ordinary devices go
        /// into devList with their preferred and preferredOutgoing flags set. Named device lists go
        /// into namedDeviceLists together with their fetched members. The devices matching the
        /// inbound and outbound preferences become preferredTarget and preferredOutgoingTarget.
        /// </summary>
        public DeviceListDtoResultArgs 
            GetDeviceList(UserIdentityDTO userId)
        {
            if (Trace.Active) Trace.TWE("GetDeviceList");
            try 
            { 
                if (this.UserConnector != null) 
                { 
                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.
                        proto.PreferredDeviceSettings servletPrefDevSettings = 
                        this.UserConnector.GetPreferredDeviceSettings();

                    DeviceListDTO deviceListDto = new DeviceListDTO();

                    // If the settings or their device list are null, the DTO is still returned in
                    // a success result, but devList and namedDeviceLists stay unset. Callers must
                    // not assume those arrays exist.
                    if ((servletPrefDevSettings != null) &&
                        (servletPrefDevSettings.DeviceList != null))
                    {
                        // Failures of this fetch are handled inside GetDeviceList() and come back
                        // as null, so they never reach the catch of this method.
                        global::ServletConnector.net.
                            pridalor.clientapi.ServletConnector.proto.Device[] 
                            servletDeviceList = GetDeviceList();

                        if (servletDeviceList == null)
                            if (Trace.Active) Trace.TW("GetDeviceList response with null devices");

                        List<DeviceDTO> deviceDtoList = new List<DeviceDTO>();

                        List<NamedDeviceListDTO> namedDeviceListDtoList =
                            new List<NamedDeviceListDTO>();

                        // Example: the list holds A, a phone with id 1, and B, a named list with
                        // id 2; the inbound preference is id 2 and the outbound preference is id
                        // 1. The result is devList = [A with preferredOutgoing], namedDeviceLists
                        // = [B with its members], preferredTarget = {2, namedDeviceList},
                        // preferredNamedDeviceListId = 2 and preferredOutgoingTarget = {1, phone}.
                        foreach (global::ServletConnector.net.
                            pridalor.clientapi.ServletConnector.proto.Device servletDevice 
                            in servletPrefDevSettings.DeviceList)
                        {
                            DeviceDTO deviceDto = 
                                PridaLorWebService.CreateUserServiceDeviceDTO(
                                servletDevice);

                            // A device with a null Type counts as an ordinary device here, and
                            // CreateTargetDTO treats it as a phone.
                            if ((servletDevice.Type != null) &&
                                ((global::ServletConnector.net.
                                pridalor.clientapi.ServletConnector.proto.Device.
                                DeviceType)servletDevice.Type 
                                == global::ServletConnector.net.
                                pridalor.clientapi.ServletConnector.proto.Device.
                                DeviceType.NamedDeviceList))
                            {
                                // For a named list only the inbound preference is matched. A named
                                // list that is the outbound preferred device is therefore never
                                // reported as preferredOutgoingTarget.
                                if ((servletPrefDevSettings.InBoundPreferredDevice != null) &&
                                    (servletDevice.Id ==
                                    servletPrefDevSettings.InBoundPreferredDevice.Id))
                                {
                                    deviceDto.preferred = true;

                                    deviceListDto.preferredTarget =
                                        CreateTargetDTO(servletDevice);

                                    deviceListDto.preferredNamedDeviceListId =
                                        servletDevice.Id;
                                }

                                namedDeviceListDtoList.Add(
                                    CreateNamedDeviceListDTO(servletDevice));

                                // Skipping the rest of the loop keeps named lists out of devList,
                                // so they appear only in namedDeviceLists.
                                continue;
                            }
                            // One device can match both the inbound and the outbound preference
                            // and then gets both flags. If several entries share a preferred id,
                            // each of them is flagged and the last one decides the target.
                            if ((servletPrefDevSettings.InBoundPreferredDevice != null) &&
                                (servletDevice.Id ==
                                servletPrefDevSettings.InBoundPreferredDevice.Id))
                            {
                                deviceDto.preferred = true;

                                deviceListDto.preferredTarget =
                                    CreateTargetDTO(servletDevice);
                            }
                            if ((servletPrefDevSettings.OutBoundPreferredDevice != null) &&
                                (servletDevice.Id ==
                                servletPrefDevSettings.OutBoundPreferredDevice.Id))
                            {
                                deviceDto.preferredOutgoing = true;

                                deviceListDto.preferredOutgoingTarget =
                                    CreateTargetDTO(servletDevice);
                            }

                            deviceDtoList.Add(deviceDto);
                        }
                        deviceListDto.devList = deviceDtoList.ToArray();
                        deviceListDto.namedDeviceLists = namedDeviceListDtoList.ToArray();
                    }

                    DeviceListDtoResultArgs result = new DeviceListDtoResultArgs(
                        deviceListDto);
                        
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown during the conversions, replaces the whole
                // view with a result that carries the exception. The partly built DTO is dropped.
                if (Trace.Active) Failure.DoException(ex);

                if (Trace.Active) Trace.TWL("GetDeviceList");

                return new DeviceListDtoResultArgs(ex);
            }
            if (Trace.Active) Trace.TWL("GetDeviceList");
            // Reached only when UserConnector was null. The caller then gets a result built with
            // false instead of a device view.
            return new DeviceListDtoResultArgs(false);
        }

        /// <summary>
        /// Keeps only the id and a target type. NamedDeviceList maps to namedDeviceList, and every
        /// other type, including a null one, maps to phone.
        /// </summary>
        private TargetDTO CreateTargetDTO(
            global::ServletConnector.net.pridalor.
            clientapi.ServletConnector.proto.Device device)
        {
            TargetDTO targetDto = new TargetDTO();

            targetDto.id = device.Id;

            if ((device.Type != null) &&
                ((global::ServletConnector.net.pridalor.
                clientapi.ServletConnector.proto.Device.DeviceType)device.Type
                == global::ServletConnector.net.pridalor.
                clientapi.ServletConnector.proto.Device.DeviceType.NamedDeviceList))
            {
                targetDto.type = TargetType.namedDeviceList;
            }
            else
            {
                targetDto.type = TargetType.phone;
            }

            return targetDto;
        }

        /// <summary>
        /// Makes one extra server call per named list to get its members. Exceptions are caught
        /// here, so one failing list does not abort GetDeviceList. In that case the DTO comes back
        /// with only the fields set before the failure, for example an id and a name but no
        /// devices.
        /// </summary>
        private NamedDeviceListDTO CreateNamedDeviceListDTO(
            global::ServletConnector.net.pridalor.
            clientapi.ServletConnector.proto.Device device)
        {
            if (Trace.Active) Trace.TWE(
                "CreateNamedDeviceListDTO",
                device);

            NamedDeviceListDTO namedDeviceListDto = null;

            try
            {
                namedDeviceListDto = new NamedDeviceListDTO();

                namedDeviceListDto.id = device.Id;

                namedDeviceListDto.name = device.Name;

                // Callers must make sure a connector exists, because UserConnector is used here
                // without a null check. A null connector would end in the catch below, and the
                // returned DTO would have no devices.
                global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Device[]
                    namedDeviceListDevices =
                    UserConnector.GetDevicesOfNamedDeviceList(device.Id);

                if (namedDeviceListDevices != null)
                {
                    List<DeviceDTO> namedListDeviceList = new List<DeviceDTO>();

                    foreach (global::ServletConnector.net.pridalor.
                        clientapi.ServletConnector.proto.Device namedListDevice in
                        namedDeviceListDevices)
                    {
                        // Nested named lists are skipped and only traced, so the member lists in
                        // the result are always one level deep.
                        if ((namedListDevice.Type != null) &&
                            ((global::ServletConnector.net.pridalor.
                            clientapi.ServletConnector.proto.Device.DeviceType)namedListDevice.Type
                            == global::ServletConnector.net.pridalor.
                            clientapi.ServletConnector.proto.Device.DeviceType.NamedDeviceList))
                        {
                            if (Trace.Active) Trace.TW("Unexpected NamedDeviceList device as " + 
                                "member of the NamedDeviceList: " +
                                device.Name);
                            continue;
                        }

                        namedListDeviceList.Add(
                            PridaLorWebService.CreateUserServiceDeviceDTO(namedListDevice));
                    }

                    namedDeviceListDto.devices = namedListDeviceList.ToArray();
                }
                else
                {
                    // When the member list is null, devices stays unset, but the DTO is still
                    // returned and added by the caller.
                    if (Trace.Active) Trace.TW("Unable to get the devices for the NamedDeviceList: " +
                        device.Name);
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL(
                    "CreateNamedDeviceListDTO",
                    namedDeviceListDto);
            }

            return namedDeviceListDto;
        }

        /// <summary>
        /// Makes no server call. After tracing it returns null, whatever the arguments are.
        /// </summary>
        public Siemens.Symphonia.Services.UserWebService.UserDTO[]
            FindUsersByOneNumberServiceDeviceAddress(
            string addressPattern,
            FinderContextDTO finderContext)
        {
            if (Trace.Active) Trace.TWE("RetrieveByExternalIdentifier");
            try
            {
                if (Trace.Active) Trace.TW("RetrieveByExternalIdentifier NOT IMPLEMENTED");
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
            }
            if (Trace.Active) Trace.TWL("RetrieveByExternalIdentifier");
            return null;
        }

        /// <summary>
        /// Makes no server call and returns null on every path.
        /// </summary>
        public Siemens.Symphonia.Services.UserWebService.UserDTO 
            RetrieveByExternalIdentifier(
            string externalIdentifier,
            string externalSystemIdentity)
        {
            if (Trace.Active) Trace.TWE("RetrieveByExternalIdentifier");
            try
            {
                if (Trace.Active) Trace.TW("RetrieveByExternalIdentifier NOT IMPLEMENTED");
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
                return null;
            }
            if (Trace.Active) Trace.TWL("RetrieveByExternalIdentifier");
            return null;
        }

        /// <summary>
        /// Sends settings in which only the inbound device is filled; that device is built from
        /// dtoDevice if one is given, otherwise from dtoTarget. Success is reported as soon as the
        /// connector call returns. A missing connector gives a result built with a message string,
        /// and an exception gives a result that carries it.
        /// </summary>
        public ServiceResultArgs SetPreferredTargetAndDevice(
            UserIdentityDTO dtoUser,
            TargetDTO dtoTarget,
            DeviceDTO dtoDevice)
        {
            if (Trace.Active) Trace.TWE(
                "SetPreferredTargetAndDevice");

            ServiceResultArgs result = null;

            try
            {
                if (UserConnector != null)
                {
                    UserConnector.SetPreferredDeviceSettings(
                        CreatePreferredDeviceSettingsForInBound(
                        dtoTarget,
                        dtoDevice));

                    result = new ServiceResultArgs(true);
                }
                else
                {
                    if (Trace.Active) Trace.TW(
                        "SetPreferredTargetAndDevice: {0}",
                        new object[] { "UserConnector is NULL" });

                    result = new ServiceResultArgs(
                        "UserConnector is NULL");
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
                result = new ServiceResultArgs(ex);
            }

            if (Trace.Active) Trace.TWL("SetPreferredTargetAndDevice");

            return result;
        }

        /// <summary>
        /// Does the same work as SetPreferredTargetAndDevice and sends the same inbound-only
        /// settings.
        /// </summary>
        public ServiceResultArgs SetPreferredTargetAndDeviceForIncomingCall(
            UserIdentityDTO dtoUser,
            TargetDTO dtoTarget,
            DeviceDTO dtoDevice)
        {
            if (Trace.Active) Trace.TWE(
                "SetPreferredTargetAndDevice");

            ServiceResultArgs result = null;

            try
            {
                if (UserConnector != null)
                {
                    UserConnector.SetPreferredDeviceSettings(
                        CreatePreferredDeviceSettingsForInBound(
                        dtoTarget,
                        dtoDevice));

                    result = new ServiceResultArgs(true);
                }
                else
                {
                    if (Trace.Active) Trace.TW(
                        "SetPreferredTargetAndDevice: {0}",
                        new object[] { "UserConnector is NULL" });

                    result = new ServiceResultArgs(
                        "UserConnector is NULL");
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
                result = new ServiceResultArgs(ex);
            }

            if (Trace.Active) Trace.TWL("SetPreferredTargetAndDevice");

            return result;
        }

        /// <summary>
        /// The outbound counterpart of the setters above: only OutBoundPreferredDevice is filled,
        /// with the same rule of device over target and the same result conventions.
        /// </summary>
        public ServiceResultArgs SetPreferredTargetAndDeviceForOutgoingCall(
            UserIdentityDTO dtoUser,
            TargetDTO dtoTarget,
            DeviceDTO dtoDevice)
        {
            if (Trace.Active) Trace.TWE(
                "SetPreferredTargetAndDevice");

            ServiceResultArgs result = null;

            try
            {
                if (UserConnector != null)
                {
                    UserConnector.SetPreferredDeviceSettings(
                        CreatePreferredDeviceSettingsForOutBound(
                        dtoTarget,
                        dtoDevice));

                    result = new ServiceResultArgs(true);
                }
                else
                {
                    if (Trace.Active) Trace.TW(
                        "SetPreferredTargetAndDevice: {0}",
                        new object[] { "UserConnector is NULL" });

                    result = new ServiceResultArgs(
                        "UserConnector is NULL");
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
                result = new ServiceResultArgs(ex);
            }

            if (Trace.Active) Trace.TWL("SetPreferredTargetAndDevice");

            return result;
        }

        /// <summary>
        /// The device takes precedence over the target: when both are given, dtoTarget is ignored,
        /// and when neither is given, InBoundPreferredDevice is set to null. The outbound field
        /// keeps whatever value a newly constructed settings object has.
        /// </summary>
        private global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.
            PreferredDeviceSettings CreatePreferredDeviceSettingsForInBound(
            TargetDTO dtoTarget,
            DeviceDTO dtoDevice)
        {
            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.
                PreferredDeviceSettings servletPrefDevSettings 
                = new global::ServletConnector.net.pridalor.
                clientapi.ServletConnector.proto.PreferredDeviceSettings();

            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.
                Device servletDevice = null;
            if (dtoDevice != null)
            {
                servletDevice = 
                    PridaLorWebService.CreateServletDevice(dtoDevice);
            }
            else if (dtoTarget != null)
            {
                servletDevice = 
                    PridaLorWebService.CreateServletDevice(dtoTarget);
            }

            servletPrefDevSettings.InBoundPreferredDevice = servletDevice;

            return servletPrefDevSettings;
        }

        /// <summary>
        /// Mirrors the inbound builder, choosing between device and target the same way, but fills
        /// OutBoundPreferredDevice instead.
        /// </summary>
        private global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.
            PreferredDeviceSettings CreatePreferredDeviceSettingsForOutBound(
            TargetDTO dtoTarget,
            DeviceDTO dtoDevice)
        {
            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.
                PreferredDeviceSettings servletPrefDevSettings = 
                new global::ServletConnector.net.pridalor.
                clientapi.ServletConnector.proto.PreferredDeviceSettings();

            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.
                Device servletDevice = null;
            if (dtoDevice != null)
            {
                servletDevice =
                    PridaLorWebService.CreateServletDevice(dtoDevice);
            }
            else if (dtoTarget != null)
            {
                servletDevice =
                    PridaLorWebService.CreateServletDevice(dtoTarget);
            }

            servletPrefDevSettings.OutBoundPreferredDevice = servletDevice;

            return servletPrefDevSettings;
        }

        /// <summary>
        /// The returned DTO is converted from the device the server sends back, not from the input,
        /// so fields the server fills in or changes appear in it. A missing connector gives a
        /// result built with false, and an exception gives a result that carries it.
        /// </summary>
        public DeviceDtoResultArgs CreateAssociatedDevice(
            DeviceDTO associatedDevice,
            UserIdentityDTO userId)
        {
            if (Trace.Active) Trace.TWE("CreateAssociatedDevice");

            DeviceDtoResultArgs result = null;
            try
            {
                if (UserConnector != null)
                {
                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.
                        Device servletDevice = 
                        UserConnector.CreateDevice(    
                        PridaLorWebService.CreateServletDevice(associatedDevice));

                    DeviceDTO deviceDTO = 
                        PridaLorWebService.CreateUserServiceDeviceDTO(servletDevice);

                    result = new DeviceDtoResultArgs(deviceDTO);
                }
                else
                {
                    if (Trace.Active) Trace.TW(
                        "SetPreferredTargetAndDevice: {0}",
                        new object[] { "UserConnector is NULL" });

                    result = new DeviceDtoResultArgs(false);
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
                result = new DeviceDtoResultArgs(ex);
            }

            if (Trace.Active) Trace.TWL("CreateAssociatedDevice");

            return result;
        }

        /// <summary>
        /// Deletes by the DTO's id only. A null associatedDevice throws inside the try and is
        /// traced and passed on to the caller, like server errors.
        /// </summary>
        public void DeleteAssociatedDevice(
            DeviceDTO associatedDevice,
            UserIdentityDTO userId)
        {
            if (Trace.Active) Trace.TWE("DeleteAssociatedDevice");

            try
            {
                if (UserConnector != null)
                {
                    UserConnector.DeleteDevice(associatedDevice.id);
                }
                else
                {
                    // The method then returns normally, so a caller cannot tell that nothing was
                    // deleted.
                    if (Trace.Active) Trace.TW(
                        "DeleteAssociatedDevice: {0}",
                        new object[] { "UserConnector is NULL" });
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
                throw;
            }
            if (Trace.Active) Trace.TWL("DeleteAssociatedDevice");
        }

        /// <summary>
        /// The inner call's result is returned, and the inner call handles its own exceptions. A
        /// ServiceResultArgs built with false is returned only if the inner call throws.
        /// </summary>
        public ServiceResultArgs SetPreferredDevice(
            DeviceDTO dtoDevice,
            UserIdentityDTO dtoUser)
        {
            if (Trace.Active) Trace.TWE("SetPreferredDevice");

            ServiceResultArgs result = new ServiceResultArgs(false);

            try
            {
                // With a null dtoDevice, the inbound builder has neither a device nor a target. It
                // then sends settings whose inbound device is null.
                result = SetPreferredTargetAndDevice(
                    dtoUser,
                    null,
                    dtoDevice);
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
            }
            if (Trace.Active) Trace.TWL("SetPreferredDevice");
            return result;
        }

        /// <summary>
        /// This passes a target with no device, so the inbound builder uses the target. As in
        /// SetPreferredDevice, the inner call's result is returned.
        /// </summary>
        public ServiceResultArgs SetPreferredTarget(
            UserIdentityDTO dtoUser,
            TargetDTO dtoTarget)
        {
            if (Trace.Active) Trace.TWE("SetPreferredTarget");
            ServiceResultArgs result = new ServiceResultArgs(false);
            try
            {
                result = SetPreferredTargetAndDevice(
                    dtoUser,
                    dtoTarget,
                    null);
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
            }
            if (Trace.Active) Trace.TWL("SetPreferredTarget");
            return result;
        }

        /// <summary>
        /// Makes no server call. The result built with false is returned on every path.
        /// </summary>
        public ServiceResultArgs CreateOrUpdateNamedDeviceList(
            UserIdentityDTO userId,
            NamedDeviceListDTO namedDeviceList)
        {
            if (Trace.Active) Trace.TWE("CreateOrUpdateNamedDeviceList");
            try
            {
                if (Trace.Active) Trace.TW("CreateOrUpdateNamedDeviceList NOT IMPLEMENTED");
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
            }
            if (Trace.Active) Trace.TWL("CreateOrUpdateNamedDeviceList");

            return new ServiceResultArgs(false);
        }

        /// <summary>
        /// Unlike the preferred-device setters, a failure here is reported only as false. The
        /// exception is traced but not put into the result, and a missing connector also gives
        /// false.
        /// </summary>
        public ServiceResultArgs DeleteNamedDeviceList(
            UserIdentityDTO userId,
            string namedDeviceListId)
        {
            if (Trace.Active) Trace.TWE("DeleteNamedDeviceList");

            ServiceResultArgs result = null;

            try
            {
                if (null != UserConnector)
                {
                    UserConnector.DeleteNamedDeviceList(namedDeviceListId);
                    result = new ServiceResultArgs(true);
                }
                else
                {
                    if (Trace.Active) Trace.TW(
                        "DeleteNamedDeviceList: {0}",
                        new object[] { "UserConnector is NULL" });

                    result = new ServiceResultArgs(false);
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
                result = new ServiceResultArgs(false);
            }

            if (Trace.Active) Trace.TWL("DeleteNamedDeviceList");

            return result;
        }

        /// <summary>
        /// The id to update comes from updatedDevice.id, and the body is built from the whole DTO.
        /// Success means the server returned a device, so a null reply counts as a failure. A null
        /// updatedDevice throws when its id is read and ends as false.
        /// </summary>
        public ServiceResultArgs UpdateDevice(
            DeviceDTO updatedDevice,
            UserIdentityDTO userId)
        {
            if (Trace.Active) Trace.TWE("UpdateDevice");

            ServiceResultArgs result = null;

            try
            {
                if (null != UserConnector)
                {
                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.
                        Device servletDevice =
                        UserConnector.UpdateDevice(
                        updatedDevice.id,
                        PridaLorWebService.CreateServletDevice(updatedDevice));

                    result = new ServiceResultArgs(servletDevice != null);
                }
                else
                {
                    if (Trace.Active) Trace.TW(
                        "DeleteNamedDeviceList: {0}",
                        new object[] { "UserConnector is NULL" });

                    result = new ServiceResultArgs(false);
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Failure.DoException(ex);
                result = new ServiceResultArgs(false);
            }

            if (Trace.Active) Trace.TWL("UpdateDevice");

            return result;
        }
        #endregion
    }
}
