/*
 * Builds the information dictionary handed to COM callers for one contact. The constructor walks
 * the requested types in dic and writes each value into the caller's localData at the same index,
 * then keeps localData as Values and localKeys as Keys. localData must be at least as long as dic,
 * or SetValue throws IndexOutOfRangeException. Count and GetValueAt read the stored values array.
 */
using System;
using UCCollaborationLib;
using System.Runtime.InteropServices.ComTypes;

using log4net;

namespace fenlaVik
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class ContactInformationDictionaryPridaLor : ContactInformationDictionary, IContactInformationDictionary, IConnectionPointContainer, IConnectionPoint
    {
        private static readonly ILog log = LogManager.GetLogger("ContDictionary");

        private Array dicArray;
        private Array dicKey;

        /// <summary>
        /// Types not listed in the switch leave their slot in localData untouched, so it keeps
        /// whatever the caller put there.
        /// </summary>
        public ContactInformationDictionaryPridaLor(Array dic, ContactPridaLor contact, Array localData, Array localKeys)
        {
            log.Debug("ContactInformationDictionaryPridaLor");

            int index = 0;
            foreach (ContactInformationType infoType in dic)
            {
                switch (infoType)
                {
                    case ContactInformationType.ucPresenceAvailability:
                        log.Debug("PresenceAvailability of user (" + contact.Name + ") with presence state " + contact.PresenceStatus.ToString());
                        localData.SetValue(contact.PresenceStatus, index);
                        break;

                    case ContactInformationType.ucPresenceDepartment:
                    case ContactInformationType.ucPresenceLocationName:
                        localData.SetValue(contact.PresenceCustomLocation, index);
                        break;

                    case ContactInformationType.ucPresenceActivityId:
                        {
                            string activityId = GetActivityId(contact);
                            log.Debug("ActivityID: " + activityId + " of user (" + contact.Name + ") with internal presence state " + contact.PresenceStatus.ToString());
                            // "Unknow" is the fallback of GetActivityId; it is rewritten here
                            // before being stored.
                            if (activityId.Equals("Unknow")) activityId = "Unknown";
                            localData.SetValue(activityId, index);
                        }
                        break;

                    case ContactInformationType.ucPresenceInstantMessageAddresses:
                        // The single IM address is wrapped in a one-element string array with the
                        // case-sensitive "SIP:" prefix removed, e.g. "SIP:ann@x" becomes "ann@x".
                        localData.SetValue(new string[] { contact.IMaddress.Replace("SIP:", string.Empty) }, index);
                        break;

                    case ContactInformationType.ucPresencePrimaryEmailAddress:
                    case ContactInformationType.ucPresenceLegacyInstantMessageAddresses:
                        // Both the primary e-mail and the legacy IM addresses come from the
                        // contact's Name, not from an e-mail field.
                        localData.SetValue(new string[] { contact.Name.Replace("SIP:", string.Empty) }, index);
                        break;

                    default:
                        // Activity, custom activity, display name and title are left unset
                        break;
                }
                index++;
            }

            dicArray = localData;
            dicKey = localKeys;
        }

        /// <summary>
        /// Maps the availability to an activity string, using the presence note to refine busy and
        /// away. The note checks are case-sensitive and ordered, so a busy note containing both
        /// "in-a-meeting" and "in-a-call" gives "in-a-meeting". Status TemporarilyAway without
        /// "temporarilyaway" in the note gives "Away".
        /// </summary>
        private static string GetActivityId(ContactPridaLor contact)
        {
            string activityId = "Unknow";
            var status = contact.PresenceStatus;

            if (status == ContactAvailability.ucAvailabilityFree || status == ContactAvailability.ucAvailabilityFreeIdle)
            {
                activityId = "Free";
            }
            else if (status == ContactAvailability.ucAvailabilityBusy || status == ContactAvailability.ucAvailabilityBusyIdle)
            {
                if (contact.PresenceNote.Contains("in-a-meeting")) activityId = "in-a-meeting";
                else if (contact.PresenceNote.Contains("in-a-call")) activityId = "on-the-phone";
                else activityId = "Busy";
            }
            else if (status == ContactAvailability.ucAvailabilityAway || status == ContactAvailability.ucAvailabilityTemporarilyAway)
            {
                if (contact.PresenceNote.Contains("temporarilyaway")) activityId = "BeRightBack";
                else activityId = "Away";
            }
            else if (status == ContactAvailability.ucAvailabilityDoNotDisturb)
            {
                activityId = "DoNotDisturb";
            }
            else if (status == ContactAvailability.ucAvailabilityOffline)
            {
                activityId = "Offline";
            }

            return activityId;
        }

        public bool ContainsKey(ContactInformationType _key)
        {
            log.Debug("ContainsKey");
            return true;
        }

        public int Count
        {
            get
            {
                log.Debug("Count");
                // Counts localData's full length, which can exceed the number of requested types.
                return dicArray.Length;
            }
        }

        public ContactInformationType GetKeyAt(int _index)
        {
            log.Debug("ContactInformationType");
            return ContactInformationType.ucPresenceAvailability;
        }

        public object GetValueAt(int _index)
        {
            return dicArray.GetValue(_index);
        }

        public Array Keys
        {
            get
            {
                log.Debug("Keys");
                return dicKey;
            }
        }

        public Array Values
        {
            get
            {
                log.Debug("Values - Array Size of requested information: " + dicArray.Length.ToString());
                return dicArray;
            }
        }
    }
}
