/*
 * Callback contract that receives a list of presence filter strings.
 */
using System.Collections.Generic;
namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public interface IPresenceFilter
    {
        void onPresenceFilter(List<string> presenceFilters);
    }
}
