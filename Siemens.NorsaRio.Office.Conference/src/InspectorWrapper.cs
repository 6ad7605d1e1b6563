using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;
using Siemens.NorsaRio.Office.Common;
using Siemens.NorsaRio.Office.Resources;
using PridaLor.Logger;
using Attachment = Microsoft.Office.Interop.Outlook.Attachment;
using Recipient = Microsoft.Office.Interop.Outlook.Recipient;
using Redemption;

namespace Siemens.NorsaRio.Office.Conference
{
    partial class InspectorWrapper
    {
#if false // log and CreateParticipant stand in InspectorWrapper.Core.cs too, which is built, so each member is built once
        private static LogDispatcher log = LogDispatcher.Instance;


        public static ConferenceSettingsParticipant CreateParticipant(Recipient address, AppointmentItem inspecItem, bool dialOutModeratorRequired, AppointmentOwnershipCode ownershipCode, bool isInvitation)
        {



            ConferenceSettingsParticipant participant = new ConferenceSettingsParticipant();

            // if something goes very wrong...
            participant.setName(address.Name);
            participant.setIsModerator(false);
            participant.setIsDialOut(false);

            RDOSession session = RedemptionLoader.new_RDOSession();
            session.MAPIOBJECT = inspecItem.Application.Session.MAPIOBJECT;
            RDOAddressEntry recpAddressEntry = session.GetAddressEntryFromID(address.EntryID);
            log.debug("** ****");

            if (isInvitation)
            {
                // attendee
                recpAddressEntry = GetAttendeeInformationFromOrganizerItem(recpAddressEntry, address, inspecItem);
            }

            log.debug("recipient type: " + recpAddressEntry.Type);


            async_AnalyzeAddress(session, address, recpAddressEntry, inspecItem, participant);

            participant.setIsOrganizer(address.Sendable == false);

            if (inspecItem.Subject == null)
            {
                participant.setIsManager(false);

            }
            else
            {
                participant.setIsManager(inspecItem.Subject.Equals(AddinResources.ConferenceSubjectTxt1 + " " + recpAddressEntry.Name));
            }

            if (participant.getIsModerator() == false
                && inspecItem.ReminderTime == DateTime.Parse("1/1/2080")
                && dialOutModeratorRequired)
            {
                log.debug("no dial out moderator, checking if user has ons, first");
                if (!string.IsNullOrEmpty(recpAddressEntry.BusinessTelephoneNumber))
                {
                    //is an Ons number
                    if (isNumberFormat(recpAddressEntry.BusinessTelephoneNumber) && !!recpAddressEntry.BusinessTelephoneNumber.StartsWith("8"))
                    {
                        participant.setIsDialOut(false);
                        participant.setSelectedNumber(recpAddressEntry.BusinessTelephoneNumber);

                    }
                    else
                    {
                        log.debug("no dial out moderator, not ons");
                        participant.setIsDialOut(true);
                    }
                }
            }
            log.debug("ORGANIZER CODE:" + ownershipCode.ToString());
            log.debug("Address.Sendable:" + address.Sendable.ToString());

            if ((ownershipCode == AppointmentOwnershipCode.ForInvitation && address.Sendable == false))
            {
                participant.setIsModerator(true);
            }

            if ((participant.getIsOrganizer() == true) && !(ownershipCode == AppointmentOwnershipCode.ForInvitation))
            {
                participant.setIsModerator(true);
            }
            return participant;
        }

#endif
        #region private funcs

