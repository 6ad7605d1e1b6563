/*
 * Numbers the keys for conversation context settings, from subject and file transfer to sharing
 * targets and endpoint URIs; TypeIdentifier matches it by scope GUID and name with the equivalent
 * type.
 */
using System.Runtime.InteropServices;

namespace UCCollaborationLib
{
    // -----------------------------------------------------------------------
    // AutomationModalitySettings
    // -----------------------------------------------------------------------
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.AutomationModalitySettings")]
    public enum AutomationModalitySettings
    {

        /// <summary>
        /// Numbering starts at 1 and runs without gaps to 20, so the value 0 names no setting.
        /// </summary>
        uiaConversationContextSubject = 1,
        uiaConversationContextPreviousConversation = 2,
        uiaConversationContextOutlookEntryId = 3,
        uiaConversationContextFilePathToTransfer = 4,
        uiaConversationContextFileIsShared = 5,
        uiaConversationContextFirstInstantMessage = 6,
        uiaConversationContextSendFirstInstantMessageImmediately = 7,
        uiaConversationContextFileHistoryLink = 8,
        uiaConversationContextStartConferenceByCallingMeAt = 9,
        uiaConversationContextSharedProcess = 10,
        uiaConversationContextSharedWindow = 11,
        uiaConversationContextSharedDesktop = 12,
        uiaConversationContextSharedMonitor = 13,
        uiaConversationContextDataObjectForFileTransfer = 14,
        uiaConversationContextApplicationId = 15,
        uiaConversationContextApplicationData = 16,
        uiaConversationContextHyperLink = 17,
        uiaConversationContextParentWindow = 18,
        uiaConversationContextMeetNow = 19,
        uiaConversationContextRemoteEndpointUri = 20,
        /// <summary>
        /// uiaConversationContextMax is one above the highest real key: with keys 1 to 20 it is 21.
        /// </summary>
        uiaConversationContextMax = 21

    }
}
