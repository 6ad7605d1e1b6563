/*
 * Subscriber permission values. Allow, Deny, Undefined and PRESENCE_ACL_ALLOW are aliases equal to
 * ALLOWED, BLOCKED, NONE and ALLOWED.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    /* Permission enum  */
    public enum Permission{
        ALLOWED,
        BLOCKED,
        PENDING,
        NONE,
        Reject,
        Allow = ALLOWED,
        Deny = BLOCKED,
        Undefined = NONE,
        PRESENCE_ACL_ALLOW = ALLOWED // the Outlook add-in's name
    }
}
