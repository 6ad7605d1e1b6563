/*
 * Declares the per-user calls a connector user can make: password and passphrase policy, devices
 * and named device lists, presence state and status text, time zones, the user record, its
 * settings and extended settings, and sending a generic message.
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
    /// What UserConnector offers to the users of IxdefenServletConnector; one method a request.
    /// </summary>
    public interface IUserConnector
    {
        /// <summary>
        /// When omitted, domain is passed as null.
        /// </summary>
        PassphrasePolicy GetPassphrasePolicy(String domain = null);

        void ChangePassword(string currentPassword, string newPassword);

        /// <summary>
        /// Builds a device from its parts; the next overload takes a complete Device, and both
        /// return a Device.
        /// </summary>
        Device CreateDevice(String address, Device.DeviceType type, String name, long ringNoAnswerTimeout);

        Device CreateDevice(Device newDevice);

        /// <summary>
        /// A named device list is created from a name alone and comes back as a Device;
        /// UpdateNamedDeviceList changes it by its id.
        /// </summary>
        Device CreateNamedDeviceList(String name);

        void DeleteDevice(string deviceId);

        void DeleteNamedDeviceList(string deviceListId);

        PresenceState[] GetAvailablePresenceStates();

        TimeZoneData[] GetAvailableTimeZones();

        Device[] GetDeviceList();

        Device[] GetDevicesOfNamedDeviceList(String deviceListId);

        ExtendedConfiguration GetExtendedSettings();

        TimeZoneData GetMobileTimeZone();

        PreferredDeviceSettings GetPreferredDeviceSettings();

        String GetPresenceStatusText();

        User GetUser();

        UserSettings GetUserSettings();

        void SetMobileTimeZone(TimeZoneData mobileTimeZone);

        void SetPreferredDeviceSettings(PreferredDeviceSettings preferredDeviceSettings);

        /// <summary>
        /// Two overloads: one takes the PresenceState nested in UserPresenceState, the other the
        /// top-level PresenceState type that GetAvailablePresenceStates returns.
        /// </summary>
        void SetPresenceState(UserPresenceState.PresenceState userPresenceState);

        void SetPresenceState(PresenceState presenceState);

        void SetPresenceStatusText(String statusText);

        /// <summary>
        /// Returns a Device, unlike UpdateNamedDeviceList and the settings updates, which return
        /// nothing.
        /// </summary>
        Device UpdateDevice(String deviceId, Device device);

        void UpdateNamedDeviceList(string deviceListId, NamedDeviceList namedDeviceList);

        void UpdateExtendedSettings(ExtendedConfiguration extendedConfiguration);

        void UpdateUserSettings(UserSettings userSettings);

        void sendUserGenericMessage(GenericMessage genericMessage);
    }
}
