using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Common
{
   /// <summary>
   /// The PropertyMapper class is used to map the properties of ODC to the properties of the interface API and vice versa.
   /// </summary>
   public sealed class PropertyMapper
   {
      /// <summary>
      /// This variable refers to single instance of PropertyMapper.
      /// </summary>
      private static readonly PropertyMapper INSTANCE = new PropertyMapper();


      /// <summary>
      /// This variable refers to Log Dispatcher used by PropertyMapper to dispatch logs.
      /// </summary>
      private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;

      /// <summary>
      /// This is a private (singleton) constructor of PropertyMapper class.
      /// </summary>
      private PropertyMapper()
      {
      }

      /// <summary>
      /// This API returns the instance of PorpertyMapper.
      /// </summary>
      /// <returns>Returns : 'instance of PropertyMapper'.</returns>
      public static PropertyMapper getInstance()
      {
         return INSTANCE;
      }

      /// <summary>
      /// This API converts ODC Properties to API Properties.
      /// </summary>
      /// <param name="odcProperty">This parameter is the ODC Properties.</param>
      /// <returns>Returns : The API properties converted from ODC properties.</returns>
      public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Property mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.Property odcProperty)
      {
         // The key and value are handed over unchanged; a null element in the array would throw
         // here.
         return new Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Property(odcProperty.key, odcProperty.value);
      }

      /// <summary>
      /// This API converts ODC Properties to API Properties.
      /// </summary>
      /// <param name="odcProperties">This parameter is the array of ODC Properties.</param>
      /// <returns>Returns : The array of API Properties converted from ODC Properties.</returns>
      public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Property[] mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.Property[] odcProperties)
      {
         // A null input array yields an empty array rather than null, so callers can iterate the
         // result without a null check.
         if (null != odcProperties)
         {
            int size = odcProperties.Length;
            // The output keeps the length and order of the input, one API property for each ODC
            // property at the same index.
            var apiProperties = new Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Property[size];
            for (int i = 0; i < size; i++)
            {
               apiProperties[i] = this.mapToAPIObject(odcProperties[i]);
            }
            return apiProperties;
         }
         else
         {
            return new Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Property[0];
         }
      }

      /// <summary>
      /// This API converts API Properties to ODC Properties.
      /// </summary>
      /// <param name="apiProperty">This parameter is the API properties.</param>
      /// <returns>Returns : The ODC properties converted from API properties.</returns>
      public Siemens.OptiClient.RemoteControlObjects.Property mapToODCObject(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Property apiProperty)
      {
         // The reverse mapping keeps the key and value pair intact, so mapping to ODC and then
         // back gives the same key and value.
         return new Siemens.OptiClient.RemoteControlObjects.Property() { key = apiProperty.getKey(), value = apiProperty.getValue() };
      }

      /// <summary>
      /// This API converts API Properties to ODC Properties.
      /// </summary>
      /// <param name="apiProperties">This parameter is the array of API Properties.</param>
      /// <returns>Returns : The array of ODC Properties converted from API Properties.</returns>
      public Siemens.OptiClient.RemoteControlObjects.Property[] mapToODCObject(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Property[] apiProperties)
      {
         // As with the other direction, null maps to an empty array and never to null.
         if (null != apiProperties)
         {
            int size = apiProperties.Length;
            var odcProperties = new Siemens.OptiClient.RemoteControlObjects.Property[size];
            for (int i = 0; i < size; i++)
            {
               odcProperties[i] = this.mapToODCObject(apiProperties[i]);
            }
            return odcProperties;
         }
         else
         {
            return new Siemens.OptiClient.RemoteControlObjects.Property[0];
         }
      }
   }
}
