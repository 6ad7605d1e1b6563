/*
 * Adds and removes the external members of a conference, with request checks layered over the base
 * manager. A request is refused with a localized message while the conference is active or when
 * the user is not moderator. Adding also rejects an empty name, a member with neither phone nor
 * email, and a phone-and-email pair already held by a member not marked Removed. The internal
 * AddExternalMember and RemoveExternalMember pass straight to the base class without these checks.
 */
using System;

using Siemens.OptiClient.ConferenceService;
using Siemens.Runtime;


namespace Siemens.OptiClient.SharedServices.ConferenceService
{
	/// <summary>
	/// The class to handle an external members list.
	/// </summary>
	public class ExternalMembersManager : Siemens.OptiClient.ConferenceService.ExternalMembersManager
	{
        /// <summary>
        /// Adds an external member.
        /// </summary>
        /// <param name="sText">The free text name for the new external member.</param>
        /// <param name="sTel">The phone number of the new external member</param>
        /// <param name="sEmail">The email address of the new external member</param>
        /// <returns>An instance of ExternalMemberResultArgs which informs about the success of the
        /// operation and delivers as content an instance of ExternalMember on success.</returns>
        public override ExternalMemberResultArgs AddExternalMemberRequest(string sText, string sTel, string sEmail)
        {
			// Checks run in a fixed order and the first failing one decides the message, so a
			// moderator adding to an active conference gets the active-conference message.
			if (Conference.Active)
			{
                return new ExternalMemberResultArgs(ExternalMembersManager.l_sErrorAddNotAllowedActiveText);
			}
            if (!AmIModerator)
			{
				 return new ExternalMemberResultArgs(ExternalMembersManager.l_sErrorAddNotAllowedNotModeratorText);
             }

			if (String.IsNullOrEmpty(sText))
			{
                return new ExternalMemberResultArgs(ExternalMembersManager.l_sErrorAddTextEmptyText);
			}
			// Either contact field alone is enough; only both empty is refused.
			if ( (String.IsNullOrEmpty(sTel)) && 
                 (String.IsNullOrEmpty(sEmail)) )
			{
                return new ExternalMemberResultArgs(ExternalMembersManager.l_sErrorAddTelEmptyText);
			}
			//Check if number already exists
			foreach (ExternalMember ex in Items)
			{
                // Members marked Removed are skipped, so their contact data can be added again. A
                // duplicate needs both Tel and Email to match case-insensitively, with a null
                // argument compared as "". Example: an existing Tel "123" with Email "" matches
                // sTel "123" and sEmail null, while the same Tel with any non-empty Email does
                // not.
                if (ex.SaveState != ExternalMember.SaveStates.Removed)
                {
                    if ((ex.Tel.ToLowerInvariant() == (sTel ?? "").ToLowerInvariant()) &&
                        (ex.Email.ToLowerInvariant() == (sEmail ?? "").ToLowerInvariant()))
                    {
                        return new ExternalMemberResultArgs(ExternalMembersManager.l_sErrorAddTelExistsText);
                    }
                }
			}
			// Conference is cast with as, so a conference of another type gives the new member a
			// null conference.
			ExternalMember externalMember = new ExternalMember(Conference as Conference, sText, sTel, sEmail);
            if (AddExternalMember(externalMember))
            {
                return new ExternalMemberResultArgs(externalMember);
            }
            else
            {
                // A false return from the base add ends in an unlocalized failure message.
                return new ExternalMemberResultArgs("Method failed.");
            }
        }

		/// <summary>
        /// Removes an external member.
		/// </summary>
        /// <param name="externalmember"></param>
        /// <returns></returns>
        public override ResultArgs RemoveExternalMemberRequest(Siemens.OptiClient.ConferenceService.ExternalMember externalmember)
		{
			// Same two gates as adding, in the same order: active conference first, then
			// moderator.
			if (Conference.Active)
			{
                return new ResultArgs(ExternalMembersManager.l_sErrorRemoveNotAllowedActiveText);
			}
            if (!AmIModerator)
			{
                return new ResultArgs(ExternalMembersManager.l_sErrorRemoveNotAllowedNotModeratorText);
			}
            // After the checks, removal always reports success, since the base call returns
            // nothing to check.
            base.RemoveExternalMember(externalmember);
			return new ResultArgs(true);
		}
        
        /// <summary>
        /// Internal wrappers that expose the base add and remove to this assembly with none of the
        /// request checks.
        /// </summary>
        internal bool AddExternalMember(ExternalMember externalmember)
        {
            return base.AddExternalMember(externalmember);
        }

        internal void RemoveExternalMember(ExternalMember externalmember)
        {
            base.RemoveExternalMember(externalmember);
        }

        /// <summary>
        /// False when Conference is not this namespace's Conference type, so such a conference
        /// refuses every add and remove request.
        /// </summary>
        private bool AmIModerator
        {
            get
            {
                Conference conf = Conference as Conference;
                if (conf == null)
                {
                    return false;
                }
                return conf.AmIModerator;
            }
        }



        #region translations

        /// <summary>
        /// Messages resolved once, when the type's static fields are initialized, by section and
        /// key, with the English text passed as the last argument.
        /// </summary>
        private static string l_sErrorAddNotAllowedActiveText         = Siemens.Runtime.Lng.GetString("Conference.ExternalMembersManager", "errorAddNotAllowedActive.Text","You are not allowed to add an external member to running conferences.");
		private static string l_sErrorAddNotAllowedNotModeratorText   = Siemens.Runtime.Lng.GetString("Conference.ExternalMembersManager", "errorAddNotAllowedNotModerator.Text","You are not moderator and not allowed to add an external member.");
        private static string l_sErrorAddTextEmptyText                = Siemens.Runtime.Lng.GetString("Conference.ExternalMembersManager", "errorAddTextEmpty.Text","The given text for the external member is empty.");
        private static string l_sErrorAddTelEmptyText                 = Siemens.Runtime.Lng.GetString("Conference.ExternalMembersManager", "errorAddTelEmpty.Text","The given phone number and the EMail address for the external member are empty.");
        private static string l_sErrorAddTelExistsText                = Siemens.Runtime.Lng.GetString("Conference.ExternalMembersManager", "errorAddTelExists.Text","The given phone number and EMail address for the external member already exists.");
        private static string l_sErrorRemoveNotAllowedActiveText      = Siemens.Runtime.Lng.GetString("Conference.ExternalMembersManager", "errorRemoveNotAllowedActive.Text","You are not allowed to remove an external member from running conferences.");
		private static string l_sErrorRemoveNotAllowedNotModeratorText= Siemens.Runtime.Lng.GetString("Conference.ExternalMembersManager", "errorRemoveNotAllowedNotModerator.Text","You are not moderator and not allowed to remove an external member.");

        #endregion  // translations
    }
}
