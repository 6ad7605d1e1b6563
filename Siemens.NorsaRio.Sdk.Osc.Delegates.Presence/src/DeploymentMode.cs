/*
 * Lists the deployment modes. Every member after MIXED is an alias for an earlier value; for
 * example, ENTERPRISE and CM both equal MODE_OCS, so comparisons cannot tell them apart.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    /* DeploymentMode enum */
    public enum DeploymentMode {
        /// <summary>
        /// MODE_UNKNOWN is 0, which is the default of any unassigned DeploymentMode.
        /// </summary>
        MODE_UNKNOWN,
        MODE_PRIDALOR,
        MODE_OCS,
        MODE_SAMETIME,
        Inactive,
        Peer,
        Active,
        CORPORATE,
        NONCORPORATE,
        MIXED,
        Unknown = MODE_UNKNOWN,
        UNKNOWN = MODE_UNKNOWN,
        BUSINESS = MODE_PRIDALOR,
        ENTERPRISE = MODE_OCS,
        OPTISTANDARD = MODE_SAMETIME,
        // the Outlook add-in's names
        FreeStanding = MODE_PRIDALOR, CM = MODE_OCS, Xpressions = MODE_SAMETIME
    }
}
