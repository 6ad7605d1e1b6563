/*
 * Lists the conversation modes as integer values; TypeIdentifier makes this enum type-equivalent
 * to the type with the same scope GUID and name.
 */
using System.Runtime.InteropServices;

namespace UCCollaborationLib
{
    // -----------------------------------------------------------------------
    // AutomationModalities
    // -----------------------------------------------------------------------
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.AutomationModalities")]
    public enum AutomationModalities
    {

        /// <summary>
        /// The values are distinct powers of two, so modes can be OR-ed together: InstantMessage |
        /// Audio = 3, and None (0) means no mode.
        /// </summary>
        uiaConversationModeInstantMessage = 1,
        uiaConversationModeAudio = 2,
        uiaConversationModeVideo = 4,
        uiaConversationModeFileTransfer = 8,
        uiaConversationModeApplicationSharing = 16,
        uiaConversationModeNone = 0

    }
}
