/*
 * Names the kinds of client and is marked for type equivalence by TypeIdentifier.
 */
using System.Runtime.InteropServices;

namespace UCCollaborationLib
{
    // -----------------------------------------------------------------------
    // ClientType
    // -----------------------------------------------------------------------
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ClientType")]
    public enum ClientType
    {

        /// <summary>
        /// Numbering starts at 1, so default(ClientType) is 0 and matches no named member.
        /// </summary>
        ucClientTypeUC = 1,
        ucClientTypeDelegator = 2,
        ucClientTypeResponseGroup = 3,
        ucClientTypeAnonymous = 4

    }
}
