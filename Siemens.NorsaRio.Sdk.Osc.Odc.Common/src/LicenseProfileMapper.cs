using Siemens.NorsaRio.Sdk.Osc.Delegates.License;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Common
{
   /// <summary>
   /// <para>
   /// This API provides mapping for ODC's license Profile to API LicenseProfile.
   /// This API contains static method which will helps in mapping of ODC's Profiling module to License Profile APIs
   /// </para>
   /// </summary>
   public sealed class LicenseProfileMapper
   {
      /// <summary>
      /// This API returns the License API LicenseProfile.
      /// </summary>
      /// <returns>Returns : 'The concrete LicenseProfile'.</returns>
      public static LicenseProfile mapToAPIObject(OptiClient.RemoteControlObjects.LicenseProfile odcLicenseProfile)
      {
         // The arguments are passed by position, so their order must match the parameter order of
         // the LicenseProfile constructor exactly; swapping two flags would compile without error
         // and silently grant the wrong feature. A null profile throws here.
         return new LicenseProfile(odcLicenseProfile.localCallRecordingAllowed,
                                   odcLicenseProfile.presenceAllowed,
                                   odcLicenseProfile.instantMessagingAllowed,
                                   odcLicenseProfile.adHocConferencingAllowed,
                                   odcLicenseProfile.rulesAllowed,
                                   odcLicenseProfile.meetMeConferenceAllowed,
                                   odcLicenseProfile.webConferenceAllowed,
                                   odcLicenseProfile.chatHistoryAllowed,
                                   odcLicenseProfile.voicemailAllowed,
                                   odcLicenseProfile.voicemailNativeAllowed,
                                   odcLicenseProfile.videoAllowed,
                                   odcLicenseProfile.portalAllowed,
                                   odcLicenseProfile.baseAllowed,
                                   odcLicenseProfile.openConferenceAllowed);
      }
   }
}
