/*
 * Names the client's sign-in lifecycle states; TypeIdentifier ties it to the equivalent type by
 * scope GUID and name.
 */
using System.Runtime.InteropServices;

namespace UCCollaborationLib
{
    // -----------------------------------------------------------------------
    // ClientState
    // -----------------------------------------------------------------------
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ClientState")]
    public enum ClientState
    {

        /// <summary>
        /// Uninitialized is 0, so a field of this type that was never assigned reads as this state.
        /// </summary>
        ucClientStateUninitialized = 0,
        ucClientStateSignedOut = 1,
        ucClientStateSigningIn = 2,
        ucClientStateSignedIn = 3,
        ucClientStateSigningOut = 4,
        ucClientStateShuttingDown = 5,
        ucClientStateInitializing = 6

    }
}
