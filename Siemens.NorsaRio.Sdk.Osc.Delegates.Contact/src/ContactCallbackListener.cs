using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Contact
{
    /// <summary>
    /// Receives the outcome of the listener overloads of ContactDelegate. Each operation reports
    /// through exactly one of these callbacks; a request that could not be sent or answered ends in
    /// onFault instead.
    /// </summary>
    public interface ContactCallbackListener : CommonCallbackListener
    {
        /// <summary>
        /// Beyond the result, this callback also reports the opened window's title, handle and
        /// process id.
        /// </summary>
        void onShowContacListWindow(ExecutionResult result, string windowTitle, long windowHandle, long windowProcessId, object context);
        void onShowTeamWindow(ExecutionResult result, object context);
        void onShowTeamSettingsWindow(ExecutionResult result, object context);
        /// <summary>
        /// The search callbacks all deliver the found contacts as an array, which may be null or
        /// empty when nothing matched.
        /// </summary>
        void onFindContactByNumber(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, object context);
        void onFindContactByName(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, object context);
        void onFindContactByEmail(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, object context);
        void onFindContactByUserId(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, object context);
        /// <summary>
        /// addContact and addSystemContact both report here with the id the new contact got.
        /// </summary>
        void onAddContact(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.ContactId contactId, object context);
        void onModifyContact(ExecutionResult result, object context);
        void onDeleteContact(ExecutionResult result, object context);
        void onUpdateContact(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact, object context);
        void onGetContact(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, object context);
        /// <summary>
        /// getContacts and getCachedContacts both report here.
        /// </summary>
        void onGetContacts(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, object context);
        void onGetModifiedContacts(ExecutionResult result, ModifiedElementList modifiedElementList, object context);
        void onAddGroup(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.ContactId groupId, object context);
        void onModifyGroup(ExecutionResult result, object context);
        void onDeleteGroup(ExecutionResult result, object context);
        void onGetGroups(ExecutionResult result, ContactGroup[] groups, object context);
        void onGetGroup(ExecutionResult result, ExtendedContactGroup group, object context);
        void onGetModifiedGroups(ExecutionResult result, ModifiedElementList modifiedElementList, object context);
        void onGetConnectors(ExecutionResult result, Connector[] connectors, object context);
    }
}
