/*
 * Routes replies from the remote-control layer to a ContactCallbackListener, with one sealed
 * handler class per kind of contact request. Each handler takes its listener in the constructor
 * and hands it to the base class. When onResult runs, it checks the reply's runtime type, converts
 * any payload through a singleton mapper, and calls the matching listener method with the same
 * result and context. A reply of any other type is logged as an error and the listener gets no
 * call. Whenever onResult returns normally, the listener field is null, so each handler delivers
 * at most one callback and expects one onResult.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact.CallbackHandler
{
    /// <summary>
    /// Handles the reply to a modified-contacts query; every class below repeats the same check,
    /// map, notify and release steps with its own reply type and listener method.
    /// </summary>
    public sealed class GetModifiedContacts : AbstractCallbackHandler
    {
        /// <summary>
        /// Only a ContactCallbackListener is accepted here, and the base class keeps it in the
        /// listener field that onResult casts back.
        /// </summary>
        public GetModifiedContacts(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            // If onResult runs a second time, the field is already null, so this cast yields null
            // and a matching reply then throws NullReferenceException at the listener call.
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            // The type test is the only check on the reply. A null reply also fails it, and
            // reply.ToString() in the else branch then throws NullReferenceException before the
            // listener is cleared.
            if (reply is GetModifiedContactsReply)
            {
                GetModifiedContactsReply getModifiedContactsReply = (GetModifiedContactsReply)reply;
                // The mapper turns the reply's modifiedElementList into the API type the listener
                // expects. Result and context are passed through unchanged so the caller can match
                // this callback to its own request.
                callback.onGetModifiedContacts(result, ModifiedElementListMapper.getInstance().mapToAPIObject(getModifiedContactsReply.modifiedElementList), context);
            }
            else
            {
                // On a mismatched reply, the listener is never called, so code waiting for
                // onGetModifiedContacts hears nothing beyond this log line.
                log.error("Received unknown Reply: " + reply.ToString());
            }
            // Drops the reference after the single delivery, on both branches, so the handler no
            // longer holds the listener.
            this.listener = null;
        }

        /// <summary>
        /// Static, so it is read once when the class's static fields are initialized and is shared
        /// by every instance of this class.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a modified-groups query.
    /// </summary>
    public sealed class GetModifiedGroups : AbstractCallbackHandler
    {
        public GetModifiedGroups(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is GetModifiedGroupsReply)
            {
                GetModifiedGroupsReply getModifiedGroupsReply = (GetModifiedGroupsReply)reply;
                // Uses the same ModifiedElementListMapper as GetModifiedContacts, so changed
                // groups and changed contacts reach the listener in the same API type.
                callback.onGetModifiedGroups(result, ModifiedElementListMapper.getInstance().mapToAPIObject(getModifiedGroupsReply.modifiedElementList), context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a request that opens the team settings window.
    /// </summary>
    public sealed class ShowTeamSettingsWindow : AbstractCallbackHandler
    {
        public ShowTeamSettingsWindow(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is ShowTeamSettingsWindowReply)
            {
                // Nothing is read from the reply; the type test alone decides whether the listener
                // is told, and the outcome is carried only by result.
                callback.onShowTeamSettingsWindow(result, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a request that opens the team window.
    /// </summary>
    public sealed class ShowTeamWindow : AbstractCallbackHandler
    {
        public ShowTeamWindow(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is ShowTeamWindowReply)
            {
                // Like ShowTeamSettingsWindow, the reply object is only type-tested, and the
                // listener receives just result and context.
                callback.onShowTeamWindow(result, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a query for contact groups.
    /// </summary>
    public sealed class GetGroups : AbstractCallbackHandler
    {
        public GetGroups(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is GetGroupsReply)
            {
                GetGroupsReply getGroupsReply = (GetGroupsReply)reply;
                // The groups field goes through ContactGroupMapper, not ContactMapper, so the
                // listener gets group objects rather than contacts.
                callback.onGetGroups(result, ContactGroupMapper.getInstance().mapToAPIObject(getGroupsReply.groups), context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a group deletion.
    /// </summary>
    public sealed class DeleteGroup : AbstractCallbackHandler
    {
        public DeleteGroup(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is DeleteGroupReply)
            {
                // No payload is forwarded, so the listener learns the outcome of the deletion only
                // through result.
                callback.onDeleteGroup(result, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a request for contacts.
    /// </summary>
    public sealed class GetContact : AbstractCallbackHandler
    {
        public GetContact(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is GetContactReply)
            {
                GetContactReply getContactReply = (GetContactReply)reply;
                // The contacts field is mapped with ContactMapper, the same mapper used by the
                // four Find handlers and by UpdateContact.
                callback.onGetContact(result, ContactMapper.getInstance().mapToAPIObject(getContactReply.contacts), context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a contact search keyed by email.
    /// </summary>
    public sealed class FindContactByEmail : AbstractCallbackHandler
    {
        public FindContactByEmail(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is FindContactByEmailReply)
            {
                FindContactByEmailReply findContactByEmailReply = (FindContactByEmailReply)reply;
                // The search key does not change the payload shape: the reply's contacts field is
                // mapped just as in GetContact.
                callback.onFindContactByEmail(result, ContactMapper.getInstance().mapToAPIObject(findContactByEmailReply.contacts), context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a contact search keyed by name.
    /// </summary>
    public sealed class FindContactByName : AbstractCallbackHandler
    {
        public FindContactByName(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is FindContactByNameReply)
            {
                FindContactByNameReply findContactByNameReply = (FindContactByNameReply)reply;
                // Same mapping as FindContactByEmail; only the reply type and the listener method
                // differ.
                callback.onFindContactByName(result, ContactMapper.getInstance().mapToAPIObject(findContactByNameReply.contacts), context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a contact search keyed by number.
    /// </summary>
    public sealed class FindContactByNumber : AbstractCallbackHandler
    {
        public FindContactByNumber(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is FindContactByNumberReply)
            {
                FindContactByNumberReply findContactByNumberReply = (FindContactByNumberReply)reply;
                // The contacts field is mapped with ContactMapper and sent to
                // onFindContactByNumber along with the unchanged result and context.
                callback.onFindContactByNumber(result, ContactMapper.getInstance().mapToAPIObject(findContactByNumberReply.contacts), context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a contact search keyed by user id.
    /// </summary>
    public sealed class FindContactByUserId : AbstractCallbackHandler
    {
        public FindContactByUserId(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is FindContactByUserIdReply)
            {
                FindContactByUserIdReply findContactByUserIdReply = (FindContactByUserIdReply)reply;
                // The last of the four search handlers; an empty or unmatched search still reaches
                // the listener here, with whatever the mapper returns for that contacts field.
                callback.onFindContactByUserId(result, ContactMapper.getInstance().mapToAPIObject(findContactByUserIdReply.contacts), context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a query for connectors.
    /// </summary>
    public sealed class GetConnectors : AbstractCallbackHandler
    {
        public GetConnectors(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is GetConnectorsReply)
            {
                GetConnectorsReply getConnectorsReply = (GetConnectorsReply)reply;
                // The connectors field goes through ConnectorMapper, the only use of that mapper
                // in these handlers.
                callback.onGetConnectors(result, ConnectorMapper.getInstance().mapToAPIObject(getConnectorsReply.connectors), context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a contact modification.
    /// </summary>
    public sealed class ModifyContact : AbstractCallbackHandler
    {
        public ModifyContact(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is ModifyContactReply)
            {
                // The reply is only type-tested. No changed contact is returned, unlike
                // UpdateContact, so the listener gets only result and context.
                callback.onModifyContact(result, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a group modification.
    /// </summary>
    public sealed class ModifyGroup : AbstractCallbackHandler
    {
        public ModifyGroup(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is ModifyGroupReply)
            {
                // Mirrors ModifyContact: the listener gets an acknowledgment with result and
                // context and no mapped data.
                callback.onModifyGroup(result, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a request that opens the contact list window.
    /// </summary>
    public sealed class ShowContactListWindow : AbstractCallbackHandler
    {
        public ShowContactListWindow(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is ShowContactListWindowReply)
            {
                ShowContactListWindowReply showContactListWindowReply = (ShowContactListWindowReply)reply;
                // The window title, handle and process id are passed straight from the reply with
                // no mapper, so the listener receives the values exactly as the remote side sent
                // them.
                callback.onShowContacListWindow(result, showContactListWindowReply.windowTitle, showContactListWindowReply.windowHandle, showContactListWindowReply.windowProcessId, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }

    /// <summary>
    /// Handles the reply to a contact update.
    /// </summary>
    public sealed class UpdateContact : AbstractCallbackHandler
    {
        public UpdateContact(ContactCallbackListener listener) : base(listener)
        {
        }

        override public sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            ContactCallbackListener callback = (ContactCallbackListener)listener;
            if (reply is UpdateContactReply)
            {
                UpdateContactReply updateContactReply = (UpdateContactReply)reply;
                // Unlike the other contact replies, this one maps the reply's single contact field
                // rather than a contacts field, and the listener receives the converted contact.
                callback.onUpdateContact(result, ContactMapper.getInstance().mapToAPIObject(updateContactReply.contact), context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }
            // As in every other handler, the listener is released whether or not the reply type
            // matched.
            this.listener = null;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
