/*
 * Holds one license feature's grace-period and validity data as plain settable properties, written
 * and read by XmlSerializer under the license-granting namespace; no property checks its value.
 */
namespace Siemens.Symphonia.Services.LicenseGrantingWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/licensegranting/generated/interf")]
    [System.SerializableAttribute()]
    public class LicenseInformation {
        public string featureID { get; set; }
        public bool isGPCF { get; set; }
        public int GPCFRemainingDays { get; set; }
        public bool isTimeLimeted { get; set; }
        public int validityDays { get; set; }
        /// <summary>
        /// The validity date is split into three ints with no range check; any part left unset
        /// stays 0.
        /// </summary>
        public int validityDateYear { get; set; }
        public int validityDateMonth { get; set; }
        public int validityDateDays { get; set; }
    }
}
