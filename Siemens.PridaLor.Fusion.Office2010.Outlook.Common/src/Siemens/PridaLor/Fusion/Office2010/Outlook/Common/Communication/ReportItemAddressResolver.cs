/*
 * Adapts an Outlook ReportItem to AbstractCommunicationAddressResolver by supplying an address
 * entry looked up from the item's EntryID. The phone numbers, name and e-mail address are null,
 * and the item is never treated as a conference notification.
 */
using Microsoft.Office.Interop.Outlook;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using System;
using System.Collections.Generic;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication {

    public class ReportItemAddressResolver : AbstractCommunicationAddressResolver {

        private ReportItem reportItem;

        public ReportItemAddressResolver( ReportItem reportItem) {
            this.reportItem = reportItem;
        }

        /// <summary>
        /// Each link of the chain from item to application, session and EntryID is null-checked,
        /// and any missing link gives null. Exceptions are logged at info level and also give null,
        /// so callers must handle a null entry.
        /// </summary>
        protected override AddressEntry getAddressEntry() {
            try {
                if (reportItem != null) {
                    Microsoft.Office.Interop.Outlook.Application application = reportItem.Application;
                    if (application != null) {
                        NameSpace session = application.Session;
                        if (session != null) {
                            string entryId = reportItem.EntryID;
                            if (entryId != null) {
                                return session.GetAddressEntryFromID( entryId );
                            }
                        }
                    }
                }
                else {
                    log.info("No reportItem available.");
                }
            }
            catch (System.Exception e) {
                log.info("an error occurs during getAddressEntryFromItem {0}", e);
            }
            return null;
        }

        /// <summary>
        /// Both the name and the list are null, so no numbers or name come from the report item
        /// itself.
        /// </summary>
        protected override List<PhoneNumber> getPhoneNumbersAndName( out String name ) {
            name = null;
            return null;
        }

        protected override String getEmailAddress() {
            return null;
        }

        protected override bool isConferenceNotification() {
            return false;
        }
    }
}
