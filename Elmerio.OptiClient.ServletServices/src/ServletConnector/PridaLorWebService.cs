/*
 * Maps devices field by field between the servlet connector's proto Device and two web-service
 * DeviceDTO types that carry the same fields. On the way to a DTO, nullable flags and numbers on
 * the proto side become false or 0. On the way back, every DTO value is set on the proto, so a
 * false flag is filled in rather than left empty.
 */
using proto = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace Elmerio.OptiClient.ServletServices.ServletConnector
{
    /// <summary>
    /// Turns the servlet connector's devices into the web-service DTOs the services work with, and back.
    /// A flag the server left out counts as false.
    /// </summary>
    internal static class PridaLorWebService
    {
        internal static Siemens.Symphonia.Services.EventBrokerWebService.DeviceDTO CreateEventBrokerDeviceDTO(proto.Device device)
        {
            // A null device maps to null, not to a DTO filled with defaults.
            if (device == null)
                return null;

            // A missing RnaTimeout becomes 0 and is narrowed by an int cast. For example,
            // RnaTimeout null gives ringNoAnswerTimeout 0. TypeNr and SubTypeNr fall back to 0 the
            // same way.
            return new Siemens.Symphonia.Services.EventBrokerWebService.DeviceDTO
            {
                id = device.Id, name = device.Name, address = device.Address, technicalResourceId = device.TechnicalResourceId,
                ons = device.Ons ?? false, assigned = device.Assigned ?? false, associated = device.Associated ?? false,
                onsable = device.Onsable ?? false, preferable = device.Preferable ?? false, preferred = device.Preferred ?? false,
                registered = device.Registered ?? false, ringNoAnswerTimeout = (int)(device.RnaTimeout ?? 0),
                type = device.TypeNr ?? 0, subType = device.SubTypeNr ?? 0
            };
        }

        /// <summary>
        /// Same field mapping as CreateEventBrokerDeviceDTO, but into the user web service's DTO
        /// type. The two mappings have to be changed together.
        /// </summary>
        internal static Siemens.Symphonia.Services.UserWebService.DeviceDTO CreateUserServiceDeviceDTO(proto.Device device)
        {
            if (device == null)
                return null;

            return new Siemens.Symphonia.Services.UserWebService.DeviceDTO
            {
                id = device.Id, name = device.Name, address = device.Address, technicalResourceId = device.TechnicalResourceId,
                ons = device.Ons ?? false, assigned = device.Assigned ?? false, associated = device.Associated ?? false,
                onsable = device.Onsable ?? false, preferable = device.Preferable ?? false, preferred = device.Preferred ?? false,
                registered = device.Registered ?? false, ringNoAnswerTimeout = (int)(device.RnaTimeout ?? 0),
                type = device.TypeNr ?? 0, subType = device.SubTypeNr ?? 0
            };
        }

        /// <summary>
        /// Unlike the two DTO builders, this method has no null check and reads device's fields
        /// directly, so it needs a non-null device.
        /// </summary>
        internal static proto.Device CreateServletDevice(Siemens.Symphonia.Services.UserWebService.DeviceDTO device)
        {
            return new proto.Device
            {
                Id = device.id, Name = device.name, Address = device.address, TechnicalResourceId = device.technicalResourceId,
                Ons = device.ons, Assigned = device.assigned, Associated = device.associated, Onsable = device.onsable,
                Preferable = device.preferable, Preferred = device.preferred, Registered = device.registered,
                RnaTimeout = device.ringNoAnswerTimeout, TypeNr = device.type, SubTypeNr = device.subType
            };
        }

        /// <summary>
        /// A preferred-device target names only the device's id and type.
        /// </summary>
        internal static proto.Device CreateServletDevice(Siemens.Symphonia.Services.UserWebService.TargetDTO target)
        {
            return new proto.Device { Id = target.id, TypeNr = target.type };
        }
    }
}
