/*
 * Converts the Windows-layer LAN adapter array into the lifecycle API's LANAdapter array, keeping
 * one element per input in the same order. Each adapter's protocol version is translated value by
 * value from one enum to the other. A null input array yields an empty array, never null.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Windows;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Common
{
   public class LANAdapterMapper
   {
      /// <summary>
      /// This API returns the array of LANAdapter.
      /// </summary>
      /// <param name="adapters">This parameter is the array of LanAdapter in Windows library.</param>
      /// <returns>Returns : 'The array of Concrete LANAdapter'.</returns>
      public static Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.LANAdapter[] mapToAPIObject(Siemens.NorsaRio.Sdk.Osc.Windows.LANAdapter[] adapters)
      {
         if (adapters != null)
         {
            var apiAdapters = new Delegates.Lifecycle.LANAdapter[adapters.Length];
            for (int i = 0; i < adapters.Length; i++)
            {
               // Starts at UNKNOWN so that any Windows protocol value other than IPv4 or IPv6
               // comes out as UNKNOWN.
               var version = Delegates.Lifecycle.LANAdapter.ProtocolVersion.UNKNOWN;
               switch (adapters[i].getProtocolVersion())
               {
                  case Windows.LANAdapter.ProtocolVersion.IPv4:
                     version = Delegates.Lifecycle.LANAdapter.ProtocolVersion.IPv4;
                     break;
                  case Windows.LANAdapter.ProtocolVersion.IPv6:
                     version = Delegates.Lifecycle.LANAdapter.ProtocolVersion.IPv6;
                     break;
               }

               apiAdapters[i] = new Delegates.Lifecycle.LANAdapter(adapters[i].getAdapterName(), adapters[i].getAdapterType(), adapters[i].getIpAddress(), version);
            }
            return apiAdapters;
         }
         else
         {
            // Callers get an empty array for null input and can loop over the result without a
            // null check.
            return new Delegates.Lifecycle.LANAdapter[0];
         }
      }
   }
}
