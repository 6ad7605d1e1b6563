/*
 * Lists device subtypes; the members from NONE onward are aliases that reuse an earlier value, for
 * example MOBILE equals SUBTYPE_MOBILE, which is 6, so both names compare equal.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{

    public enum DeviceSubType {
        SUBTYPE_UNKNOWN,
        SUBTYPE_CELLPHONE,
        SUBTYPE_CONFERENCEROOM,
        SUBTYPE_HOMEPHONE,
        SUBTYPE_OFFICEPHONE,
        SUBTYPE_PC,
        SUBTYPE_MOBILE,
        SUBTYPE_MOBILECELLULAR,
        SUBTYPE_AUTOPILOT,
        USERDEFINED,
        AUTO_ANSWER,
        FORWARDED,
        LOCAL,
        PHONE,
        RECENT_FORWARDING,
        DECTAPP,
        UNIFIED,
        NONE = SUBTYPE_UNKNOWN,
        MOBILE = SUBTYPE_MOBILE,
        AUTOPILOT = SUBTYPE_AUTOPILOT,
        CALL_FORWARD_DESTINATION = FORWARDED,
        ENDPOINT = LOCAL,
        PHONE_NUMBER = PHONE
    }
}
