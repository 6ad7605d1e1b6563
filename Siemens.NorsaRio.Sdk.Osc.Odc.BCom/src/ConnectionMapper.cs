/*
 * Builds an SDK Connection from a remote ConnectionEvent. It copies the connection id and converts
 * the called, calling and diverted-from parties, the permitted features and the properties.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.BCom;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
using System.Collections.Generic;
using SOR = Siemens.OptiClient.RemoteControlObjects;
using SOD = Siemens.NorsaRio.Sdk.Osc.Delegates.BCom;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.BCom
{
    internal class ConnectionMapper
    {
        /// <summary>
        /// A null event returns null. A null part of the event leaves the matching constructor
        /// argument null, not empty.
        /// </summary>
        internal static SOD.Connection map(SOR.ConnectionEvent evt)
        {
            CallParty called = null;
            CallParty calling = null;
            CallParty divertedFrom = null;
            Connection result = null;
            List<CallFeature> featuresPermitted = null;
            Property[] apiProperties = null;
            if (evt != null)
            {
                if (evt.called != null)
                {
                    // Each party copies number, name and userID unchanged.
                    called = new CallParty(evt.called.number, evt.called.name, evt.called.userID);
                }
                if (evt.calling != null)
                {
                    calling = new CallParty(evt.calling.number, evt.calling.name, evt.calling.userID);	
                }
                if (evt.divertedFrom != null)
                {
                    divertedFrom = new CallParty(evt.divertedFrom.number, evt.divertedFrom.name, evt.divertedFrom.userID);
                }
                if(evt.features != null)
                {
                    // Features arrive as key/value properties, and only known feature keys whose
                    // value is "true" survive.
                    featuresPermitted = FeaturesPermittedMapper.mapFeaturesPermitted(evt.features);
                }
                if (evt.properties != null)
                {
                    // Generic properties go through the shared PropertyMapper instance.
                    apiProperties = PropertyMapper.getInstance().mapToAPIObject(evt.properties);
                }
                result = new Connection(evt.connectionId, called, calling, divertedFrom, featuresPermitted, apiProperties);
            }
            return result;
        }

    }
}