        private static void async_AnalyzeAddress(RDOSession session, Recipient address, RDOAddressEntry addressEntry, AppointmentItem inspecItem, ConferenceSettingsParticipant participant)
        {
            log.debug("entered async_AnalyzeAddress");
            participant.setName(addressEntry.Name);
            log.debug("setting users display name as conference users name at this stage seems a bit too much but.. : " + participant.getName());
            if (addressEntry.Type == EXCHANGE_ADDRESS_TYPE)
            {
                log.debug("user is an exchange address");
                //NOW retrieve the SMTP Address
                participant.setEMails(GetSmtpOfRecipient(session, addressEntry));
                log.debug("email: " + GetSmtpOfRecipient(session, addressEntry));
                participant.setName(addressEntry.Name);
                log.debug("displayname: " + participant.getName());

                // is this user me?
                if (address.Name == addressEntry.Name && addressEntry.Name == session.CurrentUser.Name)
                {
                    log.debug("this address is me");

                    List<PhoneNumber> phones = new List<PhoneNumber>();

                    log.debug(string.Format("found: {0} telephone numbers", phones.Count));

                    participant.setTelNumber(phones);
                    string selectedPhone;
                    if (CreateConferenceForm.myCurrentUserPhoneNumber != null)
                    {
                        log.debug("this address is the email that is the users default one on the account: " + CreateConferenceForm.myCurrentUserPhoneNumber);
                        selectedPhone = CreateConferenceForm.myCurrentUserPhoneNumber;
                    }
                    else if (phones.Count > 0)
                    {

                        // I did not found a phone number on configurations. Using the first phone that apears on outlook address list
                        log.debug("Not J. Sample as users default phone. using first phone on outlook address list: " + phones[0].getNumber());
                        selectedPhone = phones[0].getNumber();
                    }

                    else
                    {

                        log.debug("neither a default phone nor any phone on outlook address list! Were the user selecting is a string with phone number</text> as user's default phone: " + participant.getName().ToString());
                        // Did not found any number on any list!!! Just take the string on the user's display name!
                        CreateConferenceForm.myCurrentUserPhoneNumber = participant.getName().ToString();
                        log.debug("neither a default phone nor any phone on outlook address list! Were the user selecting is a string with phone number: " + CreateConferenceForm.myCurrentUserPhoneNumber);
                        selectedPhone = CreateConferenceForm.myCurrentUserPhoneNumber;


                    }


                    participant.setSelectedNumber(selectedPhone);
                    log.debug("************ SELECTED NUMBER: " + participant.getSelectedNumber());


                }
                else  // other attendee
                {
                    log.debug("this address is NOT me");
                    List<PhoneNumber> phones = new List<PhoneNumber>();

                    if (!string.IsNullOrEmpty(addressEntry.BusinessTelephoneNumber))
                    {
                        PhoneNumber nmbr = new PhoneNumber(PhoneNumber.PhoneType.business, addressEntry.BusinessTelephoneNumber);
                        phones.Add(nmbr);
                    }
                    log.debug("business number" + addressEntry.BusinessTelephoneNumber);
                    if (!string.IsNullOrEmpty(addressEntry.MobileTelephoneNumber))
                    {
                        PhoneNumber nmbr = new PhoneNumber(PhoneNumber.PhoneType.mobile, addressEntry.MobileTelephoneNumber);
                        phones.Add(nmbr);
                    }
                    log.debug("mobile number" + addressEntry.MobileTelephoneNumber);
                    if (!string.IsNullOrEmpty(addressEntry.HomeTelephoneNumber))
                    {
                        PhoneNumber nmbr = new PhoneNumber(PhoneNumber.PhoneType.home, addressEntry.HomeTelephoneNumber);
                        phones.Add(nmbr);
                    }
                    log.debug("home number" + addressEntry.HomeTelephoneNumber);
                    log.debug(string.Format("found: {0} telephone numbers", phones.Count));

                    participant.setTelNumber(phones);

                    if (phones.Count > 0)
                        participant.setSelectedNumber(phones[0].getNumber());
                    else
                        participant.setSelectedNumber("");
                }
            }
            else
            {//NOT AN EXCHANGE USER , SEND OUTLOOK ITEM to check for Email 
                log.debug("user is not an exchange address");
                fillNonExchangeParticipant(session, addressEntry, participant);
            }
            log.debug("************ PARTICIPANT NUMBER: " + participant.getSelectedNumber());
        }

        /// <summary>
        /// Check if this phone number is in the ONS format XXX-YY-ZZ ex: 811-99-88 or onLy On/OFF fomat: (876)(011)(9090)
        /// </summary>
        /// <param name="phoneNumber">Phone to verify</param>
        /// <returns></returns>
        private static bool isNumberFormat(string phoneNumber)
        {
            Regex format;

            if (phoneNumber.Contains("(") && phoneNumber.Contains(")"))
            {
                // check if is the on/off format
                format = new Regex(@"\d?\({1}\d{3}\){1}\({1}\d{3}\){1}\({1}\d{4}\){1}");
                if (format.IsMatch(phoneNumber))
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                // check if is our format 
                format = new Regex(@"\d{3}[-]\d{2}[-]\d{2}");
                if (format.IsMatch(phoneNumber))
                {
                    return true;
                }
                else
                    return false;
            }
        }

        private static void fillNonExchangeParticipant(RDOSession session,
                                               RDOAddressEntry addressEntry,
                                               ConferenceSettingsParticipant participant)
            {
            fillExternalParticipant(session, addressEntry, participant);
        }
        #endregion
    }
}
