/*
 * Singleton that copies postal addresses field by field between the client's remote-control form
 * and the API PostalAddress, in both directions, for ContactMapper. Ten fields are carried:
 * company name, department, building, room, city, postal code, street, state or province, country
 * code and home URL.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using OdcPostalAddress = Siemens.OptiClient.RemoteControlObjects.PostalAddress;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact
{
    public sealed class PostalAddressMapper
    {
        /* ============================== Constants ============================= */
        private static readonly PostalAddressMapper INSTANCE = new PostalAddressMapper();

        private static LogDispatcher log = LogDispatcher.Instance;

        /* ============================ Constructors ============================ */
        private PostalAddressMapper()
        {
        }

        /* ============================= Publics ================================ */

        public static PostalAddressMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// There is no null check, so the argument must not be null; ContactMapper passes the
        /// client contact's postalAddress in directly.
        /// </summary>
        internal PostalAddress mapToAPIObject(OdcPostalAddress odcPostalAddress)
        {
            // The values are passed by position, so this order must match the PostalAddress
            // constructor's parameters; city and postalCode come before street.
            return new PostalAddress(
                odcPostalAddress.companyName,
                odcPostalAddress.department,
                odcPostalAddress.building,
                odcPostalAddress.room,
                odcPostalAddress.city,
                odcPostalAddress.postalCode,
                odcPostalAddress.street,
                odcPostalAddress.stateOrProvince,
                odcPostalAddress.countryCode,
                odcPostalAddress.homeURL);
        }

        /// <summary>
        /// The argument must not be null; each getter value is copied into a freshly created client
        /// object.
        /// </summary>
        internal OdcPostalAddress mapToODCObject(PostalAddress apiPostalAddress)
        {
            OdcPostalAddress odcPostalAddress = new OdcPostalAddress();
            odcPostalAddress.companyName = apiPostalAddress.getCompanyName();
            odcPostalAddress.department = apiPostalAddress.getDepartment();
            odcPostalAddress.building = apiPostalAddress.getBuilding();
            odcPostalAddress.room = apiPostalAddress.getRoom();
            odcPostalAddress.city = apiPostalAddress.getCity();
            odcPostalAddress.postalCode = apiPostalAddress.getPostalCode();
            odcPostalAddress.street = apiPostalAddress.getStreet();
            odcPostalAddress.stateOrProvince = apiPostalAddress.getStateOrProvince();
            odcPostalAddress.countryCode = apiPostalAddress.getCountryCode();
            odcPostalAddress.homeURL = apiPostalAddress.getHomeURL();
            return odcPostalAddress;
        }
    }
}
