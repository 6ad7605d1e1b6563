/*
 * Turns a feature name taken from a remote property key into the CallFeature enum, returning
 * CallFeature.NONE for any text it does not know.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.BCom;
using SOD = Siemens.NorsaRio.Sdk.Osc.Delegates.BCom;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.BCom
{
    internal class CallFeatureMapper
    {
        /// <summary>
        /// Matching is exact and case-sensitive, so "HOLD" gives HOLD but "Hold" gives NONE. A null
        /// string matches no case and also gives NONE.
        /// </summary>
        internal static CallFeature mapCallFeature(string featureText)
        {
            // NONE is the fallback that FeaturesPermittedMapper filters out of its result.
            CallFeature resultValue = CallFeature.NONE;
            switch (featureText)
            {
                case "ADDCALLBACK":
                    resultValue = CallFeature.ADDCALLBACK;
                    break;
                case "ALTERNATE":
                    resultValue = CallFeature.ALTERNATE;
                    break;
                case "ANSWER":
                    resultValue = CallFeature.ANSWER;
                    break;	
                case "DEFLECT":
                    resultValue = CallFeature.DEFLECT;
                    break;
                case "DEFLECTONS":
                    resultValue = CallFeature.DEFLECTONS;
                    break;
                case "DROP":
                    resultValue = CallFeature.DROP;
                    break;
                case "HOLD":
                    resultValue = CallFeature.HOLD;
                    break;
                case "RETRIEVE":
                    resultValue = CallFeature.RETRIEVE;
                    break;
                case "TRANSFER":
                    resultValue = CallFeature.TRANSFER;
                    break;
                case "TRANSFERONS":
                    resultValue = CallFeature.TRANSFERONS;
                    break;
                default:
                    break;
            }
            return resultValue;
        }

    }
}
