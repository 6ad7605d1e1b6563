/*
 * Derives the list of permitted call features from remote key/value properties. A property counts
 * when its value is "true" in any letter case and its key names a known feature.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.BCom;
using System.Collections.Generic;
using SOR = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.BCom
{
    internal class FeaturesPermittedMapper
    {
        /// <summary>
        /// A null array gives an empty list. For keys HOLD="True", DROP="false" and FOO="true",
        /// only HOLD is returned. Input order is kept, and a repeated key is added again.
        /// </summary>
        internal static List<CallFeature> mapFeaturesPermitted(SOR.Property[] properties)
        {
            List<CallFeature> result = new List<CallFeature>();
            if(properties != null)
            {
                CallFeature cf;
                foreach (var property in properties)
                {
                    if (property.value.ToLower() == "true")
                    {
                        cf = CallFeatureMapper.mapCallFeature(property.key);
                        // Keys that CallFeatureMapper does not recognise come back as NONE and are
                        // skipped.
                        if (cf != CallFeature.NONE)
                        {
                            result.Add(cf);
                        }
                    }
                }
            }
            return result;
        }
    }
}
