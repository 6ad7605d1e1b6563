/*
 * JSON shape of a contact group. ContactId is an array of id strings under the singular name
 * contactId, and contacts nest these objects in Contact.Groups.
 */
using System;
using Newtonsoft.Json;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class ContactGroup
    {
        
        [JsonProperty(PropertyName = "groupId")]
        public String GroupId { get; set; }
        
        [JsonProperty(PropertyName = "displayName")]
        public String DisplayName { get; set; }
        
        [JsonProperty(PropertyName = "contactId")]
        public String[] ContactId { get; set; }
    }
}
