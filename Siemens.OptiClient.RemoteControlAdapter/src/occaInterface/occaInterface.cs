/*
 * Declares the contract a host implements for contact lookup, conversations and presence, plus the
 * application-state and search-mode enums it uses.
 */
using System;
using System.Collections.Generic;

#pragma warning disable 1591

namespace occaInterface
{
	/// <summary>
	/// The STATE_ names are aliases holding the same values as the APP_ names, so both spellings
	/// compare equal and cannot appear as separate case labels in one switch.
	/// </summary>
	public enum ApplicationState { APP_NOT_RUNNING, APP_STARTING, APP_RUNNING, STATE_STARTING = APP_STARTING, STATE_RUNNING = APP_RUNNING, STATE_STOPPING = APP_NOT_RUNNING }
    public interface contactCard
    {
        void StartConversation(String _contact, String _mode);
        Boolean FindContact(searchType mode, string searchParameter, ref ContactObject contactRef);
        void GetPresence(String _contact);
        void SetPresence(String _contact);
        void SubscribeForPresence(String _userID);
        /// <summary>
        /// the application state must be set by the caller of the host procedures
        /// </summary>
        void SetIMProviderStatus(ApplicationState appState);
        string GetHostApplicationName();
        void SetACLPresence(Boolean useACL);
        //SMCBM20-185 OW 5.0 VTSS
        Boolean FindAllPersonalContacts(searchType mode, String address, ref System.Collections.Generic.List<ContactObject> _contactsCollection);
    }
	/// <summary>
	/// UNDEFINED, MAIL, TELNUM and SUFFIX are aliases for the first four values, in order.
	/// </summary>
	public enum searchType { invalidSearchArguments, emailType, phoneType, nameType, UNDEFINED = invalidSearchArguments, MAIL = emailType, TELNUM = phoneType, SUFFIX = nameType };
}
