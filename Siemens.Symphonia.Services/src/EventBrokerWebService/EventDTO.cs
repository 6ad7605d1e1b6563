namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActiveRuleSetChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthenticationInvalidEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceCreateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceDeleteEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceUpdateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IMAddParticipantFailedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IMComposingStatusEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IMErrorEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IMIncomingSessionEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IMLoginEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IMLogoffEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IMParticipantAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IMParticipantRemovedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IMParticipantRoleChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IMReceivedMsgEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IMStatusEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JournalAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JournalDeletedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NamedDeviceListCreateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NamedDeviceListDeleteEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NamedDeviceListEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NamedDeviceListUpdateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferredDeviceChangeEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferredNamedDeviceListChangeEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferredTargetChangeEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RuleSetChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TmwConditionMetEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserCreateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserDeleteEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserUpdateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2ConferenceCreatedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2ConferenceDeletedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2ConferenceInitiatorCannotJoinEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2ConferenceLockedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2ConferenceMutedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2ConferenceStartedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2ConferenceStoppedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2ConferenceStoppedInitiatorCantJoinEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2ConferenceUnlockedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2ConferenceUnmutedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2ConferenceUpdatedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2PresenceAggregatedMediaUpdateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2PresencePromptingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2PresenceStatusUpdateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2PresenceUserStatusUpdateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2UserAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2UserCantBeReachedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2UserConnectingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2UserDeletedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2UserDisconnectedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2UserJoinedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2UserMutedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2UserRejectedAcceptRejectEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2UserSpeakingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2UserTimedOutOnAcceptRejectEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2UserUnMutedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2UserUpdatedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2VoiceConferenceUpdatedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2WebConferenceDeletedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2WebConferenceFailedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2WebConferenceScheduledEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(V2WebConferenceUpdatedEvent))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class EventDTO {
        
        private string eventClassField;

        private object contentField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string eventClass {
            get {
                return this.eventClassField;
            }
            set {
                this.eventClassField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public object content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
    }
}
