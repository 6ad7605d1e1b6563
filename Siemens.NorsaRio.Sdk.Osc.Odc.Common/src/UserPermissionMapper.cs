using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Common
{
   /// <summary>
   /// Maps the client's feature permission names to the API Feature values and builds a list with
   /// one entry for every API feature.
   /// </summary>
   public sealed class UserPermissionMapper
   {

      /// <summary>
      /// This API returns the mapping between odc permission and api permission.
      /// </summary>
      /// <param name="odcFeatureName">reference to odc permission name.</param>
      /// <returns>Returns : The corresponding API permission.</returns>
      public static Feature getAPIFeature(String odcFeatureName)
      {
         Feature apiFeature = Feature.NONE;
         // Names are compared without regard to case, so "PID_Video" and "pid_video" both give
         // VIDEO. A null name throws here.
         string lowerODCFeatureName = odcFeatureName.ToLowerInvariant();
         if (lowerODCFeatureName.Equals("pid_adhocconference"))
         {
            apiFeature = Feature.CONFERENCE;
            return apiFeature;
         }
         else if (lowerODCFeatureName.Equals("pid_localcallrecording"))
         {
            apiFeature = Feature.CALL_RECORDING;
            return apiFeature;
         }
         else if (lowerODCFeatureName.Equals("pid_instantmessaging"))
         {
            apiFeature = Feature.IM;
            return apiFeature;
         }
         else if (lowerODCFeatureName.Equals("pid_meetmeconference"))
         {
            apiFeature = Feature.MEETME;
            return apiFeature;
         }
         else if (lowerODCFeatureName.Equals("pid_presence"))
         {
            apiFeature = Feature.PRESENCE;
            return apiFeature;
         }
         else if (lowerODCFeatureName.Equals("pid_rules"))
         {
            apiFeature = Feature.RULES;
            return apiFeature;
         }
         else if (lowerODCFeatureName.Equals("pid_video"))
         {
            apiFeature = Feature.VIDEO;
            return apiFeature;
         }
         else if (lowerODCFeatureName.Equals("pid_voicemail"))
         {
            apiFeature = Feature.VOICEMAIL;
            return apiFeature;
         }
         else if (lowerODCFeatureName.Equals("pid_webconference"))
         {
            apiFeature = Feature.WEB_CONFERENCE;
            return apiFeature;
         }
         else if (lowerODCFeatureName.Equals("pid_xressions"))
         {
            // The text compared is "pid_xressions" exactly; only that spelling maps to XPRESSIONS.
            apiFeature = Feature.XPRESSIONS;
            return apiFeature;
         }
         else if (lowerODCFeatureName.Equals("pid_openconference"))
         {
            apiFeature = Feature.OPENCONFERENCE;
            return apiFeature;
         }
         else if (lowerODCFeatureName.Equals("pid_managecalendarappointments"))
         {
            apiFeature = Feature.MANAGE_CALENDAR;
            return apiFeature;
         }
         // An unrecognised name maps to Feature.NONE.
         return apiFeature;
      }

      /// <summary>
      /// This API returns the status of odc permission.
      /// </summary>
      /// <param name="apiFeature">reference to api permission .</param>
      /// <param name="odcUserPermissions">reference to odc permission .</param>
      /// <returns>Returns : The status of odc permission.</returns>
      public static bool getFeatureStatus(Feature apiFeature, OptiClient.RemoteControlObjects.UserPermission[] odcUserPermissions)
      {
         bool allowed = false;
         if (odcUserPermissions != null)
         {
            for (int i = 0; i < odcUserPermissions.Length; i++)
            {

               // The first permission that maps to the feature decides the result, and later
               // duplicates are ignored. A feature that is absent counts as not allowed.
               if (apiFeature == getAPIFeature(odcUserPermissions[i].feature))
               {
                  allowed = odcUserPermissions[i].allowed;
                  break;
               }
            }
         }
         return allowed;
      }



      /// <summary>
      /// This API maps the ODC API UserPermission to License API UserPermission.
      /// </summary>
      /// <param name="odcUserPermissions">This odcUserPermissions is an ODC user permission to be mapped to API user permission.</param>
      /// <returns>Returns : The corresponding API User Permissions.</returns>
      public static UserPermission[] mapToAPIObject(OptiClient.RemoteControlObjects.UserPermission[] odcUserPermissions)
      {

         int count = 0;
         bool status = false;
         UserPermission[] apiUserPermissions = null;

         if (odcUserPermissions != null)
         {
            // The length is the number of Feature values minus one for NONE, so this relies on
            // NONE being defined exactly once.
            apiUserPermissions = new UserPermission[Enum.GetValues(typeof(Feature)).Length - 1];

            foreach (Feature apiFeature in Enum.GetValues(typeof(Feature)))
            {
               if (apiFeature != Feature.NONE)
               {
                  status = getFeatureStatus(apiFeature, odcUserPermissions);
                  apiUserPermissions[count++] = new UserPermission(apiFeature, status);
               }
            }
         }

         // A null input gives null here, unlike the property and adapter mappers, which give an
         // empty array.
         return apiUserPermissions;
      }
   }
}
