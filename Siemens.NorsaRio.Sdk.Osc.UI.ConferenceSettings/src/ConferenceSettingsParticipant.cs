/*
 * Describes one conference participant as public, mutable fields. The constructor picks the
 * participant's first phone number as the selected one, and ToString prints every field.
 */
using PridaLor.Logger;
using System;
using System.Linq;

namespace Siemens.NorsaRio.Sdk.Osc.UI.ConferenceSettings
{
    public class ConferenceSettingsParticipant
    {
        /// <summary>
        /// Several names are aliases with the same underlying value: PARTICIPANT_ROLE_DEFAULT and
        /// MANDATORY equal PARTICIPANT, and HOST equals MODERATOR.
        /// </summary>
        public enum ParticipantRole { PARTICIPANT, MODERATOR, CREATOR, PARTICIPANT_ROLE_DEFAULT = PARTICIPANT, HOST = MODERATOR, MANDATORY = PARTICIPANT, OPTIONAL };

        public string name;
        public string[] phoneNumbers;
        /// <summary>
        /// Stays null when phoneNumbers is null or empty.
        /// </summary>
        public string selectedPhoneNumber;
        public string email;
        public bool dialIn;
        public ParticipantRole role;


        public ConferenceSettingsParticipant(string name, string[] phoneNumbers, string email, bool dialIn, ParticipantRole role)
        {
            this.name = name;
            this.phoneNumbers = phoneNumbers;
            this.email = email;
            this.dialIn = dialIn;
            this.role = role;
            // For example, with phoneNumbers {"100", "200"}, "100" is selected.
            if (phoneNumbers != null && phoneNumbers.Length > 0)
            {
                this.selectedPhoneNumber = phoneNumbers[0];
            }
        }

        public override string ToString()
        {
            String phoneNumberListAsString = "";
            // String.Join throws on a null array, so a null array prints as an empty list.
            if (phoneNumbers != null)
            {
                phoneNumberListAsString = String.Join(", ", phoneNumbers);
            }

            // base.ToString() supplies the type's full name as the prefix.
            return base.ToString()
                + "[name=" + name
                + ", phoneNumbers=" + phoneNumberListAsString
                + ", selectedPhoneNumber=" + selectedPhoneNumber
                + ", email=" + email
                + ", dialIn=" + dialIn
                + ", role=" + role
                + "]";
        }

    }
}
