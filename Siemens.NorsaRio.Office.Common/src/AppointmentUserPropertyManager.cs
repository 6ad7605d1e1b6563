/*
 * Stores and reads conference metadata on Outlook appointments in two places: named user
 * properties on the item, and an attached XML file whose name starts with uccData_ and ends with
 * .xml. Most readers try the user property first and fall back to the attachment; for a user who
 * is not the organizer, the web conference check reads the attachment first. addUccDataFile builds
 * that attachment from what the readers return, so the properties should be set before it runs.
 * CreateCache fills a static identity cache that later checks compare against, so it must run
 * first. Most methods log exceptions and swallow them, so callers see null, empty or false
 * instead.
 */
using Microsoft.Office.Interop.Outlook;
using PridaLor.Logger;
using Redemption;
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using Exception = System.Exception;

namespace Siemens.NorsaRio.Office.Common
{
    public static class AppointmentUserPropertyManager
    {
        /// <summary>
        /// The conference ID and web conference tags serve both as user property names and as XML
        /// element names inside the uccData attachment, so renaming them breaks reading of data
        /// already stored on appointments.
        /// </summary>
        public const string CONFERENCE_ID_IDENTIFIER_TAG = "VCCConferenceID";
        public const string CONFERENCE_STARTED_IDENTIFIER_TAG = "ConferenceStarted";
        public const string CONFERENCE_SENT_IDENTIFIER_TAG = "ConferenceSent";
        public const string CONFERENCE_WEB_IDENTIFIER_TAG = "WebConference";
        public const string CONFERENCE_INVITATIONTEXT_LCID_IDENTIFIER_TAG = "InvitationTextLcid";
        public const string CONFERENCE_CALLOUT_IDENTIFIER_TAG = "CallOut";
        public const string CONFERENCE_I_WAS_REMOVED = "IWasRemoved";
        /// <summary>
        /// Written into the server element of every attachment this class creates. checkUccDataFile
        /// only accepts attachments whose server text equals it exactly.
        /// </summary>
        public const string PRIDALOR_CONFERENCE_GUID = "{00020329-0000-0000-C000-000000000046}";

        /// <summary>
        /// Static cache of the current user's identity, filled once by CreateCache and only exposed
        /// read-only below. Until CreateCache succeeds, every value stays null.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;
        private static string _currentUserName = null;
        private static string _currentUserSmtpAddress = null;
        private static string _currentUserBusinessPhone = null;
        private static string _currentUserMobilePhone = null;
        private static string _sessionCurrentUserAddress = null;
        private static string _sessionCurrentUserAddressEntryId = null;

        public static string CurrentUserName => _currentUserName;
        public static string CurrentUserSmtpAddress => _currentUserSmtpAddress;
        public static string CurrentUserBusinessPhone => _currentUserBusinessPhone;
        public static string CurrentUserMobilePhone => _currentUserMobilePhone;
        public static string SessionCurrentUserAddress => _sessionCurrentUserAddress;
        public static string SessionCurrentUserAddressEntryId => _sessionCurrentUserAddressEntryId;

