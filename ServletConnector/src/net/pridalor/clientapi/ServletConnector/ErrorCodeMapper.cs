/*
 * Builds a case-insensitive map once, in the static constructor, from keys of the form
 * "_error.<Area>-<Rest>_" to ErrorCode members. A member is included when its name starts with one
 * of the Areas prefixes. GetErrorCode turns a key back into its member, or returns null when no
 * key matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    public static class ErrorCodeMapper
    {
        private static readonly string[] Areas = {"CallControl", "Conference", "Contacts", "Global", "IM", "Journal", "Rules", "Team", "User", "Voicemail"};
        
        /// <summary>
        /// Add throws on a duplicate key, and case is ignored, so two members whose keys differ
        /// only in case would make the type initializer fail on first use.
        /// </summary>
        private static readonly Dictionary<string, Enum> ErrorCodeDictionary = new Dictionary<string, Enum>(StringComparer.InvariantCultureIgnoreCase);

        static ErrorCodeMapper()
        {
            foreach (var errorCode in (ErrorCode[])Enum.GetValues(typeof(ErrorCode)))
            {
                var errorCodeName = errorCode.ToString();
                foreach (var area in Areas)
                {
                    if (IsArea(area, errorCodeName))
                    {
                        ErrorCodeDictionary.Add(GetErrorKey(errorCodeName, area), errorCode);
                    }
                }
            }
        }

        private static bool IsArea(string area, string errorCodeName)
        {
            if (string.IsNullOrEmpty(errorCodeName) || string.IsNullOrEmpty(area)) return false;
            return errorCodeName.ToLowerInvariant().StartsWith(area.ToLowerInvariant());
        } 
        
        private static string GetErrorKey(string errorCodeName, string area)
        {
            if (!IsArea(area, errorCodeName)) throw new ArgumentException($"{errorCodeName} does not start with {area}");
            var stringBuilder = new StringBuilder("_error.");
            // Strips the area prefix from the name, so a member named ContactsBlocked would get
            // the key "_error.Contacts-Blocked_".
            stringBuilder.Append(area).Append("-").Append(errorCodeName.Remove(0, area.Length)).Append("_");
            return stringBuilder.ToString();
        }

        public static ErrorCode? GetErrorCode(string errorKey)
        {
            // A null errorKey makes TryGetValue throw ArgumentNullException rather than return
            // null.
            if(ErrorCodeDictionary.TryGetValue(errorKey, out var errorCode)) return (ErrorCode) errorCode;
            return null;
        }
        
    }
}
