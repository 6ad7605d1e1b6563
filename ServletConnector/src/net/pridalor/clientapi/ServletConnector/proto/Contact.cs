/*
 * JSON shape of a contact exchanged with the server. Each property is bound to a fixed wire name
 * through JsonProperty, and the object nests presence, groups and arrays of merged phone, e-mail
 * and key/value entries.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    /// <summary>
    /// Json.NET matches members by the PropertyName strings, not by the C# names, so renaming a
    /// property is safe but changing a string breaks the mapping.
    /// </summary>
    public class Contact
    {
        [JsonProperty(PropertyName = "contactId")]
        public String ContactId { get; set; }
        
        /// <summary>
        /// The type here is the PresenceState class, not the PresenceState enum nested in
        /// UserPresenceState.
        /// </summary>
        [JsonProperty(PropertyName = "presenceState")]
        public PresenceState PresenceState { get; set; }
        
        [JsonProperty(PropertyName = "firstName")]
        public String FirstName { get; set; }
        
        [JsonProperty(PropertyName = "lastName")]
        public String LastName { get; set; }
        
        [JsonProperty(PropertyName = "displayName")]
        public String DisplayName { get; set; }
        
        [JsonProperty(PropertyName = "businessPhone")]
        public String BusinessPhone { get; set; }
        
        [JsonProperty(PropertyName = "businessPhoneNormalized")]
        public String BusinessPhoneNormalized { get; set; }
        
        [JsonProperty(PropertyName = "homePhone")]
        public String HomePhone { get; set; }
        
        [JsonProperty(PropertyName = "homePhoneNormalized")]
        public String HomePhoneNormalized { get; set; }
        
        [JsonProperty(PropertyName = "mobilePhone")]
        public String MobilePhone { get; set; }
        
        [JsonProperty(PropertyName = "mobilePhoneNormalized")]
        public String MobilePhoneNormalized { get; set; }
        
        [JsonProperty(PropertyName = "videoPhone")]
        public String VideoPhone { get; set; }
        
        [JsonProperty(PropertyName = "videoPhoneNormalized")]
        public String VideoPhoneNormalized { get; set; }
        
        [JsonProperty(PropertyName = "workEmail")]
        public String WorkEmail { get; set; }
        
        [JsonProperty(PropertyName = "homeEmail")]
        public String HomeEmail { get; set; }
        
        [JsonProperty(PropertyName = "fax")]
        public String Fax { get; set; }
        
        /// <summary>
        /// The wire name is all lower case, unlike the camelCase names around it. The same holds
        /// for presenceuid and sourceurl.
        /// </summary>
        [JsonProperty(PropertyName = "imaddress")]
        public String Imaddress { get; set; }
        
        [JsonProperty(PropertyName = "url")]
        public String Url { get; set; }
        
        [JsonProperty(PropertyName = "note")]
        public String Note { get; set; }
        
        [JsonProperty(PropertyName = "company")]
        public String Company { get; set; }
        
        [JsonProperty(PropertyName = "department")]
        public String Department { get; set; }
        
        [JsonProperty(PropertyName = "location")]
        public String Location { get; set; }
        
        [JsonProperty(PropertyName = "building")]
        public String Building { get; set; }
        
        [JsonProperty(PropertyName = "roomNumber")]
        public String RoomNumber { get; set; }
        
        [JsonProperty(PropertyName = "postalCode")]
        public String PostalCode { get; set; }
        
        [JsonProperty(PropertyName = "comment")]
        public String Comment { get; set; }
        
        /// <summary>
        /// Each entry is a whole ContactGroup object, which carries its own contactId array.
        /// </summary>
        [JsonProperty(PropertyName = "groups")]
        public ContactGroup[] Groups { get; set; }
        
        [JsonProperty(PropertyName = "presenceuid")]
        public String Presenceuid { get; set; }
        
        [JsonProperty(PropertyName = "sourceurl")]
        public String Sourceurl { get; set; }

        // Internal attributes

        [JsonProperty(PropertyName = "businessPhone2")]
        public String BusinessPhone2 { get; set; }

        /// <summary>
        /// Nullable, so a missing member stays null instead of becoming false. The same applies to
        /// the nullable members below.
        /// </summary>
        [JsonProperty(PropertyName = "readOnly")]
        public Boolean? ReadOnly { get; set; }

        /// <summary>
        /// The converter reads and writes this enum as text rather than as a number, and a null
        /// value stays null.
        /// </summary>
        [JsonProperty(PropertyName = "contactType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ContactType? ContactType { get; set; }

        [JsonProperty(PropertyName = "mergePriority")]
        public int? MergePriority { get; set; }

        [JsonProperty(PropertyName = "hasPicture")]
        public Boolean? HasPicture { get; set; }

        [JsonProperty(PropertyName = "businessPhone2Normalized")]
        public String BusinessPhone2Normalized { get; set; }

        [JsonProperty(PropertyName = "pictureId")]
        public String PictureId { get; set; }

        /// <summary>
        /// An array of ids under a singular wire name.
        /// </summary>
        [JsonProperty(PropertyName = "mergedContactId")]
        public String[] MergedContactId { get; set; }

        /// <summary>
        /// Typed entries, each with a type, a value and a normalizedValue.
        /// </summary>
        [JsonProperty(PropertyName = "mergedPhoneNumbers")]
        public PhoneProperty[] MergedPhoneNumbers { get; set; }

        [JsonProperty(PropertyName = "mergedEmail")]
        public EmailProperty[] MergedEmail { get; set; }

        [JsonProperty(PropertyName = "mergedImAddresses")]
        public String[] MergedImAddresses { get; set; }

        /// <summary>
        /// Free-form key/value string pairs.
        /// </summary>
        [JsonProperty(PropertyName = "properties")]
        public ContactProperty[] Properties { get; set; }

    }
}
