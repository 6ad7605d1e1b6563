/*
 * Search criteria sent as JSON. Each criterion is an optional string, or a string array for Name
 * and ConnectorIds, and ToString renders them for logging.
 */
using System;
using Newtonsoft.Json;
using System.Text;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{

    public class SearchFilter
    {

        [JsonProperty(PropertyName = "name")]
        public String[] Name { get; set; }

        [JsonProperty(PropertyName = "phoneNumber")]
        public String PhoneNumber { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public String UserId { get; set; }

        [JsonProperty(PropertyName = "imAddress")]
        public String ImAddress { get; set; }

        /// <summary>
        /// A string rather than a number, so it is sent in the JSON as a quoted value.
        /// </summary>
        [JsonProperty(PropertyName = "limit")]
        public String Limit { get; set; }

        [JsonProperty(PropertyName = "department")]
        public String Department { get; set; }

        [JsonProperty(PropertyName = "company")]
        public String Company { get; set; }

        [JsonProperty(PropertyName = "firstName")]
        public String FirstName { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public String LastName { get; set; }

        [JsonProperty(PropertyName = "mail")]
        public String Mail { get; set; }

        [JsonProperty(PropertyName = "location")]
        public String Location { get; set; }

        /// <summary>
        /// Nullable, so an unset filter stays null rather than false.
        /// </summary>
        [JsonProperty(PropertyName = "lookup")]
        public Boolean? Lookup { get; set; }

        /// <summary>
        /// An array, so several connector ids can be given in one filter.
        /// </summary>
        [JsonProperty(PropertyName = "connectorIds")]
        public String[] ConnectorIds { get; set; }

        /// <summary>
        /// Produces tab-separated "Label:value" pairs. A null string appends nothing, so
        /// PhoneNumber null gives "PhoneNumber:\t". Lookup true gives "Lookup:True", and a null
        /// Lookup gives "Lookup:\t".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Name:").Append(Name).Append("\t");
            sb.Append("PhoneNumber:").Append(PhoneNumber).Append("\t");
            sb.Append("UserId:").Append(UserId).Append("\t");
            sb.Append("ImAddress:").Append(ImAddress).Append("\t");
            sb.Append("Limit:").Append(Limit).Append("\t");
            sb.Append("Department:").Append(Department).Append("\t");
            sb.Append("Company:").Append(Company).Append("\t");
            sb.Append("FirstName:").Append(FirstName).Append("\t");
            sb.Append("LastName:").Append(LastName).Append("\t");
            sb.Append("Mail:").Append(Mail).Append("\t");
            sb.Append("Location:").Append(Location).Append("\t");
            sb.Append("Lookup:").Append(Lookup).Append("\t");            
            // ConnectorIds comes last with no trailing tab. A null array gives
            // "ConnectorIds:null", ["a","b"] gives "ConnectorIds: a b", and an empty array gives
            // "ConnectorIds:".
            sb.Append("ConnectorIds:");
            if (ConnectorIds == null)
                sb.Append("null");
            else
                foreach (String connectorId in ConnectorIds)
                {
                    sb.Append(" ").Append(connectorId);
                }
            return sb.ToString();
        }

    }

}
