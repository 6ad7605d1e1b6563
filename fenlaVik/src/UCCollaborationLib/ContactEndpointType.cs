/*
 * Names the kinds of contact endpoint, most of them phone types, and is marked for type
 * equivalence by TypeIdentifier.
 */
using System.Runtime.InteropServices;

namespace UCCollaborationLib
{
    // -----------------------------------------------------------------------
    // ContactEndpointType
    // -----------------------------------------------------------------------
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ContactEndpointType")]
    public enum ContactEndpointType
    {

        /// <summary>
        /// Numbering starts at 0, so WorkPhone is the default value; Max is 6, one above VoiceMail.
        /// </summary>
        ucContactEndpointTypeWorkPhone = 0,
        ucContactEndpointTypeMobilePhone = 1,
        ucContactEndpointTypeHomePhone = 2,
        ucContactEndpointTypeOtherPhone = 3,
        ucContactEndpointTypeLync = 4,
        ucContactEndpointTypeVoiceMail = 5,
        ucContactEndpointTypeMax = 6

    }

}