        /// <summary>
        /// Fills each cached field only while it is still null, so a repeated call keeps earlier
        /// values and only retries the fields that are missing.
        /// </summary>
        public static void CreateCache()
        {
            try
            {
                Recipient sessionCurrentUser = AddinUtil.OutlookInstance.Session.CurrentUser;
                // GetExchangeUser returns null when the entry is not an Exchange user. The SMTP
                // and name steps below then throw, the catch logs it, and only the two session
                // fields are set.
                ExchangeUser currentUser = sessionCurrentUser.AddressEntry.GetExchangeUser();
                if (null == _sessionCurrentUserAddress)
                {
                    _sessionCurrentUserAddress = sessionCurrentUser.Address;
                    log.debug("Added to cache: CurrentUser Address: " + _sessionCurrentUserAddress);
                }
                if (null == _sessionCurrentUserAddressEntryId)
                {
                    _sessionCurrentUserAddressEntryId = sessionCurrentUser.EntryID;
                    log.debug("Added to cache: CurrentUser Entry ID: " + _sessionCurrentUserAddressEntryId);
                }
                if (null == _currentUserSmtpAddress)
                {
                    _currentUserSmtpAddress = currentUser.PrimarySmtpAddress;
                    log.debug("Added to cache: CurrentUser SMTP Address: " + _currentUserSmtpAddress);
                }
                if (null == _currentUserName)
                {
                    _currentUserName = currentUser.Name;
                    log.debug("Added to cache: CurrentUser Name: " + _currentUserName);
                }

                // A missing phone number is stored as "" rather than null, so the field counts as
                // cached and later calls do not read it again.
                if (null == _currentUserBusinessPhone)
                {
                    _currentUserBusinessPhone = currentUser.BusinessTelephoneNumber ?? "";
                    log.debug("Added to cache: CurrentUser business phone: " + _currentUserBusinessPhone);
                }

                if (null == _currentUserMobilePhone)
                {
                    _currentUserMobilePhone = currentUser.MobileTelephoneNumber ?? "";
                    log.debug("Added to cache: CurrentUser mobile phone: " + _currentUserMobilePhone);
                }
            }
            catch (Exception ex)
            {
                log.debug("Exception when creating cache: " + ex);
            }
        }

        /// <summary>
        /// Returns the conference ID from the user property if it is present. Otherwise it returns
        /// what checkUccDataFile yields, which is "" rather than null when no matching attachment
        /// or element exists.
        /// </summary>
        public static string checkAppointmentForAlreadyIssuedConference(_AppointmentItem appointment)
        {
            string result = null;
            log.verbose("start");
            if (appointment != null)
            {
                object userProperty = GetUserProperty(appointment, CONFERENCE_ID_IDENTIFIER_TAG);
                if (userProperty != null)
                {
                    // The cast expects a string property. Any other stored type throws here and
                    // reaches the caller, since this method has no catch.
                    result = (string)userProperty;
                    log.verbose("Value got from user property: " + result);
                }
                else
                {
                    result = checkUccDataFile((AppointmentItem)appointment, CONFERENCE_ID_IDENTIFIER_TAG);
                    if (result != null)
                    {
                        log.verbose("Value got from UccDataFile:" + result);
                    }
                    else
                    {
                        log.verbose("Conference not found.");
                    }
                }
            }
            else
            {
                log.verbose("appointment is null");
            }
            log.debug("conference id in appointment metadata? => {0}", result);
            log.verbose("end");
            return result;
        }

        /// <summary>
        /// False for a null appointment or a missing property. A stored value that is not a bool
        /// makes the cast throw to the caller.
        /// </summary>
        public static bool checkAppointmentForAlreadyStartedConference(_AppointmentItem appointment)
        {
            bool result = false;
            if (appointment != null)
            {
                object userProperty = GetUserProperty(appointment, CONFERENCE_STARTED_IDENTIFIER_TAG);
                if (userProperty != null)
                {
                    result = (bool)userProperty;
                }
            }
            return result;
        }

        /// <summary>
        /// The organizer check is an exact, case-sensitive comparison against the cached name. A
        /// null organizer, an empty one, or a match reads only the user property, which yields null
        /// when that property is missing.
        /// </summary>
        public static string checkAppointmentForWebConference(_AppointmentItem appointment, string organizer)
        {
            log.verbose("start");
            string result = null;
            if (appointment != null)
            {
                // Is the current user the organizer or the meeting?
                string currentUser = AppointmentUserPropertyManager.CurrentUserName;
                if (string.IsNullOrEmpty(organizer) || currentUser == organizer)
                {
                    log.verbose("no organizer or current user is organizer.");
                    // Read value from UserProperties
                    object userProperty = GetUserProperty(appointment, CONFERENCE_WEB_IDENTIFIER_TAG);
                    if (userProperty != null)
                    {
                        result = (string)userProperty;
                    }
                }
                else
                {
                    log.verbose("current user is not the organizer");
                    // User is a passive member of the conference.
                    // Read value from appointment attachment.
                    result = checkUccDataFile((AppointmentItem)appointment, CONFERENCE_WEB_IDENTIFIER_TAG);
                    if (string.IsNullOrEmpty(result))
                    {
                        // Read value from UserProperties
                        object userProperty = GetUserProperty(appointment, CONFERENCE_WEB_IDENTIFIER_TAG);
                        if (userProperty != null)
                        {
                            result = (string)userProperty;
                        }
                    }
                }
            }
            else
            {
                log.verbose("appointment is null");
            }
            log.debug("web conference id in appointment metadata? => {0}", result);
            log.verbose("end");
            return result;
        }

