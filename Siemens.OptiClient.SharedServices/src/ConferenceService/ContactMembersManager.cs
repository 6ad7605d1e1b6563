/*
 * Checks and carries out requests to add a contact to a conference or remove one, returning result
 * args that hold either a localized error text or, on success, the new member. An add is refused
 * while the conference is active, when the local user is not moderator, when the contact is
 * already a non-removed member (same object or same non-empty SymUserId custom field), or when its
 * first phone number is already used by an external member or, under some conditions, by a contact
 * member. Before the phone check, local tel numbers may be converted to international form through
 * a connected address translator. A remove is refused for active conferences, non-moderators and
 * the conference creator. Accepted requests are handed to the base class's add or remove.
 */
using System;

using Siemens.Collections.Generic;


using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.ConferenceService;

namespace Siemens.OptiClient.SharedServices.ConferenceService
{
    public class ContactMembersManager : Siemens.OptiClient.ConferenceService.ContactMembersManager
    {
        public override ContactMemberResultArgs AddContactMemberRequest(Siemens.OptiClient.Base.Contacts.Contact contact)
        {
            // The checks run in a fixed order and the first failure's message is returned; the
            // second argument is always an empty string.
            if (Conference.Active)
            {
                return new ContactMemberResultArgs(l_sErrorAddNotAllowedActiveText, "");
            }

            if (!AmIModerator)
            {
                return new ContactMemberResultArgs(l_sErrorAddNotAllowedNotModeratorText, "");
            }

            // Members marked Removed are skipped, so a contact removed earlier can be added again.
            foreach (ContactMember member in this.Items)
            {
                if (member.SaveState != ContactMember.SaveStates.Removed)
                {
                    if (member.Contact == contact)
                    {
                        return new ContactMemberResultArgs(l_sErrorAddContactExistsText, "");
                    }

                    // The SymUserId match counts only when both values are non-empty; two contacts
                    // that both lack the field do not block each other.
                    if ((!String.IsNullOrEmpty(member.Contact.CustomFields["SymUserId"]))
                        && (!String.IsNullOrEmpty(contact.CustomFields["SymUserId"]))
                        && (member.Contact.CustomFields["SymUserId"] == contact.CustomFields["SymUserId"]))
                    {
                        return new ContactMemberResultArgs(l_sErrorAddContactExistsText, "");
                    }
                }
            }

            // sTel ends up as the first phone address's number; bTelIsDoubled records that the
            // contact has more than one phone address.
            bool bTelFound = false;
            bool bTelIsDoubled = false;
            string sTel = "";

            // Stays null unless Conference is the Conference subtype, its plugin is a
            // SharedServicesProvider and that provider's translator is connected; with null, no
            // number is converted.
            AddressTranslatorService addressTranslatorService = null;

            Conference conference = Conference as Conference;
            if (conference != null)
            {
                SharedServicesProvider sharedServicesProvider = conference.ConferenceService.Plugin as SharedServicesProvider;
                if (sharedServicesProvider != null)
                {
                    if ((sharedServicesProvider.AddressTranslatorService != null) && (sharedServicesProvider.AddressTranslatorService.IsConnected))
                    {
                        addressTranslatorService = sharedServicesProvider.AddressTranslatorService;
                    }
                }
            }

            foreach (CommAddr commaddr in contact.CommAddrs)
            {
                // Only "tel" addresses that have a LocalId but no international value are
                // converted. The result is written into the contact's own CommAddr, so it remains
                // on the contact even if the add is rejected later.
                if ((addressTranslatorService != null) && (commaddr.Format == "tel") && (String.IsNullOrEmpty(commaddr.InternationalValue)) && (!String.IsNullOrEmpty(commaddr.LocalId)))
                {
                    Siemens.Runtime.UriResultArgs uriresult = addressTranslatorService.ConvertToInternational(commaddr.LocalId, AddressTranslatorService.InputModes.Smart);
                    if ((uriresult.Successful) && (uriresult.Uri != null) && (!String.IsNullOrEmpty(uriresult.Uri.Address)))
                    {
                        commaddr.InternationalValue = uriresult.Uri.Address;
                    }
                    else
                    {
                        // When conversion fails, the local value is copied as it is, e.g. LocalId
                        // "1234" gives InternationalValue "1234"; since the field is now
                        // non-empty, the address is not converted again on a later add.
                        commaddr.InternationalValue = commaddr.LocalId;
                    }
                }


                // The first phone address wins, with its international value preferred and its
                // user value used when that is empty.
                if (commaddr.IsPhoneAddress())
                {
                    if (bTelFound == false)
                    {
                        bTelFound = true;
                        sTel = commaddr.InternationalValue;
                        if (String.IsNullOrEmpty(sTel))
                        {
                            sTel = commaddr.UserValue;
                        }
                    }
                    else
                    {
                        bTelIsDoubled = true;
                    }
                }
            }


            // With no phone number found, both duplicate checks below are skipped and the contact
            // goes straight to being added.
            if (!String.IsNullOrEmpty(sTel))
            {
                // This is an exact string comparison, so differently formatted forms of the same
                // number do not match.
                foreach (ExternalMember extmember in Conference.ExternalMembersManager.Items)
                {
                    if (extmember.Tel == sTel)
                    {
                        return new ContactMemberResultArgs(l_sErrorAddTelExistsText, "");
                    }
                }

                // Only a contact with exactly one phone address is checked against contact
                // members. An existing member conflicts when its Uri text equals sTel and its own
                // contact has fewer than two phone addresses: with one phone it blocks the add,
                // with two or more it does not.
                if (bTelIsDoubled == false)
                {
                    foreach (ContactMember member in Conference.ContactMembersManager.Items)
                    {
                        if ((member != null) && (member.SaveState != ContactMember.SaveStates.Removed) && (member.Uri != null) && (member.Uri.ToString() == sTel))
                        {
                            int iTelCount = 0;
                            foreach (CommAddr commaddr in member.Contact.CommAddrs)
                            {
                                if (commaddr.IsPhoneAddress())
                                {
                                    ++iTelCount;
                                }
                            }
                            if (iTelCount < 2)
                            {
                                return new ContactMemberResultArgs(l_sErrorAddTelExistsText, "");
                            }
                        }
                    }
                }
            }
 

            // The base AddContactMember decides whether the member is actually added; when it
            // returns false a generic unlocalized failure message is returned.
            ContactMember new_contactmember = new ContactMember(Conference as Conference, contact);
            if (AddContactMember(new_contactmember))
            {
                return new ContactMemberResultArgs(new_contactmember);
            }

            return new ContactMemberResultArgs("Method failed", "");
        }

