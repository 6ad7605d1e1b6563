/*
 * Device entry whose displayed name becomes the localized office phone text when the device is
 * both assigned and marked as a one-number service; otherwise the base name is shown.
 */
using Siemens.Runtime;
using Siemens.OptiClient.UserDeviceService;
using System.Text;


namespace Siemens.OptiClient.SharedServices
{
    /// <summary>
    /// Represents an encapsulation of a device entry.
    /// </summary>
    public class DeviceInfo : Siemens.OptiClient.UserDeviceService.DeviceInfo
    {
        private static string l_sOfficePhone = Lng.GetString("UserDeviceService", "OfficePhone.text", "Office Phone");

        public DeviceInfo(string nameValue, string idKeyValue, string deviceTypeValue, string addressValue, string techDevValue,
                          bool oneNumberSvcValue, bool preferredDevValue, bool registeredDevValue)
            : base(nameValue, idKeyValue, deviceTypeValue, addressValue, techDevValue, oneNumberSvcValue, preferredDevValue, registeredDevValue)
        {}

        public override string Name
        {
            get
            {
                // The setter still stores the given value in the base, so for such devices the
                // name written is not the name read back.
                if (Assigned && OneNumberService)
                {
                    return l_sOfficePhone;
                }
                else
                {
                    return base.Name;
                }
            }
            set
            {
                base.Name = value;
            }
        }
    }
}
