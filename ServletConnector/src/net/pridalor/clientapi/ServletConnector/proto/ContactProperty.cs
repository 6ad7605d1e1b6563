/*
 * A single key/value string pair. Contact.Properties carries an array of these.
 */
using System;
using Newtonsoft.Json;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class ContactProperty
    {

        [JsonProperty(PropertyName = "key")]
        public String Key { get; set; }

        [JsonProperty(PropertyName = "value")]
        public String Value { get; set; }
    }
}
