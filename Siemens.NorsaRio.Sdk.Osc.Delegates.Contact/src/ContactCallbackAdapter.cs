/*
 * Implements every ContactCallbackListener callback as an empty virtual method, so a subclass
 * overrides only the outcomes it cares about and silently drops the rest. Each ContactDelegate
 * listener overload reports through one of these methods. The trailing context argument is passed
 * to every callback.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Contact
{
    /// <summary>
    /// The class is not abstract, so an instance can be passed as a listener directly, and it will
    /// then ignore every reply.
    /// </summary>
    public class ContactCallbackAdapter : ContactCallbackListener
    {
        /// <summary>
        /// The window title, handle and process id arrive as plain values; override this to keep
        /// them, since the default discards them.
        /// </summary>
        public virtual void onShowContacListWindow(ExecutionResult result, string windowTitle, long windowHandle, long windowProcessId, object context)
        {

        }
        public virtual void onShowTeamWindow(ExecutionResult result, object context)
        {

        }
        public virtual void onShowTeamSettingsWindow(ExecutionResult result, object context)
        {

        }
        /// <summary>
        /// An override of any search callback must cope with a null or empty contacts array.
        /// </summary>
        public virtual void onFindContactByNumber(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, object context)
        {

        }
        public virtual void onFindContactByName(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, object context)
        {

        }
        public virtual void onFindContactByEmail(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, object context)
        {

        }
        public virtual void onFindContactByUserId(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, object context)
        {

        }
        /// <summary>
        /// Both addContact and addSystemContact land here, so one override sees the new id from
        /// either operation.
        /// </summary>
        public virtual void onAddContact(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.ContactId contactId, object context)
        {

        }
        public virtual void onModifyContact(ExecutionResult result, object context)
        {

        }
        public virtual void onDeleteContact(ExecutionResult result, object context)
        {

        }
        public virtual void onUpdateContact(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact, object context)
        {

        }
        public virtual void onGetContact(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, object context)
        {

        }
        /// <summary>
        /// Results of both getContacts and getCachedContacts arrive here, so an override cannot
        /// tell them apart without the context.
        /// </summary>
        public virtual void onGetContacts(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, object context)
        {

        }
        public virtual void onGetModifiedContacts(ExecutionResult result, ModifiedElementList modifiedElementList, object context)
        {

        }
        public virtual void onAddGroup(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.ContactId groupId, object context)
        {

        }
        public virtual void onModifyGroup(ExecutionResult result, object context)
        {

        }
        public virtual void onDeleteGroup(ExecutionResult result, object context)
        {

        }
        public virtual void onGetGroups(ExecutionResult result, ContactGroup[] groups, object context)
        {

        }
        public virtual void onGetGroup(ExecutionResult result, ExtendedContactGroup group, object context)
        {

        }
        public virtual void onGetModifiedGroups(ExecutionResult result, ModifiedElementList modifiedElementList, object context)
        {

        }
        public virtual void onGetConnectors(ExecutionResult result, Connector[] connectors, object context)
        {

        }
        /// <summary>
        /// This is the only callback that gets an exception instead of an ExecutionResult. The
        /// empty default swallows it, so a failed request goes unnoticed unless this is overridden.
        /// </summary>
        public virtual void onFault(Exception exception, object context)
        {

        }
    }
}
