/*
 * A typed phone entry of the kind held in Contact.MergedPhoneNumbers, pairing a category with both
 * the raw and the normalized number text.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class PhoneProperty
    {
        
        [JsonProperty(PropertyName = "type")]
        public PhonePropertyType Type { get; set; }
        
        [JsonProperty(PropertyName = "value")]
        public String Value { get; set; }
        
        /// <summary>
        /// Sent separately under normalizedValue, in parallel to the per-kind xxxNormalized pairs
        /// on Contact.
        /// </summary>
        [JsonProperty(PropertyName = "normalizedValue")]
        public String NormalizedValue { get; set; }

        /// <summary>
        /// The wire texts are BUSINESS, MOBILE, PRIVATE and VIDEO through EnumMember, which applies
        /// where a StringEnumConverter is used. The Type property has no converter attribute
        /// itself.
        /// </summary>
        public enum PhonePropertyType
        {
            [EnumMember(Value = "BUSINESS")]
            Business, 
            [EnumMember(Value = "MOBILE")]
            Mobile, 
            [EnumMember(Value = "PRIVATE")]
            Private, 
            [EnumMember(Value = "VIDEO")]
            Video
        };

    }
}
