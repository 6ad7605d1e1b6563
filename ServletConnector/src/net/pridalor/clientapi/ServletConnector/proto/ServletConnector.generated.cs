namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    using System;
    using System.Collections.Generic;

    using System.Globalization;


    /// <summary>
    /// Rule card
    /// </summary>
    public class RuleCard
    {
        /// <summary>
        /// Ruleset ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id;

        /// <summary>
        /// Ruleset name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name;

        /// <summary>
        /// Is this ruleset active?
        /// </summary>
        [Newtonsoft.Json.JsonProperty("active")]
        public bool? Active { get; set; }

        /// <summary>
        /// Reactivation time for ruleset in milliseconds (0 will deactivate)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("reactivationTimeMillis")]
        public long? ReactivationTimeMillis { get; set; }

        /// <summary>
        /// Ruleset date/time/day condition
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dateTimeCondition")]
        public DateTimeCondition DateTimeCondition { get; set; }

        /// <summary>
        /// Deactivate other rulesets on activation?
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deactivatesOtherRuleCards")]
        public bool? DeactivatesOtherRuleCards { get; set; }

        /// <summary>
        /// Call action
        /// </summary>
        [Newtonsoft.Json.JsonProperty("callAction")]
        public CallAction CallAction { get; set; }

        /// <summary>
        /// Presence action
        /// </summary>
        [Newtonsoft.Json.JsonProperty("presenceAction")]
        public PresenceAction PresenceAction { get; set; }

        /// <summary>
        /// Remote party exceptions for ruleset
        /// </summary>
        [Newtonsoft.Json.JsonProperty("exceptions")]
        public PeopleListCondition Exceptions { get; set; }

        /// <summary>
        /// Call action for remote party exceptions
        /// </summary>
        [Newtonsoft.Json.JsonProperty("exceptionsCallAction")]
        public CallAction ExceptionsCallAction { get; set; }

        /// <summary>
        /// Deprecated, ignored. use dateTimeCondition
        /// </summary>
        [Newtonsoft.Json.JsonProperty("presenceConditionn")]
        public PresenceCondition PresenceCondition { get; set; }

        /// <summary>
        /// Remote party white list
        /// </summary>
        [Newtonsoft.Json.JsonProperty("whiteList")]
        public PeopleListCondition WhiteList { get; set; }

        /// <summary>
        /// Priority
        /// </summary>
        [Newtonsoft.Json.JsonProperty("prio")]
        public int? Prio { get; set; }
    }

    /// <summary>
    /// Rule card reference
    /// </summary>
    public class RuleCardReference
    {
        /// <summary>
        /// Rule card ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id;

        /// <summary>
        /// Rule card name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name;
    }

    /// <summary>
    /// Calendar date
    /// </summary>
    public class Date
    {
        /// <summary>
        /// Day
        /// </summary>
        [Newtonsoft.Json.JsonProperty("day")]
        public int Day { get; set; }

        /// <summary>
        /// Month
        /// </summary>
        [Newtonsoft.Json.JsonProperty("month")]
        public int Month { get; set; }

        /// <summary>
        /// Year
        /// </summary>
        [Newtonsoft.Json.JsonProperty("year")]
        public int Year { get; set; }
    }

    /// <summary>
    /// Time
    /// </summary>
    public class Time
    {
        /// <summary>
        /// Hour
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hour")]
        public int Hour { get; set; }

        /// <summary>
        /// Minute
        /// </summary>
        [Newtonsoft.Json.JsonProperty("minute")]
        public int Minute { get; set; }
    }

    /// <summary>
    /// Time range
    /// </summary>
    public class TimeRange
    {
        /// <summary>
        /// Start time
        /// </summary>
        [Newtonsoft.Json.JsonProperty("startTime")]
        public Time StartTime { get; set; }

        /// <summary>
        /// End time
        /// </summary>
        [Newtonsoft.Json.JsonProperty("endTime")]
        public Time EndTime { get; set; }
    }

    /// <summary>
    /// Date range
    /// </summary>
    public class DateRange
    {
        /// <summary>
        /// Start date
        /// </summary>
        [Newtonsoft.Json.JsonProperty("startDate")]
        public Date StartDate { get; set; }

        /// <summary>
        /// End date
        /// </summary>
        [Newtonsoft.Json.JsonProperty("endDate")]
        public Date EndDate { get; set; }
    }

    /// <summary>
    /// Presence condition
    /// </summary>
    public class PresenceCondition
    {
        /// <summary>
        /// Wire values for presence come from the EnumMember strings, not the numbers, so a
        /// member's C# name can change freely but its EnumMember value must stay identical to what
        /// the server sends. Keep "autoWay" exactly as spelled, since Newtonsoft matches these
        /// strings when reading and writes them back unchanged.
        /// </summary>
        public enum UserPresence
        {
            /// <summary>
            /// Active
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "active")]
            Active = 0,

            /// <summary>
            /// Auto-away because of inactivity
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "autoWay")]
            AutoWay = 1,

            /// <summary>
            /// Away
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "away")]
            Away = 2,

            /// <summary>
            /// Do not disturb
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "dnd")]
            Dnd = 3,

            /// <summary>
            /// Offline
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "offline")]
            Offline = 4,

            /// <summary>
            /// Available on mobile device
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "mobile")]
            Mobile = 5,

            /// <summary>
            /// Mobile and away due to inactivity
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "mobileAway")]
            MobileAway = 6,

            /// <summary>
            /// Busy
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "busy")]
            Busy = 7,

            /// <summary>
            /// In a meeting
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "meeting")]
            Meeting = 8,

        }

        /// <summary>
        /// Presence statuses
        /// </summary>
        [Newtonsoft.Json.JsonProperty("statuses", ItemConverterType = typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UserPresence[] Statuses { get; set; }
    }

    /// <summary>
    /// Date/Time condition
    /// </summary>
    public class DateTimeCondition
    {
        /// <summary>
        /// weekdays
        /// </summary>
        public enum WeekDay
        {
            /// <summary>
            /// Monday
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "MONDAY")]
            Monday = 0,

            /// <summary>
            /// Tuesday
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "TUESDAY")]
            Tuesday = 1,

            /// <summary>
            /// Wednesday
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "WEDNESDAY")]
            Wednesday = 2,

            /// <summary>
            /// Thursday
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "THURSDAY")]
            Thursday = 3,

            /// <summary>
            /// Friday
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FRIDAY")]
            Friday = 4,

            /// <summary>
            /// Saturday
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "SATURDAY")]
            Saturday = 5,

            /// <summary>
            /// Sunday
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "SUNDAY")]
            Sunday = 6,

        }

        /// <summary>
        /// Ruleset date range
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dates")]
        public DateRange[] Dates;

        /// <summary>
        /// Ruleset time range
        /// </summary>
        [Newtonsoft.Json.JsonProperty("times")]
        public TimeRange[] Times;

        /// <summary>
        /// Ruleset weekday list
        /// </summary>
        [Newtonsoft.Json.JsonProperty("weekdays", ItemConverterType = typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public WeekDay[] Weekdays { get; set; }
    }

    /// <summary>
    /// Remote party conditions
    /// </summary>
    public class PeopleListCondition
    {
        /// <summary>
        /// Rule list of addresses in e164 format
        /// </summary>
        [Newtonsoft.Json.JsonProperty("addresses")]
        public PeopleAddress[] Addresses;

        /// <summary>
        /// List of X8 contacts
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contacts")]
        public Contact[] Contacts;

        /// <summary>
        /// List of X8 contact groups
        /// </summary>
        [Newtonsoft.Json.JsonProperty("groups")]
        public ContactGroup[] Groups;
    }

    /// <summary>
    /// People address
    /// </summary>
    public class PeopleAddress
    {
        /// <summary>
        /// The endpoint type is sent as the EnumMember string through StringEnumConverter. Because
        /// Type below is not nullable, a JSON object with no "type" reads as Voice (0), and Voice
        /// is also written on every save unless another value is set. A "type" string not listed
        /// here makes deserialization throw instead of falling back.
        /// </summary>
        public enum AddressType
        {
            /// <summary>
            /// Voice
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "VOICE")]
            Voice = 0,

            /// <summary>
            /// PridaLor Mobile on Tablet PC
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "OSMO_MOBILE")]
            OsmoMobile = 1,

            /// <summary>
            /// PridaLor Mobile with cellular service
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "OSMO_MOBILE_CELLULAR")]
            OsmoMobileCellular = 2,

            /// <summary>
            /// PridaLor Mobile in autopilot mode
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "OSMO_AUTOPILOT")]
            OsmoAutopilot = 3,

            /// <summary>
            /// Voice Only
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "VOICEONLY")]
            VoiceOnly = 4,

        }

        /// <summary>
        /// Remote party address in E.164 format
        /// </summary>
        [Newtonsoft.Json.JsonProperty("address")]
        public string Address { get; set; }

        /// <summary>
        /// Display name of remote party
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Remote party endpoint type
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AddressType Type { get; set; }
    }

    /// <summary>
    /// Call action
    /// </summary>
    public class CallAction
    {
        /// <summary>
        /// ActionType is nullable, so an absent "actionType" stays null rather than becoming
        /// PutStraightThrough (0). Which target field counts follows from the type: TargetContactId
        /// pairs with RedirectTo and TargetDevice with HandoverToDevice, as their descriptions say.
        /// The EnumMember strings are the wire contract and must match the server exactly.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Directly connect to target and invite to conference if existent
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "PUT_STRAIGHT_THROUGH")]
            PutStraightThrough = 0,

            /// <summary>
            /// Redirect call to remote party contact or phone number
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "REDIRECT_TO")]
            RedirectTo = 1,

            /// <summary>
            /// Handover to specified device
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "HANDOVER_TO_DEVICE")]
            HandoverToDevice = 2,

        }

        /// <summary>
        /// Call action on activation
        /// </summary>
        [Newtonsoft.Json.JsonProperty("actionType")]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Type? ActionType { get; set; }

        /// <summary>
        /// Target contact for redirect
        /// </summary>
        [Newtonsoft.Json.JsonProperty("targetContactId")]
        public string TargetContactId { get; set; }

        /// <summary>
        /// Target device for handover
        /// </summary>
        [Newtonsoft.Json.JsonProperty("targetDevice")]
        public Device TargetDevice { get; set; }
    }

    /// <summary>
    /// Presence action
    /// </summary>
    public class PresenceAction
    {
        /// <summary>
        /// New presence state
        /// </summary>
        [Newtonsoft.Json.JsonProperty("newState")]
        public UserPresenceState NewState { get; set; }
    }

    /// <summary>
    /// RulesError
    /// </summary>
    public class RulesError
    {
        /// <summary>
        /// Each error type names one of the RulesError detail properties below that carries the
        /// offending value. For example, InvalidTimeRange pairs with InvalidTimeRange,
        /// RulecardsOverlappingDateTimeRange with ConflictingRuleCardIds, and the
        /// EXCEPTIONS_CONTACT_* values with InvalidContact. Readers should switch on Type before
        /// reading a detail property, because the others are expected to be null. An error string
        /// the server adds that is missing here makes StringEnumConverter throw while reading, so
        /// the whole event fails to parse.
        /// </summary>
        public enum ErrorType
        {
            /// <summary>
            /// Invalid calendar date
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "INVALID_DATE")]
            InvalidDate = 0,

            /// <summary>
            /// Invalid date range (start date before end date)
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "INVALID_DATE_RANGE")]
            InvalidDateRange = 1,

            /// <summary>
            /// Invalid time
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "INVALID_TIME")]
            InvalidTime = 2,

            /// <summary>
            /// Invalid time range (start time before end time)
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "INVALID_TIME_RANGE")]
            InvalidTimeRange = 3,

            /// <summary>
            /// Overlapping rules ets
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "RULECARDS_OVERLAPPING_DATE_TIME_RANGE")]
            RulecardsOverlappingDateTimeRange = 4,

            /// <summary>
            /// Multiple rule sets deactivate other rule sets
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "RULECARD_DEACTIVATES_OTHER_RULE_CARDS_ALREADY_EXISTS")]
            RulecardDeactivatesOtherRuleCardsAlreadyExists = 5,

            /// <summary>
            /// Invalid call action device
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "CALL_ACTION_DEVICE_INVALID")]
            CallActionDeviceInvalid = 6,

            /// <summary>
            /// Invalid remote party exception address (must be E.164 format)
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "EXCEPTIONS_PEOPLEADDRESS_INVALID_ADDRESS")]
            ExceptionsPeopleaddressInvalidAddress = 7,

            /// <summary>
            /// Could not normalize contact's business phone
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "EXCEPTIONS_CONTACT_INVALID_BUSINESS_PHONE_NORMALIZED")]
            ExceptionsContactInvalidBusinessPhoneNormalized = 8,

            /// <summary>
            /// Contact business phone is not set or invalid
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "EXCEPTIONS_CONTACT_INVALID_BUSINESS_PHONE")]
            ExceptionsContactInvalidBusinessPhone = 9,

            /// <summary>
            /// Contact  business phone2 is not set or invalid
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "EXCEPTIONS_CONTACT_INVALID_BUSINESS_PHONE2")]
            ExceptionsContactInvalidBusinessPhone2 = 10,

            /// <summary>
            /// Could not normalize contact's mobile phone
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "EXCEPTIONS_CONTACT_INVALID_MOBILE_PHONE_NORMALIZED")]
            ExceptionsContactInvalidMobilePhoneNormalized = 11,

            /// <summary>
            /// Contact mobile phone is not set or invalid
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "EXCEPTIONS_CONTACT_INVALID_MOBILE_PHONE")]
            ExceptionsContactInvalidMobilePhone = 12,

            /// <summary>
            /// Could not normalize contact's home phone
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "EXCEPTIONS_CONTACT_INVALID_HOME_PHONE_NORMALIZED")]
            ExceptionsContactInvalidHomePhoneNormalized = 13,

            /// <summary>
            /// Contact home phone is not set or invalid
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "EXCEPTIONS_CONTACT_INVALID_HOME_PHONE")]
            ExceptionsContactInvalidHomePhone = 14,

            /// <summary>
            /// Could not normalize contact's video phone
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "EXCEPTIONS_CONTACT_INVALID_VIDEO_PHONE_NORMALIZED")]
            ExceptionsContactInvalidVideoPhoneNormalized = 15,

            /// <summary>
            /// Contact video phone is not set or invalid
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "EXCEPTIONS_CONTACT_INVALID_VIDEO_PHONE")]
            ExceptionsContactInvalidVideoPhone = 16,

            /// <summary>
            /// Invalid call action device (e.g. HandleOnPC not included in collaboration license)
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "EXCEPTIONS_CALL_ACTION_DEVICE_INVALID")]
            ExceptionsCallActionDeviceInvalid = 17,

        }

        /// <summary>
        /// Error type
        /// </summary>
        [Newtonsoft.Json.JsonProperty("errorType")]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ErrorType? Type { get; set; }

        /// <summary>
        /// Invalid calendar date
        /// </summary>
        [Newtonsoft.Json.JsonProperty("invalidDate")]
        public Date InvalidDate { get; set; }

        /// <summary>
        /// Invalid date range
        /// </summary>
        [Newtonsoft.Json.JsonProperty("invalidDateRange")]
        public DateRange InvalidDateRange { get; set; }

        /// <summary>
        /// Invalid time
        /// </summary>
        [Newtonsoft.Json.JsonProperty("invalidTime")]
        public Time InvalidTime { get; set; }

        /// <summary>
        /// Invalid time range
        /// </summary>
        [Newtonsoft.Json.JsonProperty("invalidTimeRange")]
        public TimeRange InvalidTimeRange { get; set; }

        /// <summary>
        /// Conflicting rule card IDs
        /// </summary>
        [Newtonsoft.Json.JsonProperty("conflictingRuleCardIds")]
        public string[] ConflictingRuleCardIds { get; set; }

        /// <summary>
        /// Invalid device
        /// </summary>
        [Newtonsoft.Json.JsonProperty("invalidDevice")]
        public Device InvalidDevice { get; set; }

        /// <summary>
        /// Invalid people address
        /// </summary>
        [Newtonsoft.Json.JsonProperty("invalidPeopleAddress")]
        public PeopleAddress InvalidPeopleAddress { get; set; }

        /// <summary>
        /// Invalid contact
        /// </summary>
        [Newtonsoft.Json.JsonProperty("invalidContact")]
        public Contact InvalidContact { get; set; }

        /// <summary>
        /// Invalid contact group
        /// </summary>
        [Newtonsoft.Json.JsonProperty("invalidContactGroup")]
        public ContactGroup InvalidContactGroup { get; set; }
    }

    /// <summary>
    /// One forwarding target, given either as a dial string in Address or as a contact reference in
    /// ContactId. ForwardingSettings uses one instance per forwarding case, and a null instance
    /// there means nothing was sent for that case.
    /// </summary>
    public class ForwardItem
    {
        /// <summary>
        /// Dial string for forwarding target
        /// </summary>
        [Newtonsoft.Json.JsonProperty("address")]
        public string Address { get; set; }

        /// <summary>
        /// Forwarding target contact's X8 contact ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contactId")]
        public string ContactId { get; set; }
    }

    /// <summary>
    /// Forwarding settings
    /// </summary>
    public class ForwardingSettings
    {
        /// <summary>
        /// Forwarding (ver 5.5 only) enabled/disabled
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forwardingActivated")]
        public bool? ForwardingActivated { get; set; }

        /// <summary>
        /// Forwarding contact or phone number on busy
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forwardOnBusy")]
        public ForwardItem ForwardOnBusy { get; set; }

        /// <summary>
        /// Forwarding contact or phone number on internal busy
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forwardOnBusyInt")]
        public ForwardItem ForwardOnBusyInt { get; set; }

        /// <summary>
        /// Forwarding contact or phone number on external busy
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forwardOnBusyExt")]
        public ForwardItem ForwardOnBusyExt { get; set; }

        /// <summary>
        /// Forwarding contact or phone number after time
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forwardAfterTime")]
        public ForwardItem ForwardAfterTime { get; set; }

        /// <summary>
        /// Forwarding contact or phone number after time (internal caller)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forwardAfterTimeInt")]
        public ForwardItem ForwardAfterTimeInt { get; set; }

        /// <summary>
        /// Forwarding contact or phone number after time (external caller)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forwardAfterTimeExt")]
        public ForwardItem ForwardAfterTimeExt { get; set; }

        /// <summary>
        /// Forwarding contact or phone number unconditionally
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forwardUnconditionally")]
        public ForwardItem ForwardUnconditionally { get; set; }

        /// <summary>
        /// Forwarding contact or phone number unconditionally (internal caller)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forwardUnconditionallyInt")]
        public ForwardItem ForwardUnconditionallyInt { get; set; }

        /// <summary>
        /// Forwarding contact or phone number unconditionally (external caller)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forwardUnconditionallyExt")]
        public ForwardItem ForwardUnconditionallyExt { get; set; }
    }

    /// <summary>
    /// RulesEvent
    /// </summary>
    public class RulesEvent
    {
        /// <summary>
        /// Type tells which single payload property of RulesEvent to read, for example
        /// RuleActivation for RuleActivation or Error for Error. The payload classes carry their
        /// own eventType field with this same enum. The EnumMember strings are matched exactly, so
        /// an event type the server adds that is missing here makes StringEnumConverter throw while
        /// reading.
        /// </summary>
        public enum EventType
        {
            /// <summary>
            /// Active rule profile changed event
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "ACTIVE_RULE_PROFILE_CHANGED")]
            ActiveRuleProfileChanged = 0,

            /// <summary>
            /// Ruleset activation event
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "RULE_ACTIVATION")]
            RuleActivation = 1,

            /// <summary>
            /// Rule profile changed event
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "RULE_PROFILE_CHANGED")]
            RuleProfileChanged = 2,

            /// <summary>
            /// Legacy rule profiles were deleted
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "LEGACY_RULE_PROFILES_WERE_DELETED")]
            LegacyRuleProfilesWereDeleted = 3,

            /// <summary>
            /// Rule activation / forwarding changed event
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FORWARDING_CHANGED")]
            ForwardingChanged = 4,

            /// <summary>
            /// Rule profile error event
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "ERROR")]
            Error = 5,

            // the names the servlet services handle
            [System.Runtime.Serialization.EnumMember(Value = "UPDATE")]
            UPDATE = 6,

            [System.Runtime.Serialization.EnumMember(Value = "DELETE")]
            DELETE = 7,

            [System.Runtime.Serialization.EnumMember(Value = "CREATE")]
            CREATE = 8,

        }

        /// <summary>
        /// The names follow the ForwardingSettings properties one for one. ForwardOnBusyInt maps to
        /// forwardOnBusyInt, ForwardAfterTimeExt to forwardAfterTimeExt, and so on, with the _INT
        /// and _EXT suffixes separating internal from external callers. Keep both lists in step
        /// when a case is added.
        /// </summary>
        public enum ForwardingType
        {
            /// <summary>
            /// Forward on busy
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FORWARD_ON_BUSY")]
            ForwardOnBusy = 0,

            /// <summary>
            /// Forward on busy internal
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FORWARD_ON_BUSY_INT")]
            ForwardOnBusyInt = 1,

            /// <summary>
            /// Forward on busy external
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FORWARD_ON_BUSY_EXT")]
            ForwardOnBusyExt = 2,

            /// <summary>
            /// Forward after time
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FORWARD_AFTER_TIME")]
            ForwardAfterTime = 3,

            /// <summary>
            /// Forward after time internal
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FORWARD_AFTER_TIME_INT")]
            ForwardAfterTimeInt = 4,

            /// <summary>
            /// Forward after time external
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FORWARD_AFTER_TIME_EXT")]
            ForwardAfterTimeExt = 5,

            /// <summary>
            /// Forward unconditionally
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FORWARD_UNCONDITIONALLY")]
            ForwardUnconditionally = 6,

            /// <summary>
            /// Forward unconditionally internal
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FORWARD_UNCONDITIONALLY_INT")]
            ForwardUnconditionallyInt = 7,

            /// <summary>
            /// Forward unconditionally external
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FORWARD_UNCONDITIONALLY_EXT")]
            ForwardUnconditionallyExt = 8,

        }

        /// <summary>
        /// Rule profile event
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public EventType? Type { get; set; }

        /// <summary>
        /// Active rule profile changed
        /// </summary>
        [Newtonsoft.Json.JsonProperty("activeRuleProfileChangedEvent")]
        public ActiveRuleProfileChangedEvent ActiveRuleProfileChanged { get; set; }

        /// <summary>
        /// Rule activation event
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ruleActivationEvent")]
        public RuleActivationEvent RuleActivation { get; set; }

        /// <summary>
        /// Rule profile changed
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ruleProfileChangedEvent")]
        public RuleProfileChangedEvent RuleProfileChanged { get; set; }

        /// <summary>
        /// Legacy rule profiles were deleted
        /// </summary>
        [Newtonsoft.Json.JsonProperty("legacyRuleProfilesWereDeletedEvent")]
        public LegacyRuleProfilesWereDeletedEvent LegacyRuleProfilesWereDeleted { get; set; }

        /// <summary>
        /// Forwarding state changed
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forwardingStateChangedEvent")]
        public ForwardingStateChangedEvent ForwardingStateChanged { get; set; }

        /// <summary>
        /// Error
        /// </summary>
        [Newtonsoft.Json.JsonProperty("error")]
        public Error Error { get; set; }

        /// <summary>
        /// Payload for ActiveRuleProfileChanged. Its id, name and device are public fields rather
        /// than properties, and Newtonsoft still binds them through their JsonProperty names.
        /// Converting them to properties therefore does not change the JSON.
        /// </summary>
        public class ActiveRuleProfileChangedEvent
        {
            /// <summary>
            /// Active rule profile ID
            /// </summary>
            [Newtonsoft.Json.JsonProperty("ruleProfileId")]
            public string RuleProfileId;

            /// <summary>
            /// Active rule profile name
            /// </summary>
            [Newtonsoft.Json.JsonProperty("ruleProfileName")]
            public string RuleProfileName;

            /// <summary>
            /// Preferred device
            /// </summary>
            [Newtonsoft.Json.JsonProperty("preferredDevice")]
            public string PreferredDevice;

            /// <summary>
            /// Rule profile event
            /// </summary>
            [Newtonsoft.Json.JsonProperty("eventType")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public EventType? Type { get; set; }
        }

        /// <summary>
        /// Ruleset activation event
        /// </summary>
        public class RuleActivationEvent
        {
            /// <summary>
            /// RuleState is nullable, so a missing "ruleState" stays null, which is distinct from
            /// an explicit Inactive. Only the strings "ACTIVE" and "INACTIVE" are accepted when
            /// reading.
            /// </summary>
            public enum State
            {
                /// <summary>
                /// Ruleset active
                /// </summary>
                [System.Runtime.Serialization.EnumMember(Value = "ACTIVE")]
                Active = 0,

                /// <summary>
                /// Ruleset inactive
                /// </summary>
                [System.Runtime.Serialization.EnumMember(Value = "INACTIVE")]
                Inactive = 1,

            }

            /// <summary>
            /// Ruleset ID
            /// </summary>
            [Newtonsoft.Json.JsonProperty("ruleId")]
            public string RuleId;

            /// <summary>
            /// Rule set name
            /// </summary>
            [Newtonsoft.Json.JsonProperty("ruleName")]
            public string RuleName;

            /// <summary>
            /// Ruleset eventy type
            /// </summary>
            [Newtonsoft.Json.JsonProperty("eventType")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public EventType? Type { get; set; }

            /// <summary>
            /// Ruleset state
            /// </summary>
            [Newtonsoft.Json.JsonProperty("ruleState")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public State? RuleState { get; set; }
        }

        /// <summary>
        /// Rule profile changed event
        /// </summary>
        public class RuleProfileChangedEvent
        {
            /// <summary>
            /// Ruleset event type
            /// </summary>
            [Newtonsoft.Json.JsonProperty("eventType")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public EventType? Type { get; set; }
        }

        /// <summary>
        /// LegacyRuleProfilesWereDeleted
        /// </summary>
        public class LegacyRuleProfilesWereDeletedEvent
        {
            /// <summary>
            /// Rule profile event
            /// </summary>
            [Newtonsoft.Json.JsonProperty("eventType")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public EventType? Type { get; set; }

            /// <summary>
            /// List of deleted rule profiles
            /// </summary>
            [Newtonsoft.Json.JsonProperty("deletedRuleProfiles")]
            public RuleProfile[] DeletedRuleProfiles { get; set; }
        }

        /// <summary>
        /// ForwardingStateChanged
        /// </summary>
        public class ForwardingStateChangedEvent
        {
            /// <summary>
            /// Rule profile event
            /// </summary>
            [Newtonsoft.Json.JsonProperty("eventType")]
            [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public EventType? Type { get; set; }

            /// <summary>
            /// Forwarding settings
            /// </summary>
            [Newtonsoft.Json.JsonProperty("forwardingSettings")]
            public ForwardingSettings ForwardingSettings { get; set; }
        }
    }

    /// <summary>
    /// Team
    /// </summary>
    public class Team
    {
        /// <summary>
        /// The team kind is sent as the EnumMember string. Type is nullable, so a team read without
        /// "type" keeps null rather than defaulting to Team (0).
        /// </summary>
        public enum TeamType
        {
            /// <summary>
            /// Team
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "TEAM")]
            Team = 0,

            /// <summary>
            /// Pickup group
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "PICKUP_GROUP")]
            PickupGroup = 1,

            /// <summary>
            /// Conference
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "CONFERENCE")]
            Conference = 2,

            /// <summary>
            /// Email
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "EMAIL")]
            Email = 3,

        }

        /// <summary>
        /// Team ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Team creator user ID. Not used for connected RestAPI requests
        /// </summary>
        [Newtonsoft.Json.JsonProperty("creatorUserId")]
        public string CreatorUserId { get; set; }

        /// <summary>
        /// Team creator X8 contact ID. Not used for media client RestAPI requests
        /// </summary>
        [Newtonsoft.Json.JsonProperty("creatorContactId")]
        public string CreatorContactId { get; set; }

        /// <summary>
        /// Team name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Team type
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TeamType? Type { get; set; }

        /// <summary>
        /// Optional description
        /// </summary>
        [Newtonsoft.Json.JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Team members
        /// </summary>
        [Newtonsoft.Json.JsonProperty("members")]
        public Member[] Members { get; set; }
    }

    /// <summary>
    /// Team member
    /// </summary>
    public class Member
    {
        /// <summary>
        /// Membership states as the server names them. Active and ForcedActive both mean the member
        /// is in the team, and ForcedInactive and Removed both mean the member is out, so checks
        /// for "is a member" must cover both values of each pair. State is nullable, so an absent
        /// "state" reads as null rather than Active.
        /// </summary>
        public enum MemberState
        {
            /// <summary>
            /// Active, team member joined
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "ACTIVE")]
            Active = 0,

            /// <summary>
            /// Passive, team member replaced with email address
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "PASSIVE")]
            Passive = 1,

            /// <summary>
            /// Invited
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "INVITED")]
            Invited = 2,

            /// <summary>
            /// Declined invitation
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "DECLINED")]
            Declined = 3,

            /// <summary>
            /// Active, team member forced into team
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FORCED_ACTIVE")]
            ForcedActive = 4,

            /// <summary>
            /// Inactive, team member has been forced out of team
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "FORCED_INACTIVE")]
            ForcedInactive = 5,

            /// <summary>
            /// Removed
            /// </summary>
            [System.Runtime.Serialization.EnumMember(Value = "REMOVED")]
            Removed = 6,

        }

        /// <summary>
        /// User ID of team member. Only returned for media client
        /// </summary>
        [Newtonsoft.Json.JsonProperty("userId")]
        public string UserId { get; set; }

        /// <summary>
        /// X8 contact ID of team member. Only returned for connected rest API
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contactId")]
        public string ContactId { get; set; }

        /// <summary>
        /// (optional ONLY; put/post only) Team member was forced into team
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forced")]
        public bool? Forced { get; set; }

        /// <summary>
        /// (optional, but PUT and POST only) Team membersshould be assigned team ownership
        /// </summary>
        [Newtonsoft.Json.JsonProperty("owner")]
        public bool? Owner { get; set; }

        /// <summary>
        /// Team member's state
        /// </summary>
        [Newtonsoft.Json.JsonProperty("state")]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public MemberState? State { get; set; }

        /// <summary>
        /// Returned with getTeams or getTeamInformation only 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("me")]
        public bool? Me { get; set; }

        /// <summary>
        /// (optional ONLY; put/post only) Team member's connected (e20.0 R8)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("monitorONS")]
        public bool? MonitorOns { get; set; }
    }

    /// <summary>
    /// Team action payload identifying the team and who started the action. Only one initiator
    /// field is expected per request kind: InitiatorUserId is absent for media client requests and
    /// InitiatorContactId is absent for connected requests. Callers must therefore handle either
    /// one being null.
    /// </summary>
    public class Content
    {
        /// <summary>
        /// Team id
        /// </summary>
        [Newtonsoft.Json.JsonProperty("teamId")]
        public string TeamId { get; set; }

        /// <summary>
        /// Team name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("teamName")]
        public string TeamName { get; set; }

        /// <summary>
        /// User started the action. Not sent for media client RestAPI
        /// </summary>
        [Newtonsoft.Json.JsonProperty("initiatorUserId")]
        public string InitiatorUserId { get; set; }

        /// <summary>
        /// User started the action. Not sent for connected RestAPI
        /// </summary>
        [Newtonsoft.Json.JsonProperty("initiatorContactId")]
        public string InitiatorContactId { get; set; }
    }

    /// <summary>
    /// Record of a declined team invitation. Like Member, it carries both a user id and a contact
    /// id, and either may be absent depending on which API produced it. Match on whichever one is
    /// set rather than assuming both are filled.
    /// </summary>
    public class DeclinedPrompt
    {
        /// <summary>
        /// User id
        /// </summary>
        [Newtonsoft.Json.JsonProperty("userId")]
        public string UserId { get; set; }

        /// <summary>
        /// Contact id
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contactId")]
        public string ContactId { get; set; }

        /// <summary>
        /// Team id
        /// </summary>
        [Newtonsoft.Json.JsonProperty("teamId")]
        public string TeamId { get; set; }

        /// <summary>
        /// Team name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("teamName")]
        public string TeamName { get; set; }
    }
}
