/*
 * Wraps the device array returned by IConnector.GetDeviceList for a user identity.
 */
namespace PridaLor.Connector.Dto
{
    public class DeviceListDTO
    {
        public DeviceDTO[] devList { get; set; }
    }
}