        public override Siemens.Runtime.ResultArgs RemoveContactMemberRequest(Siemens.OptiClient.ConferenceService.ContactMember contactmember)
        {
            if (Conference.Active)
            {
                return new Siemens.Runtime.ResultArgs(l_sErrorRemoveNotAllowedActiveText, "");
            }

            if (!AmIModerator)
            {
                return new Siemens.Runtime.ResultArgs(l_sErrorRemoveNotAllowedNotModeratorText, "");
            }

            // the creator can not be removed
            if (Conference.Creator == contactmember)
            {
                return new Siemens.Runtime.ResultArgs(l_sErrorRemoveNotAllowedCreatorText, "");
            }

            // Success is reported once the base removal has been called; its outcome is not
            // checked here.
            RemoveContactMember(contactmember);

            return new Siemens.Runtime.ResultArgs(true);
        }

        /// <summary>
        /// Internal pass-throughs to the base class that let other code in this assembly add or
        /// remove members directly, skipping the checks in the two request methods above.
        /// </summary>
        internal bool AddContactMember(ContactMember contactmember)
        {
            return base.AddContactMember(contactmember);
        }

        internal void RemoveContactMember(ContactMember contactmember)
        {
            base.RemoveContactMember(contactmember);
        }

        /// <summary>
        /// Returns false when Conference is not the Conference subtype, so such conferences are
        /// treated as not moderated by the local user and both requests are refused.
        /// </summary>
        private bool AmIModerator
        {
            get
            {
                Conference conference = this.Conference as Conference;
                if (conference == null)
                {
                    return false;
                }

                return conference.AmIModerator;
            }
        }


        /// <summary>
        /// Looked up once, when the type is initialized, from section
        /// "Conference.ContactMembersManager" with the English text as fallback.
        /// </summary>
        private static string l_sErrorAddNotAllowedActiveText = Siemens.Runtime.Lng.GetString("Conference.ContactMembersManager", "errorAddNotAllowedActive.Text", "You are not allowed to add a member to running conferences.");
        private static string l_sErrorAddNotAllowedNotModeratorText = Siemens.Runtime.Lng.GetString("Conference.ContactMembersManager", "errorAddNotAllowedNotModerator.Text", "You are not moderator and not allowed to add a member.");

        private static string l_sErrorAddTelEmptyText = Siemens.Runtime.Lng.GetString("Conference.ContactMembersManager", "errorAddTelEmpty.Text", "The phone number of the member is empty.");
        private static string l_sErrorAddContactExistsText = Siemens.Runtime.Lng.GetString("Conference.ContactMembersManager", "errorAddContactExists.Text", "The chosen contact is already a member of this conference.");
        private static string l_sErrorAddTelExistsText = Siemens.Runtime.Lng.GetString("Conference.ContactMembersManager", "errorAddTelExists.Text", "The given phone number and EMail address for the member already exists in this conference.");

        private static string l_sErrorRemoveNotAllowedActiveText = Siemens.Runtime.Lng.GetString("Conference.ContactMembersManager", "errorRemoveNotAllowedActive.Text", "You are not allowed to remove a member from running conferences.");
        private static string l_sErrorRemoveNotAllowedNotModeratorText = Siemens.Runtime.Lng.GetString("Conference.ContactMembersManager", "errorRemoveNotAllowedNotModerator.Text", "You are not moderator and not allowed to remove a member.");
        private static string l_sErrorRemoveNotAllowedCreatorText = Siemens.Runtime.Lng.GetString("Conference.ContactMembersManager", "errorRemoveNotAllowedCreator.Text", "You are not allowed to remove the creator.");
    }
}
