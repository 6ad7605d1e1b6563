/*
 * Converts indicator records from the remote-control object model into SDK IndicatorInfo objects,
 * copying id, status text and tooltip text. The array overload maps each element through the
 * single overload.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    internal sealed class IndicatorInfoMapper
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        internal static IndicatorInfo mapToAPIObject(Indicator odcIndicator)
        {
            return new IndicatorInfo(odcIndicator.id, odcIndicator.statusText, odcIndicator.tooltipText);
        }

        internal static IndicatorInfo[] mapToAPIObject(Indicator[] odcIndicators)
        {
            // A null array gives an empty array; otherwise the result keeps the input's length and
            // order.
            if (odcIndicators != null)
            {
                int size = odcIndicators.GetLength(0);
                IndicatorInfo[] indicatorInfos = new IndicatorInfo[size];
                for (int i = 0; i < size; i++)
                {
                    indicatorInfos[i] = mapToAPIObject(odcIndicators[i]);
                }

                return indicatorInfos;
            }
            else
            {
                return new IndicatorInfo[0];
            }
        }
    }
}
