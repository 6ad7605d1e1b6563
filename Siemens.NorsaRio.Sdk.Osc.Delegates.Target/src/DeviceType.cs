/*
 * Lists device kinds; UNKNOWN and VOICEMAIL alias TYPE_UNKNOWN and TYPE_VOICEMAIL, so UNKNOWN is
 * 0, VOICEMAIL is 5, and each pair compares equal.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{

    public enum DeviceType {
        TYPE_UNKNOWN,
        TYPE_PHONE,
        TYPE_FAX,
        TYPE_SIP,
        TYPE_EMAIL,
        TYPE_VOICEMAIL,
        TYPE_VIRTUAL,
        TYPE_CALLQUEUE,
        TYPE_OSMO,
        FIXED,
        WORKPOINT,
        MOBILE,
        OTHER,
        HOTELING,
        PUBLIC,
        NAMED_DEVICE_LIST,
        BUILT_IN,
        UNKNOWN = TYPE_UNKNOWN,
        VOICEMAIL = TYPE_VOICEMAIL
    }
}
