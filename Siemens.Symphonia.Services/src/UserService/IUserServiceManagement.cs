/*
 * Declares the user-service operations callers rely on: reading a user's device list, choosing the
 * preferred target and device, and maintaining associated devices and named device lists. Each
 * method takes the user's identity DTO, and most report success or failure through a result args
 * object instead of throwing.
 */
using Siemens.Symphonia.Services.UserWebService;

namespace Siemens.Symphonia.Services.UserService
{
    /// <summary>
    /// The devices of a user, the named device lists and the preferred target and device.
    /// </summary>
    public interface IUserServiceManagement
    {
        /// <summary>
        /// The interface only requires that the flag can be read and written; no operation here
        /// checks it.
        /// </summary>
        bool Connected { get; set; }

        DeviceListDtoResultArgs GetDeviceList(UserIdentityDTO userId);

        ServiceResultArgs SetPreferredDevice(DeviceDTO dtoDevice, UserIdentityDTO dtoUser);

        ServiceResultArgs SetPreferredTarget(UserIdentityDTO dtoUser, TargetDTO dtoTarget);

        ServiceResultArgs SetPreferredTargetAndDevice(UserIdentityDTO dtoUser, TargetDTO dtoTarget, DeviceDTO dtoDevice);

        /// <summary>
        /// The incoming and outgoing variants differ only in the direction flag the implementation
        /// sends with the request.
        /// </summary>
        ServiceResultArgs SetPreferredTargetAndDeviceForIncomingCall(UserIdentityDTO dtoUser, TargetDTO dtoTarget, DeviceDTO dtoDevice);

        ServiceResultArgs SetPreferredTargetAndDeviceForOutgoingCall(UserIdentityDTO dtoUser, TargetDTO dtoTarget, DeviceDTO dtoDevice);

        DeviceDtoResultArgs CreateAssociatedDevice(DeviceDTO associatedDevice, UserIdentityDTO userId);

        /// <summary>
        /// Unlike the other changes it returns nothing; UserServiceManagement implements it
        /// explicitly and drops the result of its public overload.
        /// </summary>
        void DeleteAssociatedDevice(DeviceDTO associatedDevice, UserIdentityDTO userId);

        ServiceResultArgs UpdateDevice(DeviceDTO updatedDevice, UserIdentityDTO userId);

        ServiceResultArgs CreateOrUpdateNamedDeviceList(UserIdentityDTO userId, NamedDeviceListDTO namedDeviceList);

        ServiceResultArgs DeleteNamedDeviceList(UserIdentityDTO userId, string namedDeviceListId);
    }
}
