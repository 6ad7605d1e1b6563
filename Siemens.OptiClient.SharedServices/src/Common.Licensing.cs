/*
 * Maps a feature id to the license keys that can enable it. When the CheckProfiles setting reads
 * 1, ids under the DeviceFeatures prefix are first folded into one id, then a switch picks one or
 * more keys, with NoLicense for any id it does not list. Otherwise the three OSC profile names are
 * returned whatever the feature id is. The mapper also names LicenseServiceProvider as the
 * provider type.
 */
using System;
using System.Collections.Generic;
using Siemens.Platform.Licensing;
using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.SharedServices
{
    internal class LicenseMapper : ILicenseMapper
    {
        public string[] GetLicenseKeys(string featureId)
        {
            List<string> ret = new List<string>();
            // The second argument is also 1, and any value other than 1 turns profile checking off
            // and takes the branch that returns the profile names.
            bool checkProfiles = Registry.ReadInt32("CheckProfiles", 1) == 1;
            if (checkProfiles)
            {
                // Every id under the DeviceFeatures prefix shares the base id's FreeLicense,
                // except VoiceRecording and CallForwarding, which are left intact so they reach
                // their own cases. For example, the prefix followed by .Foo becomes the bare
                // prefix. A null featureId throws here, since StartsWith is called on it.
                if (featureId.StartsWith("Siemens.Communication.DeviceFeatures") &&
                    featureId != "Siemens.Communication.DeviceFeatures.VoiceRecording" &&
                    featureId != "Siemens.Communication.DeviceFeatures.CallForwarding")
                {
                    featureId = "Siemens.Communication.DeviceFeatures";
                }

                // Matching is exact and case-sensitive, so an id that differs only in case or
                // carries an extra suffix falls through to the default.
                switch (featureId)
                {
                    // service is an essential feature and has no license itself
                    case "Siemens.Communication.BComServiceProvider.ServiceProvider":
                    case "Siemens.Communication.DeviceFeatures":
                    case "Siemens.Communication.SipServiceProvider.ServiceProvider":
                    case "Siemens.Communication.SipServiceProvider.ServiceProvider.DeviceFeatures":
                    case "Siemens.Communication.SipServiceProvider.ServiceProvider.Video":
                    case "Siemens.Communication.VirtualSipServiceProvider.VirtualServiceProvider":
                    case "Siemens.Communication.VirtualSipServiceProvider.VirtualServiceProvider.DeviceFeatures":
                    case "Siemens.Communication.VirtualSipServiceProvider.VirtualServiceProvider.Video":
                    case "Siemens.Communication.WebClientServiceProvider.ServiceProvider":
                        ret.Add("FreeLicense");
                        break;
                    // service and plugin peer each own a license in this case
                    case "Siemens.Communication.DeviceFeatures.VoiceRecording":
                        ret.Add("PID_LocalCallRecording");
                        break;
                    case "Siemens.OptiClient.SharedServicesProvider.PresenceService":
                        ret.Add("PID_Presence");
                        break;
                    case "Siemens.OptiClient.XmpProvider.XmpProvider":
                    case "Siemens.OptiClient.OcsProvider.OcsProvider":
                        ret.Add("PID_InstantMessaging");
                        break;
                    case "Siemens.OptiClient.ConferenceService.AdHocConference":
                        ret.Add("PID_AdHocConference");
                        break;
                    case "Siemens.OptiClient.ConferenceService.MeetMeConference":
                        ret.Add("PID_MeetMeConference");
                        break;
                    case "Siemens.OptiClient.ConferenceService.WebConference":
                        ret.Add("PID_WebConference");
                        break;
                    case "Siemens.OptiClient.Rules":
                    case "Siemens.OptiClient.SharedServices.TellMeWhenService":
                        // The returned array holds one entry per key added, so this group yields
                        // two keys and the next group yields three.
                        ret.Add("PID_Professional");
                        ret.Add("PID_Team");
                        break;
                    case "Siemens.OptiClient.SharedServices.UserDeviceService":
                    case "Siemens.OptiClient.Forms.PredefinedColorScheme":
                    case "Siemens.OptiClient.Forms.AdditionalColorScheme":
                    case "Siemens.OptiClient.Forms.Branding":
                    case "Siemens.OptiClient.ContactListManagement":
                    case "Siemens.OptiClient.ContactListManagementLocal":
                        ret.Add("PID_Essential");
                        ret.Add("PID_Professional");
                        ret.Add("PID_Team");
                        break;
                    case "Siemens.Communication.DeviceFeatures.CallForwarding":
                        // CallForwarding ends with NoLicense just as an unlisted id would; its
                        // case is reached only because the prefix rule above lets it through
                        // unchanged.
                        ret.Add("NoLicense");
                        break;
                    // The OSC profile names map onto their PID keys; these are the same names the
                    // else branch returns.
                    case "OSC_Essential":
                        ret.Add("PID_Essential");
                        break;
                    case "OSC_Professional":
                        ret.Add("PID_Professional");
                        break;
                    case "OSC_Team":
                        ret.Add("PID_Team");
                        break;
                    default:
                        ret.Add("NoLicense");
                        break;
                }
            }
            else
            {
                // With checking off, these three names come back for any featureId, null included,
                // because featureId is not read on this path.
                ret.Add("OSC_Essential");
                ret.Add("OSC_Professional");
                ret.Add("OSC_Team");
            }

            return ret.ToArray();
        }

        public Type LicenseServiceProviderType
        {
            get { return typeof (LicenseServiceProvider); }
        }
    }
}
