/*
 * Translates the remote-control license type into the SDK license type by matching FLOATING,
 * NAMED, TYPE1 and TYPE2 case by case. Any other value becomes NONE.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;

using Type = Siemens.NorsaRio.Sdk.Osc.Delegates.License.LicenseType;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Common
{
   public sealed class LicenseTypeMapper
   {
      /// <summary>
      /// This API returns the License API LicenseType.
      /// </summary>
      /// <returns>Returns : 'The concrete LicenseType'.</returns>
      public static Type mapToAPIObject(OptiClient.RemoteControlObjects.LicenseType odcLicenseType)
      {
         Type apiLicenseType;
         switch (odcLicenseType)
         {
            case OptiClient.RemoteControlObjects.LicenseType.FLOATING:
               apiLicenseType = Delegates.License.LicenseType.FLOATING;
               break;
            case OptiClient.RemoteControlObjects.LicenseType.NAMED:
               apiLicenseType = Delegates.License.LicenseType.NAMED;
               break;
            case OptiClient.RemoteControlObjects.LicenseType.TYPE1:
               apiLicenseType = Delegates.License.LicenseType.TYPE1;
               break;
            case OptiClient.RemoteControlObjects.LicenseType.TYPE2:
               apiLicenseType = Delegates.License.LicenseType.TYPE2;
               break;
            // Any value without its own case maps to NONE instead of throwing.
            default:
               apiLicenseType = Delegates.License.LicenseType.NONE;
               break;
         }
         return apiLicenseType;
      }
   }
}
