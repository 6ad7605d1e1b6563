/*
 * Names contact availability levels as spaced integer codes and is marked for type equivalence by
 * TypeIdentifier.
 */
using System.Runtime.InteropServices;

namespace UCCollaborationLib
{
    // -----------------------------------------------------------------------
    // ContactAvailability
    // -----------------------------------------------------------------------
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ContactAvailability")]
    public enum ContactAvailability
    {

        /// <summary>
        /// Values rise from 0 to 18500 in uneven steps, so compare against the named members and
        /// don't assume the numbers are consecutive.
        /// </summary>
        ucAvailabilityNone = 0,
        ucAvailabilityFree = 3500,
        ucAvailabilityFreeIdle = 5000,
        ucAvailabilityBusy = 6500,
        ucAvailabilityBusyIdle = 7500,
        ucAvailabilityDoNotDisturb = 9500,
        ucAvailabilityTemporarilyAway = 12500,
        ucAvailabilityAway = 15500,
        ucAvailabilityOffline = 18500

    }
}
