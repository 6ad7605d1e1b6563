/*
 * Declares the COM-visible conversation window class, which exposes the attention-needed and
 * size-change events of its conversation-window interface.
 */
namespace UCCollaborationLib
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class ConversationWindowPridaLor : ConversationWindow, IConversationWindow
    {
        public event _IConversationWindowEvents_OnNeedsAttentionEventHandler OnNeedsAttention;
        public event _IConversationWindowEvents_OnNeedsSizeChangeEventHandler OnNeedsSizeChange;
    }
}
