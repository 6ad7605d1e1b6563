/*
 * A typed e-mail entry of the kind held in Contact.MergedEmail, made up of a category and the
 * address string.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{

    public class EmailProperty
    {
        [JsonProperty(PropertyName = "type")]
        public EmailPropertyType Type { get; set; }
        
        [JsonProperty(PropertyName = "value")]
        public String Value { get; set; }

        /// <summary>
        /// EnumMember gives the upper-case wire text BUSINESS or HOME, which a StringEnumConverter
        /// uses. The Type property carries no converter attribute of its own, so its form depends
        /// on the serializer settings in use.
        /// </summary>
        public enum EmailPropertyType
        {
            [EnumMember(Value = "BUSINESS")]
            Business, 
            [EnumMember(Value = "HOME")]
            Home
        };

    }
}
