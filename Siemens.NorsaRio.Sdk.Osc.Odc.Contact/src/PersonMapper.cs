using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using OdcPerson = Siemens.OptiClient.RemoteControlObjects.Person;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact
{
    /// <summary>
    /// Singleton that maps person records, including gender, between the two models.
    /// </summary>
    public sealed class PersonMapper
    {
        /* ============================== Constants ============================= */
        private static readonly PersonMapper INSTANCE = new PersonMapper();

        private static LogDispatcher log = LogDispatcher.Instance;

        /* ============================ Constructors ============================ */
        private PersonMapper()
        {
        }

        /* ============================= Publics ================================ */

        public static PersonMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// A missing person still yields a Person, with every string set to empty and gender set to
        /// UNKNOWN.
        /// </summary>
        internal Person mapToAPIObject(OdcPerson odcPerson)
        {
            Person.Gender gender = Person.Gender.UNKNOWN;

            if (odcPerson == null)
            {
                gender = Person.Gender.UNKNOWN;
                odcPerson = new OdcPerson();
                odcPerson.alias = "";
                odcPerson.description = "";
                odcPerson.displayName = "";
                odcPerson.givenName = "";
                odcPerson.lastName = "";
                odcPerson.middleName = "";
                odcPerson.salutation = "";
                odcPerson.title = "";
                odcPerson.gender = OptiClient.RemoteControlObjects.Gender.notGiven;
            }
            // Only male is carried across. Any other client gender becomes UNKNOWN.
            if (odcPerson.gender == OptiClient.RemoteControlObjects.Gender.male)
            {
                gender = Person.Gender.MALE;
            }
            return new Person(
                gender,
                odcPerson.salutation,
                odcPerson.title,
                odcPerson.displayName,
                odcPerson.givenName,
                odcPerson.lastName,
                odcPerson.middleName,
                odcPerson.alias);
        }

        /// <summary>
        /// Gender maps MALE to male and everything else to notGiven, so any other API gender is
        /// lost on a round trip. The argument must not be null.
        /// </summary>
        internal OdcPerson mapToODCObject(Person apiPerson)
        {
            OdcPerson odcPerson = new OdcPerson();
            OptiClient.RemoteControlObjects.Gender gender = OptiClient.RemoteControlObjects.Gender.notGiven;

            if (apiPerson.getGender() == Person.Gender.MALE)
            {
                gender = OptiClient.RemoteControlObjects.Gender.male;
            }
            odcPerson.gender = gender;
            odcPerson.salutation = apiPerson.getSalutation();
            odcPerson.title = apiPerson.getTitle();
            odcPerson.displayName = apiPerson.getDisplayName();
            odcPerson.givenName = apiPerson.getGivenName();
            odcPerson.lastName = apiPerson.getLastName();
            odcPerson.middleName = apiPerson.getMiddleName();
            odcPerson.alias = apiPerson.getAlias();

            return odcPerson;
        }
    }
}
