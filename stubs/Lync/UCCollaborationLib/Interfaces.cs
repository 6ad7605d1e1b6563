// Stand-in for Lync's UCCollaborationLib type library: the interfaces Outlook calls on the IM provider's objects and the ones it implements to hear back.
namespace UCCollaborationLib
{
  using System;
  using System.Collections;

  /// <summary>Outlook's entry: the class it creates for the contact card and presence.</summary>
  public interface IUCOfficeIntegration
  {
    string GetAuthenticationInfo(string _version);
    object GetInterface(string _version, OIInterface _interface);
    OIFeature GetSupportedFeatures(string _version);
    void OnShuttingDown();
  }

  public interface _IUCOfficeIntegrationEvents { }

  public interface IClient
  {
    ClientState State { get; }
    ContactManager ContactManager { get; }
  }

  public interface ILyncClient : IClient
  {
    Array DelegatorClients { get; }
  }

  public interface Client : IClient { }

  public interface LyncClient : ILyncClient { }

  public interface _ILyncClientEvents { }

  public interface IAutomation
  {
    ConversationWindow StartConversation(AutomationModalities _conversationModes, Array _participantUris, Array _contextTypes, Array _contextDatas);
  }

  public interface AsynchronousOperation { }

  public interface IContactManager
  {
    AsynchronousOperation Lookup(string _lookupString, object _contactsAndGroupsCallback, object _state);
  }

  public interface _IContactManagerEvents
  {
    void OnGroupAdded(ContactManager _eventSource, GroupCollectionChangedEventData _eventData);
    void OnGroupRemoved(ContactManager _eventSource, GroupCollectionChangedEventData _eventData);
    void OnSearchProviderStateChanged(ContactManager _eventSource, SearchProviderStateChangedEventData _eventData);
  }

  public interface _IContactManagerEvents_Event
  {
    event _IContactManagerEvents_OnGroupAddedEventHandler OnGroupAdded;
    event _IContactManagerEvents_OnGroupRemovedEventHandler OnGroupRemoved;
    event _IContactManagerEvents_OnSearchProviderStateChangedEventHandler OnSearchProviderStateChanged;
  }

  public interface ContactManager : IContactManager, _IContactManagerEvents_Event { }

  /// <summary>What Outlook implements to hear a lookup's or search's result.</summary>
  public interface _IContactsAndGroupsCallback
  {
    void OnLookup(ContactManager _source, object _lookupResult, AsynchronousOperation _asyncOperation);
    void OnSearch(ContactManager _source, SearchResults _searchResults, AsynchronousOperation _asyncOperation);
  }

  public interface IContact
  {
    string Uri { get; }
    ContactInformationDictionary BatchGetContactInformation(Array _contactInformationTypes);
  }

  /// <summary>What Outlook implements to hear a contact's changes; DispID 400 is the information change.</summary>
  [System.Runtime.InteropServices.Guid("6f1c9a52-3d0e-4b7a-9c31-2a8e5d4f7b60")]
  public interface _IContactEvents
  {
    [System.Runtime.InteropServices.DispId(400)]
    void OnContactInformationChanged(Contact _eventSource, ContactInformationChangedEventData _eventData);
    void OnSettingChanged(Contact _eventSource, ContactSettingChangedEventData _eventData);
    void OnUriChanged(Contact _eventSource, UriChangedEventData _eventData);
  }

  public interface _IContactEvents_Event
  {
    event _IContactEvents_OnContactInformationChangedEventHandler OnContactInformationChanged;
    event _IContactEvents_OnSettingChangedEventHandler OnSettingChanged;
    event _IContactEvents_OnUriChangedEventHandler OnUriChanged;
  }

  public interface Contact : IContact, _IContactEvents_Event { }

  public interface IContactInformationChangedEventData { }

  public interface ContactInformationChangedEventData : IContactInformationChangedEventData { }

  public interface ContactSettingChangedEventData { }

  public interface UriChangedEventData { }

  public interface IContactInformationDictionary
  {
    object GetValueAt(int _index);
  }

  public interface ContactInformationDictionary : IContactInformationDictionary { }

  public interface IContactSettingDictionary { }

  public interface ContactSettingDictionary : IContactSettingDictionary { }

  public interface IContactEndpoint { }

  public interface ContactEndpoint : IContactEndpoint { }

  public interface IContactSubscription
  {
    Array Contacts { get; }
    Array LastSubscribedContactInformation { get; }
  }

  public interface ContactSubscription : IContactSubscription { }

  public interface ILocaleString { }

  public interface IContactCollection : IEnumerable { }

  public interface IGroup { }

  public interface Group : IGroup { }

  public interface GroupCollection : IEnumerable { }

  public interface GroupCollectionChangedEventData { }

  public interface SearchProviderStateChangedEventData { }

  public interface ISearchResults { }

  public interface SearchResults : ISearchResults { }

  public interface DistributionGroup { }

  public interface ISelf
  {
    Array GetPublishableCustomAvailabilityStates(int _localeId = 0);
    Array Permissions { get; }
    Array Phones { get; }
  }

  public interface _ISelfEvents_Event
  {
    event _ISelfEvents_OnPhonesChangedEventHandler OnPhonesChanged;
    event _ISelfEvents_OnResiliencyModeChangedEventHandler OnResiliencyModeChanged;
  }

  public interface Self : ISelf, _ISelfEvents_Event { }

  public interface IPhone { }

  public interface Phone : IPhone { }

  public interface CustomAvailabilityState { }

  public interface AccessPermission { }

  public interface IConversationManager { }

  public interface _IConversationManagerEvents
  {
    void OnConversationAdded(ConversationManager _eventSource, ConversationManagerEventData _eventData);
    void OnConversationRemoved(ConversationManager _eventSource, ConversationManagerEventData _eventData);
    void OnSummarizerStatesChanged(ConversationManager _eventSource, SummarizerStatesChangedEventData _eventData);
  }

  public interface _IConversationManagerEvents_Event
  {
    event _IConversationManagerEvents_OnConversationAddedEventHandler OnConversationAdded;
    event _IConversationManagerEvents_OnConversationRemovedEventHandler OnConversationRemoved;
    event _IConversationManagerEvents_OnSummarizerStatesChangedEventHandler OnSummarizerStatesChanged;
  }

  public interface ConversationManager : IConversationManager, _IConversationManagerEvents_Event { }

  public interface ConversationManagerEventData { }

  public interface SummarizerStatesChangedEventData { }

  public interface Conversation { }

  public interface ConversationCollection { }

  public interface PreviousConversationsManagerDictionary { }

  public interface VoiceMailsManager { }

  public interface IConversationWindow
  {
    event _IConversationWindowEvents_OnNeedsAttentionEventHandler OnNeedsAttention;
    event _IConversationWindowEvents_OnNeedsSizeChangeEventHandler OnNeedsSizeChange;
  }

  public interface ConversationWindow : IConversationWindow { }

  public interface IClientStateChangedEventData
  {
    ClientState OldState { get; }
  }

  public interface ClientStateChangedEventData : IClientStateChangedEventData { }

  public interface PreferredCapabilitiesChangedEventData { }

  public interface CredentialRequestedEventData { }

  public interface DelegatorClientCollectionEventData { }

  public interface LyncClientNotificationReceivedEventData { }

  public interface SignInDelayedEventData { }

  public interface SignInConfiguration { }

  public interface DelegatorClient { }

  public interface DeviceManager { }

  public interface ConferenceScheduler { }

  public interface ApplicationRegistration { }

  public interface Utilities { }
}