        //Removes all added UserProperties related to a conference on the appointment
        public static void deleteConferenceFromAppointment(_AppointmentItem appointment)
        {
            log.verbose("");
            try
            {
                // Each call goes through the two-argument overload, which saves the item after
                // every property. Only five tags are cleared: ConferenceSent and IWasRemoved keep
                // their values.
                DeleteUserProperty(appointment, CONFERENCE_ID_IDENTIFIER_TAG);
                DeleteUserProperty(appointment, CONFERENCE_STARTED_IDENTIFIER_TAG);
                DeleteUserProperty(appointment, CONFERENCE_WEB_IDENTIFIER_TAG);
                DeleteUserProperty(appointment, CONFERENCE_INVITATIONTEXT_LCID_IDENTIFIER_TAG);
                DeleteUserProperty(appointment, CONFERENCE_CALLOUT_IDENTIFIER_TAG);
                // The attachment is removed after the properties are cleared, and the final
                // SaveAppointment persists the removal through Outlook or Redemption.
                removeUccDataFile((AppointmentItem)appointment);
                SaveAppointment(appointment);
            }
            catch (Exception e)
            {
                log.error("Exception during deleteConferenceFromAppointment {0}", e);
            }
            log.verbose("");
        }

        /// <summary>
        /// Reads through ItemProperties, so built-in names also resolve. Any exception, such as an
        /// unknown name, is caught, so null means either missing or unreadable.
        /// </summary>
        public static object GetUserProperty(_AppointmentItem item, string propertyName)
        {
            try
            {
                ItemProperty prop = item.ItemProperties[propertyName];
                if (prop != null)
                {
                    return prop.Value;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Convenience overload that always saves the item right after clearing.
        /// </summary>
        public static void DeleteUserProperty(_AppointmentItem item, string propertyName)
        {
            DeleteUserProperty(item, propertyName, true);
        }

        /// <summary>
        /// The property is cleared by setting its value to null (false for a yes/no property), not by
        /// removing it from the item.
        /// Exceptions are logged and not rethrown.
        /// </summary>
        public static void DeleteUserProperty(_AppointmentItem item, string propertyName, bool bSave)
        {
            try
            {
                log.debug("DeleteUserProperty - start: propertyName=" + propertyName);
                // An existing property keeps its type; a missing one is added as olText, as AddTextUserProperty does.
                UserProperty property = item.UserProperties.Find(propertyName) ?? item.UserProperties.Add(propertyName, OlUserPropertyType.olText, null, 1);
                // Example: a yes/no property ends up false, while a text property, or any other
                // type, ends up null.
                property.Value = property.Type == OlUserPropertyType.olYesNo ? (object)false : null;
                if (bSave)
                {
                    item.Save();
                }
                log.debug("DeleteUserProperty - Deleted.");
            }
            catch (Exception e)
            {
                log.error("Exception during DeleteUserProperty {0}", e);
            }
        }

        /// <summary>
        /// Thin public wrappers. The value is assigned without type checks, and the item is saved
        /// only when bSave is true.
        /// </summary>
        public static void SetUserProperty(_AppointmentItem item, string propertyName, object value, bool bSave = false)
        {
            AddTextUserProperty(item, propertyName, value, bSave);
        }

        public static void SetBoolUserProperty(_AppointmentItem item, string propertyName, object value, bool bSave = false)
        {
            AddBoolUserProperty(item, propertyName, value, bSave);
        }

        private static void AddTextUserProperty(_AppointmentItem item, string propertyName, object value, bool bSave)
        {
            try
            {
                // UserProperties.Add is called with a display format of 1 and no folder-field
                // setting. An exception from Add or from the assignment is logged, and the item is
                // not saved.
                UserProperty property = item.UserProperties.Add(propertyName, OlUserPropertyType.olText, null, 1);
                property.Value = value;
                if (bSave)
                {
                    item.Save();
                }
            }
            catch (Exception e)
            {
                log.error("Exception during AddTextUserProperty {0}", e);
            }
        }

        private static void AddBoolUserProperty(_AppointmentItem item, string propertyName, object value, bool bSave)
        {
            try
            {
                UserProperty property = item.UserProperties.Add(propertyName, OlUserPropertyType.olYesNo, null, 1);
                property.Value = value;
                if (bSave)
                {
                    item.Save();
                }
            }
            catch (Exception e)
            {
                log.error("Exception during AddBoolUserProperty {0}", e);
            }
        }

        /// <summary>
        /// Looks only at the attachment, never at user properties, and returns "" when nothing is
        /// found.
        /// </summary>
        public static string checkAppointmentForInvitedConference(AppointmentItem appointmentItem)
        {
            string result = "";
            try
            {
                result = checkUccDataFile(appointmentItem, CONFERENCE_ID_IDENTIFIER_TAG);
            }
            catch (Exception e)
            {
                log.error("Exception during checkAppointmentForInvitedConference {0}", e);
            }
            return result;
        }

        /// <summary>
        /// Has no try block, so an exception raised while enumerating the attachments reaches the
        /// caller.
        /// </summary>
        public static bool hasUccDataFile(AppointmentItem appointmentItem)
        {
            foreach (Attachment confAttachment in appointmentItem.Attachments)
            {
                if (isUccDataFile(confAttachment))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each matching attachment is saved to a fresh temp file and parsed with external entity
        /// resolution turned off. A later matching attachment overwrites the result of an earlier
        /// one, and the first element named by parameter is the one read.
        /// </summary>
        private static string checkUccDataFile(AppointmentItem appointmentItem, string parameter)
        {
            string result = "";
            try
            {
                foreach (Attachment confAttachment in appointmentItem.Attachments)
                {
                    if (isUccDataFile(confAttachment))
                    {
                        string xmlFile = Path.GetTempFileName();
                        confAttachment.SaveAsFile(xmlFile);
                        XmlDocument XmlDoc = new XmlDocument();
                        XmlDoc.XmlResolver = null;
                        XmlDoc.Load(xmlFile);
                        // If the file has no server element, indexing [0] yields null and the
                        // access throws. The catch below then ends the whole loop and returns
                        // whatever result held at that point.
                        if (XmlDoc.GetElementsByTagName("server")[0].InnerText == PRIDALOR_CONFERENCE_GUID)
                        {
                            XmlNodeList xmlId = XmlDoc.GetElementsByTagName(parameter);
                            if (xmlId.Count > 0)
                            {
                                result = xmlId[0].InnerText;
                            }
                        }

                        File.Delete(xmlFile);
                    }
                }
            }
            catch (Exception e)
            {
                log.error("Exception during checkUccDataFile {0}", e);
            }
            return result;
        }

        private static bool isUccDataFile(Attachment confAttachment)
        {
            bool result = false;
            try
            {
                // Example: "uccData_1234.xml" matches, while "UccData_1234.xml" and
                // "uccData_1234.txt" do not, because both checks are case-sensitive.
                result = (confAttachment.DisplayName.StartsWith("uccData_") && confAttachment.DisplayName.EndsWith(".xml"));
            }
            catch (Exception e)
            {
                log.error("Exception during isUccDataFile {0}", e);
            }
            return result;
        }

        /// <summary>
        /// Writes
        /// &lt;uccData&gt;&lt;server/&gt;&lt;VCCConferenceID/&gt;&lt;WebConference/&gt;&lt;/uccData&gt;
        /// from the values the readers currently return, so user properties set beforehand are what
        /// get copied. A null value leaves its element empty.
        /// </summary>
        public static void addUccDataFile(AppointmentItem appointmentItem, string organizer)
        {
            string tempFile = Path.GetTempPath();
            tempFile = Path.Combine(tempFile, "uccData_" + Guid.NewGuid().ToString() + ".xml");
            try
            {
                XmlTextWriter confFile = new XmlTextWriter(tempFile, System.Text.Encoding.UTF8);
                confFile.WriteStartDocument();
                confFile.WriteStartElement("uccData");
                confFile.WriteStartElement("server");                  // <uccData> <server>
                confFile.WriteString(PRIDALOR_CONFERENCE_GUID);
                confFile.WriteEndElement();
                confFile.WriteStartElement(CONFERENCE_ID_IDENTIFIER_TAG);         // <VCCConferenceID>
                confFile.WriteString(checkAppointmentForAlreadyIssuedConference(appointmentItem));
                confFile.WriteEndElement();
                confFile.WriteStartElement(CONFERENCE_WEB_IDENTIFIER_TAG);        // <WebConference
                confFile.WriteString(checkAppointmentForWebConference(appointmentItem, organizer));
                confFile.WriteEndElement();
                confFile.WriteEndElement();
                confFile.WriteEndDocument();
                // The writer must be closed before the file is attached, or the attachment could
                // hold an incomplete document.
                confFile.Close();
                //Removed if available
                foreach (Attachment confAttachment in appointmentItem.Attachments)
                {
                    if (isUccDataFile(confAttachment))
                    {
                        confAttachment.Delete();
                    }
                }
                appointmentItem.Attachments.Add(tempFile, OlAttachmentType.olByValue, 0, System.Reflection.Missing.Value);
            }
            catch (Exception e)
            {
                log.error("Exception during addUccDataFile {0}", e);
            }
            finally
            {
                // Runs even when writing or attaching fails. olByValue embeds a copy of the file,
                // so deleting the temp file does not affect the attachment.
                File.Delete(tempFile);
            }
        }

        /// <summary>
        /// Same lookup order as checkAppointmentForAlreadyIssuedConference, but for any name. The
        /// fallback is getUccDataFileValue, which returns null rather than "" when nothing matches.
        /// </summary>
        public static string getUccDataValue(AppointmentItem appointmentItem, string name)
        {
            string result = null;
            log.debug("getUccDataValue {0}" + name);
            if (appointmentItem != null)
            {
                object userProperty = GetUserProperty(appointmentItem, name);
                if (userProperty != null)
                {
                    result = (string)userProperty;
                    log.debug("Value got from user property: " + result);
                }
                else
                {
                    result = getUccDataFileValue(appointmentItem, name);
                    if (result != null)
                    {
                        log.debug("Value got from UccDataFile:" + result);
                    }
                    else
                    {
                        log.debug("value not found.");
                    }
                }
            }
            else
            {
                log.debug("Appointment is null");
            }
            return result;
        }

        /// <summary>
        /// One temp file is reused for every matching attachment. Selecting uccData/name means each
        /// matching child element overwrites retVal, so the last match across all attachments wins.
        /// The server element is not checked here.
        /// </summary>
        private static string getUccDataFileValue(AppointmentItem appointmentItem, string name)
        {
            string tempFile = Path.GetTempFileName();
            string retVal = null;
            try
            {
                foreach (Attachment confAttachment in appointmentItem.Attachments)
                {
                    if (isUccDataFile(confAttachment))
                    {
                        confAttachment.SaveAsFile(tempFile);
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.Load(tempFile);
                        foreach (XmlNode optionNodes in doc.SelectNodes("uccData"))
                        {
                            foreach (XmlNode item in optionNodes.SelectNodes(name))
                            {
                                retVal = item.InnerText;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.error("Exception during getUccDataFileValue {0}", e);
            }
            finally
            {
                File.Delete(tempFile);
            }
            return retVal;
        }

        /// <summary>
        /// Deletes every attachment that passes the name check. The item is not saved, so a caller
        /// such as deleteConferenceFromAppointment must save afterwards.
        /// </summary>
        public static void removeUccDataFile(AppointmentItem appointmentItem)
        {
            try
            {
                foreach (Attachment confAttachment in appointmentItem.Attachments)
                {
                    if (isUccDataFile(confAttachment))
                    {
                        confAttachment.Delete();
                    }
                }
            }
            catch (Exception e)
            {
                log.error("Exception during removeUccDataFile {0}", e);
            }
        }

        /// <summary>
        /// Returns the organizer's display name unchanged, or null when GetOrganizer finds none.
        /// Exceptions are not caught here.
        /// </summary>
        public static string returnOrganizer(AppointmentItem outlookItem)
        {
            AddressEntry organizer = outlookItem.GetOrganizer();
            if (null == organizer)
            {
                return null;
            }
            return organizer.Name;
        }

        /// <summary>
        /// Lowercases the name, so "Organizer Name" becomes "organizer name". A failed cast or
        /// lookup is logged and yields null.
        /// </summary>
        public static string returnOrganizer(_AppointmentItem outlookItem)
        {
            string result = null;

            try
            {
                result = returnOrganizer((AppointmentItem)outlookItem);
                if (result != null)
                {
                    result = result.ToLower();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception during returnOrganizer";
                log.error(errorMessage, ex);
            }

            return result;
        }

        public static bool currentUserIsAppointmentRecipient(_AppointmentItem outlookItem)
        {
            log.debug("currentUserIsAppointmentRecipient - Begin");

            bool result = false;

            // Redemption provides a reliable method to grab Recipients we need. Using standard Outlook may give different result
            RDOSession rdoSession = RedemptionLoader.new_RDOSession();
            // Attaching to Outlook's existing MAPI session lets Redemption resolve the recipients'
            // entry IDs without a separate logon.
            rdoSession.MAPIOBJECT = outlookItem.Session.MAPIOBJECT;

            // Reads the SMTP address cached by CreateCache, so CreateCache must have run. A null
            // cached value can never match, so the result stays false.
            string temp = AppointmentUserPropertyManager.CurrentUserSmtpAddress;
            foreach (Recipient recipient in outlookItem.Recipients)
            {
                // Each recipient's SMTP address is compared exactly and case-sensitively. The loop
                // stops at the first match.
                if (rdoSession.GetAddressEntryFromID(recipient.EntryID).SMTPAddress.Equals(temp))
                {
                    log.debug("currentUserIsAppointmentRecipient - true, user found!");
                    result = true;
                    break;
                }
            }

            if (result == false)
            {
                log.debug("currentUserIsAppointmentRecipient - false, user NOT found on recipient list.");
            }

            return result;
        }

        /// <summary>
        /// A null item returns at once. Any failure in either save path is logged at debug level
        /// and not rethrown, so callers cannot tell whether the save succeeded.
        /// </summary>
        public static void SaveAppointment(_AppointmentItem outlookItem)
        {
            if (outlookItem == null)
            {
                return;
            }

            log.debug("start");

            try
            {
                // If item is a new one - save with Outlook
                if (outlookItem.EntryID == null)
                {
                    // A null EntryID means the item has not been saved yet, so it goes through
                    // Outlook's own Save.
                    outlookItem.Save();
                }
                else  // Otherwise, save with Redemption.
                {
                    RDOSession rdoSession = RedemptionLoader.new_RDOSession();
                    rdoSession.MAPIOBJECT = outlookItem.Session.MAPIOBJECT;
                    // Redemption wraps the same Outlook item here, so this save writes the changes
                    // made through the Outlook object model.
                    RDOAppointmentItem rdoItem = (RDOAppointmentItem)(rdoSession.GetRDOObjectFromOutlookObject(outlookItem, true));

                    // Explicitly trigger the sendupdates = true value. Otherwise save may fail.
                    rdoItem.ForceUpdateToAllAttendees = true;

                    // Try to save. Atleast on OL 2k10 this will fail, as in Redemption v4.0.0.721.
                    rdoItem.Save();
                }
            }
            catch (Exception ex)
            {
                log.debug("Problem saving appointment[OL2k10]: " + ex.Message);
            }
        }
    }
}
