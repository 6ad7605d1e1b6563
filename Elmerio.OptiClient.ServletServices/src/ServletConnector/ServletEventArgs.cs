using System;
using System.Collections.Generic;
using System.Linq;

using pbK = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactEvent;
using pbT = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.TeamEvent;
using pbU = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent;
using pbTmw = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.TellMeWhenEvent;
using pbJ = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.JournalEvent;

namespace Elmerio.OptiClient.ServletServices.ServletConnector
{
    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the ContactChanged property.
    /// </summary>
    class ContactChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Assigned only in the constructor and exposed through a getter with no setter. The
        /// wrapper cannot be re-pointed at another message after it is raised, but the message
        /// object itself is shared by reference with whoever built the args.
        /// </summary>
        private pbK.ContactListChangedEvent _contactChanged = null;

        /// <summary>
        /// Sets the ContactChanged property.
        /// </summary>
        internal ContactChangedEventArgs(pbK.ContactListChangedEvent contactChanged)
        {
            // No validation happens here. A null contactChanged is kept and handed to every
            // subscriber, so handlers that read ContactChanged must allow for null.
            _contactChanged = contactChanged;
        }

        /// <summary>
        /// Gets the contact changed event.
        /// </summary>
        internal pbK.ContactListChangedEvent ContactChanged
        {
            get { return _contactChanged; }
        }
    }

    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the TeamMemberEvent property.
    /// </summary>
    class TeamMemberEventArgs : EventArgs
    {
        /// <summary>
        /// Holds a team member event from the team-event schema (pbT). TeamUpdateEventArgs uses the
        /// same schema for whole-team updates.
        /// </summary>
        private pbT.MemberEvent _teamMember = null;

        /// <summary>
        /// Sets the TeamMember property.
        /// </summary>
        internal TeamMemberEventArgs(pbT.MemberEvent teamMember)
        {
            // The reference is stored without a copy, so changes a handler makes to the message
            // are seen by later handlers of the same event.
            _teamMember = teamMember;
        }

        /// <summary>
        /// Gets the team member event.
        /// </summary>
        internal pbT.MemberEvent TeamMember
        {
            get { return _teamMember; }
        }
    }

    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the GroupChangedEvent property.
    /// </summary>
    class GroupChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Group changes come from the contact-event schema (pbK), the same source as contact list
        /// changes, but they are carried in their own args type.
        /// </summary>
        private pbK.ContactGroupChangedEvent _groupChanged = null;

        /// <summary>
        /// Sets the GroupChanged property.
        /// </summary>
        internal GroupChangedEventArgs(pbK.ContactGroupChangedEvent groupChanged)
        {
            _groupChanged = groupChanged;
        }

        /// <summary>
        /// Gets the group changed event.
        /// </summary>
        internal pbK.ContactGroupChangedEvent GroupChanged
        {
            get { return _groupChanged; }
        }
    }

    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the JournalAdded property.
    /// </summary>
    class JournalAddedEventArgs : EventArgs
    {
        /// <summary>
        /// Each of the three journal wrappers holds exactly one pbJ message type, so added, deleted
        /// and updated entries reach separate handlers.
        /// </summary>
        private pbJ.JournalAdded _JournalEvent = null;

        /// <summary>
        /// Sets the JournalAdded property.
        /// </summary>
        internal JournalAddedEventArgs (pbJ.JournalAdded JournalEvent)
        {
            _JournalEvent = JournalEvent;
        }

        /// <summary>
        /// Gets the JournalAdded event.
        /// </summary>
        internal pbJ.JournalAdded JournalAdded
        {
            get { return _JournalEvent; }
        }
    }

    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the JournalDeleted property.
    /// </summary>
    class JournalDeletedEventArgs : EventArgs
    {
        private pbJ.JournalDeleted _JournalEvent = null;

        /// <summary>
        /// Sets the JournalDeleted property.
        /// </summary>
        internal JournalDeletedEventArgs (pbJ.JournalDeleted JournalEvent)
        {
            _JournalEvent = JournalEvent;
        }

        /// <summary>
        /// Gets the JournalDeleted event.
        /// </summary>
        internal pbJ.JournalDeleted JournalDeleted
        {
            get { return _JournalEvent; }
        }
    }

    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the JournalUpdated property.
    /// </summary>
    class JournalUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// The type is pbJ.JournalUpdated. Code that reads this class through its property gets an
        /// updated-entry message, not an added one.
        /// </summary>
        private pbJ.JournalUpdated _JournalEvent = null;

        /// <summary>
        /// Sets the JournalUpdated property.
        /// </summary>
        internal JournalUpdatedEventArgs (pbJ.JournalUpdated JournalEvent)
        {
            _JournalEvent = JournalEvent;
        }

        /// <summary>
        /// Gets the JournalAdded event.
        /// </summary>
        internal pbJ.JournalUpdated JournalAdded
        {
            // Returns the stored JournalUpdated message, or null if null was passed in.
            get { return _JournalEvent; }
        }
    }

    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the PresePromptRequestsEvent property.
    /// </summary>
    class PresencePromptRequestsEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the prompt requests as one pbU message and passes it on whole; this class does not
        /// filter or split it.
        /// </summary>
        private pbU.PresencePromptRequests _presencePromptRequestsEvent = null;

        /// <summary>
        /// Sets the PresencePromptRequests property.
        /// </summary>
        internal PresencePromptRequestsEventArgs(pbU.PresencePromptRequests presencePromptRequestsEvent)
        {
            _presencePromptRequestsEvent = presencePromptRequestsEvent;
        }

        /// <summary>
        /// Gets the Presence Prompt Request event.
        /// </summary>
        internal pbU.PresencePromptRequests PresencePromptRequests
        {
            get { return _presencePromptRequestsEvent; }
        }
    }

    /// <summary>
    /// This wrapper follows the same pattern as the others. It carries a user-event (pbU) preferred
    /// device change, is immutable after construction and accepts null.
    /// </summary>
    class PreferredDeviceChangedEventArgs : EventArgs
    {
        private pbU.PreferredDeviceChangedEvent _preferredDeviceChangedEvent = null;

        /// <summary>
        /// Sets the PreferredDeviceChanged property.
        /// </summary>
        internal PreferredDeviceChangedEventArgs(pbU.PreferredDeviceChangedEvent preferredDeviceChangedEvent)
        {
            // The value is stored as given; null is allowed through.
            _preferredDeviceChangedEvent = preferredDeviceChangedEvent;
        }

        /// <summary>
        /// Gets the Preferred Device Changed event.
        /// </summary>
        internal pbU.PreferredDeviceChangedEvent PreferredDeviceChanged
        {
            get { return _preferredDeviceChangedEvent; }
        }
    }

    /// <summary>
    /// This follows the same pattern for the user-event (pbU) device list change message, which is
    /// kept separate from the preferred device change.
    /// </summary>
    class DeviceListChangedEventArgs : EventArgs
    {
        private pbU.DeviceListChangedEvent _deviceListChangedEvent = null;

        /// <summary>
        /// Sets the DeviceListChanged property.
        /// </summary>
        internal DeviceListChangedEventArgs(pbU.DeviceListChangedEvent deviceListChangedEvent)
        {
            // The value is stored as given; null is allowed through.
            _deviceListChangedEvent = deviceListChangedEvent;
        }

        /// <summary>
        /// Gets the Device List Changed event.
        /// </summary>
        internal pbU.DeviceListChangedEvent DeviceListChanged
        {
            get { return _deviceListChangedEvent; }
        }
    }

    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the TeamUpdate property.
    /// </summary>
    class TeamUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// A team-level update, kept apart from the per-member events in TeamMemberEventArgs.
        /// </summary>
        private pbT.TeamUpdate _teamUpdate = null;

        /// <summary>
        /// Sets the TeamUpdate property.
        /// </summary>
        internal TeamUpdateEventArgs(pbT.TeamUpdate teamUpdate)
        {
            // The value is stored as given; null is allowed through.
            _teamUpdate = teamUpdate;
        }

        /// <summary>
        /// Gets the team update event.
        /// </summary>
        internal pbT.TeamUpdate TeamUpdate
        {
            get { return _teamUpdate; }
        }
    }

    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the TellMeWhenObservationSetEvent property.
    /// </summary>
    class TellMeWhenObservationSetEventArgs : EventArgs
    {
        /// <summary>
        /// Each of the four tell-me-when wrappers carries one pbTmw message type: set, error,
        /// notification or removed. A subscriber therefore picks the outcome it handles by picking
        /// the args type.
        /// </summary>
        private pbTmw.ObservationSetEvent _observationSetEvent = null;

        /// <summary>
        /// Sets the ObservationSetEvent property.
        /// </summary>
        internal TellMeWhenObservationSetEventArgs (pbTmw.ObservationSetEvent observationSetEvent)
        {
            // The value is stored as given; null is allowed through.
            _observationSetEvent = observationSetEvent;
        }

        /// <summary>
        /// Gets the ObservationSetEvent event.
        /// </summary>
        internal pbTmw.ObservationSetEvent ObservationSet
        {
            get { return _observationSetEvent; }
        }
    }

    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the TellMeWhenObservationErrorEvent property.
    /// </summary>
    class TellMeWhenObservationErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Error results arrive as their own message type rather than as a flag on the set event,
        /// so failed observations need their own handler.
        /// </summary>
        private pbTmw.ObservationErrorEvent _observationErrorEvent = null;

        /// <summary>
        /// Sets the ObservationErrorEvent property.
        /// </summary>
        internal TellMeWhenObservationErrorEventArgs(pbTmw.ObservationErrorEvent observationErrorEvent)
        {
            _observationErrorEvent = observationErrorEvent;
        }

        /// <summary>
        /// Gets the ObservationErrorEvent event.
        /// </summary>
        internal pbTmw.ObservationErrorEvent ObservationError
        {
            get { return _observationErrorEvent; }
        }
    }

    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the TellMeWhenObservationNotificationEvent property.
    /// </summary>
    class TellMeWhenObservationNotificationEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the alert raised for an observation, as opposed to its creation or removal.
        /// </summary>
        private pbTmw.ObservationNotificationEvent _observationNotificationEvent = null;

        /// <summary>
        /// Sets the ObservationNotificationEvent property.
        /// </summary>
        internal TellMeWhenObservationNotificationEventArgs(pbTmw.ObservationNotificationEvent observationNotificationEvent)
        {
            _observationNotificationEvent = observationNotificationEvent;
        }

        /// <summary>
        /// Gets the ObservationNotificationEvent event.
        /// </summary>
        internal pbTmw.ObservationNotificationEvent ObservationNotification
        {
            get { return _observationNotificationEvent; }
        }
    }

    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the TellMeWhenObservationRemovedEvent property.
    /// </summary>
    class TellMeWhenObservationRemovedEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the message reporting that an observation was removed.
        /// </summary>
        private pbTmw.ObservationRemovedEvent _observationRemovedEvent = null;

        /// <summary>
        /// Sets the ObservationRemovedEvent property.
        /// </summary>
        internal TellMeWhenObservationRemovedEventArgs(pbTmw.ObservationRemovedEvent observationRemovedEvent)
        {
            _observationRemovedEvent = observationRemovedEvent;
        }

        /// <summary>
        /// Gets the ObservationRemovedEvent event.
        /// </summary>
        internal pbTmw.ObservationRemovedEvent ObservationRemoved
        {
            get { return _observationRemovedEvent; }
        }
    }

    /// <summary>
    /// This class supports the <see cref="ServletEventDispatcher"/> class, and is not
    /// intended to be used directly from your code.  Sets the PresenceChanged property.
    /// </summary>
    class PresenceChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Wraps the contact-event (pbK) presence message, which is a different type from the one
        /// in UserPresenceChangedEventArgs.
        /// </summary>
        private pbK.PresenceChangedEvent _presenceChanged = null;

        /// <summary>
        /// The constructor does not check for null, so a null message is stored and later returned
        /// by PresenceChanged.
        /// </summary>
        internal PresenceChangedEventArgs(pbK.PresenceChangedEvent presenceChanged)
        {
            _presenceChanged = presenceChanged;
        }
        internal pbK.PresenceChangedEvent PresenceChanged
        {
            get { return _presenceChanged; }
        }
    }
    /// <summary>
    /// Pairs with PresenceChangedEventArgs but wraps the presence message from the user-event
    /// schema (pbU), not the contact-event one (pbK). The two message types are distinct, so a
    /// handler must take the args class that matches the feed it listens to.
    /// </summary>
    class UserPresenceChangedEventArgs : EventArgs
    {
        private pbU.PresenceChangedEvent _presenceChanged = null;

        /// <summary>
        /// As with every wrapper here, the argument is stored as given with no null check, and
        /// UserPresenceChanged returns it unchanged.
        /// </summary>
        internal UserPresenceChangedEventArgs(pbU.PresenceChangedEvent presenceChanged)
        {
            _presenceChanged = presenceChanged;
        }
        internal pbU.PresenceChangedEvent UserPresenceChanged
        {
            get { return _presenceChanged; }
        }
    }
} // Elmerio.OptiClient.ServletServices.ServletConnector
