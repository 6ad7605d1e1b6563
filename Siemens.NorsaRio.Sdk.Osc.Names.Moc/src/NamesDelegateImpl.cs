/*
 * Looks up contacts through the shared MocAutomationWrapper instance, one by URI and many by
 * search text, and logs each request and its outcome. Both methods reject null or empty input with
 * argument exceptions before any lookup, and those exceptions reach the caller unwrapped. Any
 * exception raised inside either try block is logged and rethrown as SDKRequestFailedException,
 * with the original as the inner exception.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Names;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using System;
namespace Siemens.NorsaRio.Sdk.Osc.Names.Moc
{
    public class NamesDelegateImpl : NamesDelegate
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Returns the wrapper's contact for the URI, or null when none is found; a null result is
        /// only logged and is not treated as an error.
        /// </summary>
        public Contact findContact(string uri)
        {
            log.info($"findContact({uri})");

            Contact contact = null;

            // Null is told apart from empty so that callers get ArgumentNullException for null and
            // ArgumentException for an empty string.
            if (String.IsNullOrEmpty(uri)) {
                if (uri == null) {
                    throw new ArgumentNullException("getUser() URI must not be null.");
                }

                throw new ArgumentException("getUser() URI must not be empty.");
            }

            try {
                contact = MocAutomationWrapper.getInstance().getContact(uri);

                if (null != contact) {
                    log.info("getUser() Received Contact for URI=" + uri + " from MOC Automation API: " + contact);
                } else {
                    log.info("getUser() Can't find Contact for URI=" + uri + " using MOC Automation API.");
                }
            }
            catch (Exception e){
                String message = "Unable to retrieve Contact using MS Office Communicator API";
                log.error($"getUser() {message}", e);
                throw new SDKRequestFailedException(message, e);
            }

            return contact;
        }

        /// <summary>
        /// Returns every contact Communicator finds for the search text (sign-in name, display
        /// name or e-mail address) that has at least one phone number; an empty array if none.
        /// </summary>
        public Contact[] findContacts(string searchString)
        {
            log.info($"findContacts({searchString})");

            if (String.IsNullOrEmpty(searchString)) {
                if (searchString == null) {
                    throw new ArgumentNullException("findContacts() search string must not be null.");
                }

                throw new ArgumentException("findContacts() search string must not be empty.");
            }

            try {
                Contact[] contacts = MocAutomationWrapper.getInstance().getContacts(searchString);
                // Length is read inside the try, so a failure at this point is also logged and
                // wrapped in SDKRequestFailedException.
                log.info("findContacts() Received " + contacts.Length + " Contacts for " + searchString + " from MOC Automation API.");
                return contacts;
            }
            catch (Exception e){
                String message = "Unable to retrieve Contacts using MS Office Communicator API";
                log.error($"findContacts() {message}", e);
                throw new SDKRequestFailedException(message, e);
            }
        }
    }
}
