namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    /// <summary>
    /// The license the client reports for a product. NONE is the first member and therefore the
    /// default value.
    /// </summary>
    public enum LicenseType
    {
        NONE, // no license
        UNKNOWN, // the client could not tell the license
        OSC_UNDEFINED, // the client has no license defined for the product
        FLOATING, // floating license
        NAMED, // named-user license
        TYPE1, // license type 1
        TYPE2, // license type 2
        ESSENTIAL, // essential tier
        PROFESSIONAL, // professional tier
        ENTERPRISE, // enterprise tier, allows every feature
        PERSONAL, // personal tier, allows only essential features
        TEAM, // team license
        OPTIUNITE_TEAM, // OptiUnite team license
        CAP_COLLABORATION, // collaboration capability
        CAP_UNIFIED_COMMUNICATION, // unified-communication capability
        VOICE_OR_VIDEO, // voice or video capability
        LICENSE_TYPE_COLLABORATION, // Office integration with collaboration only
        LICENSE_TYPE_OFFICE_UNLICENSED // Office integration without a license
    }
}
