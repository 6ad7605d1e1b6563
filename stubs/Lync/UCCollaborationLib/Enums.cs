// Stand-in for Lync's UCCollaborationLib type library: the enums of its contract that Outlook and the contact-card server exchange.
namespace UCCollaborationLib
{
  using System;

  [Flags]
  public enum AutomationModalities { uiaConversationModeInstantMessage = 1, uiaConversationModeAudio = 2, uiaConversationModeVideo = 4 }

  public enum AutomationModalitySettings { uiaConversationContextRemoteEndpointUri = 20 }

  public enum ClientState { ucClientStateSignedOut = 1, ucClientStateSignedIn = 3 }

  public enum ClientType { ucClientTypeUC = 1 }

  public enum ContactAvailability
  {
    ucAvailabilityNone = 0, ucAvailabilityFree = 3500, ucAvailabilityFreeIdle = 5000, ucAvailabilityBusy = 6500, ucAvailabilityBusyIdle = 7500,
    ucAvailabilityDoNotDisturb = 9500, ucAvailabilityTemporarilyAway = 12500, ucAvailabilityAway = 15500, ucAvailabilityOffline = 18500
  }

  public enum ContactEndpointType { ucContactEndpointTypeWorkPhone = 0, ucContactEndpointTypeLync = 4 }

  public enum OIInterface { oiInterfaceILyncClient = 1, oiInterfaceIAutomation = 2 }

  [Flags]
  public enum OIFeature { oiFeatureIM = 1, oiFeatureIM2 = 2, oiFeatureIM3 = 4, oiFeatureIMFileTransfer = 8, oiFeatureIMAppSharing = 16, oiFeatureCallRecording = 32 }

  public enum ContactInformationType
  {
    ucPresenceAvailability = 1, ucPresenceActivityId = 2, ucPresenceDisplayName = 3, ucPresenceEmailAddresses = 4,
    ucPresenceInstantMessageAddresses = 5, ucPresenceLegacyInstantMessageAddresses = 6, ucPresencePhoto = 7,
    ucPresencePrimaryEmailAddress = 8, ucPresenceLocationName = 9, ucPresenceDepartment = 10
  }

  [Flags]
  public enum ModalityTypes { ucModalityInstantMessage = 1, ucModalityAudioVideo = 2, ucModalityAppSharing = 4 }

  public enum ContactSetting { ucContactTagged = 1, ucContactAccessLevel = 2, ucContactSource = 3, ucContactDefaultContactEndpoint = 4, ucContactExchangeServiceEntryId = 5 }

  public enum SearchProviders { ucSearchProviderDefault = 0 }

  [Flags]
  public enum SearchFields { ucSearchAllFields = -1 }

  public enum SearchOptions { ucSearchDefault = 0 }

  public enum GroupType { ucCustomGroup = 0, ucDelegateGroup = 1 }

  public enum ContactSubscriptionRefreshRate { ucSubscriptionFreshnessLow = 0, ucSubscriptionFreshnessHigh = 1 }

  public enum SupportedFeatures { ucAllFeatures = -1 }

  public enum UnifiedCommunicationType { ucUnifiedCommunicationNotEnabled = 0, ucUnifiedCommunicationEnabled = 1 }

  public enum SearchProviderStatusType { ucSearchProviderStatusUnknown = 0 }

  public enum PublishableContactInformationType { ucPublishableAvailability = 1, ucPublishablePersonalNote = 2 }

  [Flags]
  public enum OrganizationStructureTypes { ucOrganizationManager = 1 }

  [Flags]
  public enum LyncClientCapabilityTypes { ucCapabilityInstantMessagingAvailable = 1, ucCapabilityInstantMessageOnTelephonyAvailable = 2 }

  public enum GroupAction { ucGroupActionAddContact = 0 }

  public enum ConversationSummarizerStates { ucConversationSummarizerAllStates = -1 }

  public enum SettingItemTypeInternal { ucSettingItemNone = 0 }
}
