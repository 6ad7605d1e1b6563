/*
 * Holds the data of one call connection exactly as passed to the constructor: its id, the calling,
 * called and diverting parties, the permitted call features and extra properties. Getters return
 * the stored references as they are, with nothing copied or checked. ToString renders every field
 * as tag-delimited text and writes NULL for any field that is null.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using System.Collections.Generic;
using System.Text;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.BCom
{
    public class Connection
    {
        private string connectionId;
        private CallParty callingParty;
        private CallParty calledParty;
        private CallParty divertingParty;
        private List<CallFeature> features;
        private Property[] properties;

        /// <summary>
        /// Parameters come in the order called party, then calling party, which differs from the
        /// field order; passing them the other way round swaps the two parties in every getter and
        /// in ToString.
        /// </summary>
        public Connection(string connectionId, CallParty calledParty, CallParty callingParty, CallParty divertingParty, List<CallFeature> features, Property[] properties)
        {
            this.connectionId = connectionId;
            this.callingParty = callingParty;
            this.calledParty = calledParty;
            this.divertingParty = divertingParty;
            this.features = features;
            this.properties = properties;
        }

        public CallParty getCalledParty()
        {
            return this.calledParty;
        }

        public CallParty getCallingParty()
        {
            return this.callingParty;
        }

        public CallParty getDivertingParty()
        {
            return this.divertingParty;
        }

        public string getConnectionId()
        {
            return connectionId;
        }

        public Property[] getProperties()
        {
            return this.properties;
        }

        /// <summary>
        /// Returns the same list object given to the constructor, so changes a caller makes to it
        /// are seen by this connection and by its ToString.
        /// </summary>
        public List<CallFeature> getFeaturesPermitted()
        {
            return this.features;
        }

        public override string ToString()
        {
            StringBuilder bld = new StringBuilder();

            bld.Append("\n<Connection>\n");

            bld.Append("<ConnectionId>\n");

            // Unlike the party sections, a non-null id is written with no newline after it, so the
            // closing tag follows on the same line; a null id writes NULL and a newline.
            if (this.connectionId != null)
            {
                bld.Append(this.connectionId);
            }
            else
            {
                bld.Append("NULL\n");
            }

            bld.Append("</ConnectionId>\n");

            bld.Append("<CalledParty>\n");

            if (this.calledParty != null)
            {
                // The party's own ToString output is inserted unchanged between the tags.
                bld.Append(this.calledParty.ToString());
            }
            else
            {
                bld.Append("NULL\n");
            }

            bld.Append("</CalledParty>\n");

            bld.Append("<CallingParty>\n");

            if (this.callingParty != null)
            {
                bld.Append(this.callingParty.ToString());
            }
            else
            {
                bld.Append("NULL\n");
            }

            bld.Append("</CallingParty>\n");

            bld.Append("<DivertingParty>\n");

            if (this.divertingParty != null)
            {
                bld.Append(this.divertingParty.ToString());
            }
            else
            {
                bld.Append("NULL\n");
            }

            bld.Append("</DivertingParty>\n");

            bld.Append("<FeaturesPermitted>");

            if (this.features != null)
            {
                int featuresMaxIndex = features.Count;
                int featureIndex = 0;
                foreach (CallFeature feature in features)
                {

                    bld.Append(feature.ToString());
                    // A comma and space follow every feature but the last: for [HOLD, DROP], index
                    // 0 is below 1 so HOLD gets a separator, then DROP at index 1 gets none,
                    // giving HOLD, DROP.
                    if (featureIndex < (featuresMaxIndex - 1))
                    {
                        bld.Append(", ");
                    }
                    featureIndex++;
                }
            }
            else
            {
                // A null list writes NULL, while an empty list writes nothing between the tags, so
                // the two cases stay distinguishable.
                bld.Append("NULL");
            }

            bld.Append("</FeaturesPermitted>\n");

            bld.Append("<Properties>");

            if (this.properties != null)
            {
                int propertiesMaxIndex = properties.Length;
                int propertyIndex = 0;
                foreach (Property property in properties)
                {

                    // Same separator rule as for features, with each property's own ToString
                    // supplying its text.
                    bld.Append(property.ToString());
                    if (propertyIndex < (propertiesMaxIndex - 1))
                    {
                        bld.Append(", ");
                    }
                    propertyIndex++;
                }
            }
            else
            {
                bld.Append("NULL");
            }

            bld.Append("</Properties>\n");
            bld.Append("</Connection>\n");
            return bld.ToString();
        }
    }
}
