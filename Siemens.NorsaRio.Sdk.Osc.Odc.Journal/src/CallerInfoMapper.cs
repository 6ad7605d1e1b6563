namespace Siemens.NorsaRio.Sdk.Osc.Odc.Journal
{
    using Siemens.OptiClient.RemoteControlObjects;

    /// <summary>
    /// Representing a CallerInfoMapper class
    /// </summary>
    public class CallerInfoMapper
    {
        /// <summary>
        /// Map to API object
        /// </summary>
        /// <param name="odcCallerInfo">odc caller info</param>
        /// <returns>Siemens caller info</returns>
        internal static Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallerInfo mapToAPIObject(CallerInfo odcCallerInfo)
        {
            // The input must not be null, because its fields are read directly; the array overload
            // below is the one that handles a null input.
            return new Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallerInfo(odcCallerInfo.displayName, odcCallerInfo.refID);
        }

        /// <summary>
        /// Map to API object
        /// </summary>
        /// <param name="odcCallerInfos">odc caller infos</param>
        /// <returns>Siemens caller info</returns>
        internal static Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallerInfo[] mapToAPIObject(CallerInfo[] odcCallerInfos)
        {
            // A null array from the client becomes an empty array, so callers can always iterate
            // over the result without a null check.
            if (odcCallerInfos != null)
            {
                int length = odcCallerInfos.GetLength(0);
                Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallerInfo[] res = new Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallerInfo[length];
                for (int i = 0; i < length; ++i)
                {
                    // Each element is mapped one by one, so the result has the same length and
                    // order as the input.
                    res[i] = mapToAPIObject(odcCallerInfos[i]);
                }
                return res;
            }
            else
            {
                return new Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.CallerInfo[0];
            }
        }
    }
}
