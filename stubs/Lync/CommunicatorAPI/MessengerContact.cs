// Stand-in for Office Communicator's CommunicatorAPI type library (Interop.CommunicatorAPI): a contact of the signed-in user's list.
using System;

namespace CommunicatorAPI
{
    /// <summary>
    /// One contact as Communicator holds it: sign-in name, display name, e-mail, the four phone
    /// numbers and its presence. Absent numbers read as null.
    /// </summary>
    public class MessengerContact : IMessengerContactAdvanced
    {
        internal string friendlyName;
        internal string signinName;
        internal string email;
        internal string workPhone;
        internal string homePhone;
        internal string mobilePhone;
        internal string customPhone;
        internal MISTATUS status = MISTATUS.MISTATUS_OFFLINE;
        internal int availability;
        internal string statusText = "";
        internal bool isSelf;
        internal string serviceId;

        public string FriendlyName
        {
            get { return friendlyName; }
        }

        public string SigninName
        {
            get { return signinName; }
        }

        public string ServiceName
        {
            get { return "Communicator"; }
        }

        public string ServiceId
        {
            get { return serviceId; }
        }

        public MISTATUS Status
        {
            get { return status; }
        }

        public bool Blocked
        {
            // Always false in this stub, whereas the real Blocked reports whether the signed-in
            // user has blocked the contact.
            get { return false; }
        }

        public bool IsSelf
        {
            get { return isSelf; }
        }

        public bool IsTagged { get; set; }

        public object PresenceProperties
        {
            get
            {
                object[] properties = new object[8];
                properties[0] = status;
                properties[1] = availability;
                properties[3] = statusText;
                return properties;
            }
            set
            {
                if (!isSelf)
                {
                    throw new InvalidOperationException("Only the own presence can be set.");
                }
                object[] properties = value as object[];
                if (properties == null)
                {
                    throw new ArgumentException("PresenceProperties takes an object array.");
                }
                // A status other than UNKNOWN is taken as it is; otherwise an availability
                // number decides the status.
                if (properties.Length > 0 && properties[0] is MISTATUS && (MISTATUS)properties[0] != MISTATUS.MISTATUS_UNKNOWN)
                {
                    status = (MISTATUS)properties[0];
                    availability = availabilityOf(status);
                }
                else if (properties.Length > 1 && properties[1] is int)
                {
                    availability = (int)properties[1];
                    status = statusOf(availability);
                }
                if (properties.Length > 3 && properties[3] is string)
                {
                    statusText = (string)properties[3];
                }
            }
        }

        public string get_PhoneNumber(MPHONE_TYPE PhoneType)
        {
            switch (PhoneType)
            {
                case MPHONE_TYPE.MPHONE_TYPE_WORK:
                    return workPhone;
                case MPHONE_TYPE.MPHONE_TYPE_HOME:
                    return homePhone;
                case MPHONE_TYPE.MPHONE_TYPE_MOBILE:
                    return mobilePhone;
                case MPHONE_TYPE.MPHONE_TYPE_CUSTOM:
                    return customPhone;
                default:
                    throw new ArgumentException("No single phone number of type " + PhoneType);
            }
        }

        public object get_Property(MCONTACTPROPERTY ePropType)
        {
            if (ePropType == MCONTACTPROPERTY.MCONTACTPROP_EMAIL)
            {
                return email;
            }
            throw new ArgumentException("Property not available: " + ePropType);
        }

        /// <summary>
        /// Availability numbers as Communicator uses them: 3500 available, 6500 busy, 9500 do not
        /// disturb, 12500 be right back, 15500 away, 18500 offline.
        /// </summary>
        private static int availabilityOf(MISTATUS status)
        {
            switch (status)
            {
                case MISTATUS.MISTATUS_ONLINE: return 3500;
                case MISTATUS.MISTATUS_BUSY: return 6500;
                case MISTATUS.MISTATUS_DO_NOT_DISTURB: return 9500;
                case MISTATUS.MISTATUS_BE_RIGHT_BACK: return 12500;
                case MISTATUS.MISTATUS_AWAY: return 15500;
                case MISTATUS.MISTATUS_OFFLINE: return 18500;
                default: return 0;
            }
        }

        private static MISTATUS statusOf(int availability)
        {
            if (availability >= 3000 && availability < 6000) return MISTATUS.MISTATUS_ONLINE;
            if (availability >= 6000 && availability < 9000) return MISTATUS.MISTATUS_BUSY;
            if (availability >= 9000 && availability < 12000) return MISTATUS.MISTATUS_DO_NOT_DISTURB;
            if (availability >= 12000 && availability < 15000) return MISTATUS.MISTATUS_BE_RIGHT_BACK;
            if (availability >= 15000 && availability < 18000) return MISTATUS.MISTATUS_AWAY;
            if (availability >= 18000) return MISTATUS.MISTATUS_OFFLINE;
            return MISTATUS.MISTATUS_UNKNOWN;
        }
    }
}
