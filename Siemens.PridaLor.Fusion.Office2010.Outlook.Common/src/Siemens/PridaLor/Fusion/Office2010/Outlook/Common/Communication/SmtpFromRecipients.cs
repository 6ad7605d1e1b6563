/*
 * Collects the distinct SMTP addresses of a Recipients collection, leaving out the entry that
 * AddressEntryAccessor marks as the current user's own. It can add more addresses and returns them
 * as an array or as a separator-joined string.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication {
    
    public class SmtpFromRecipients {

        private char separator;
        private Recipients recipients;
        private HashSet< string > set = new HashSet< string >();

        public SmtpFromRecipients( Recipients recipients, char separator = ';' ) {
            this.separator = separator;
            this.recipients = recipients;
            // The collection is read only once, here, so recipients added to Outlook later are not
            // picked up.
            foreach ( Recipient recipient in recipients ) {
                AddressEntryAccessor addressEntryAccessor = new AddressEntryAccessor(recipient.AddressEntry);
                if (addressEntryAccessor.isMyOwn()) 
                    continue;

                set.Add( addressEntryAccessor.getSmtpEmailAddress());
            }
        }
        
        /// <summary>
        /// Null or empty addresses are ignored, and the set drops exact duplicates. The comparison
        /// is case-sensitive because the default string comparer is used.
        /// </summary>
        public void add( string email ) {
            if ( !string.IsNullOrEmpty( email ) ) {
                set.Add( email );
            }
        }

        public string[] ToArray() {
            return set.ToArray();
        }

        /// <summary>
        /// For example, the set {"a@x", "b@x"} with ';' gives "a@x;b@x", and an empty set gives "".
        /// The order follows the HashSet enumeration.
        /// </summary>
        public override string ToString() {
            string line = "";
            foreach ( string next in set ) {
                if ( line.Length > 0 ) {
                    line += separator;
                }
                line += next;
            }
            return line;
        }
    }
}
