/*
 * A single device address, with a boolean flag named ons.
 */
namespace PridaLor.Connector.Dto
{
    public class DeviceDTO
    {
        public string address { get; set; }

        public bool ons { get; set; }
    }
}
