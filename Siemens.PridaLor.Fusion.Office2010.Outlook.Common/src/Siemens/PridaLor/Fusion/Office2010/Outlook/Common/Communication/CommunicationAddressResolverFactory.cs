/*
 * Picks the resolver class for an Outlook item by testing its runtime type in a fixed order and
 * wrapping the item in the matching resolver. A separate overload builds a reading-pane resolver
 * from a sender address and a Redemption session. Mail items are first checked for a non-empty
 * named MAPI string property, and the result is passed to the mail resolver as its
 * conference-notification flag.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Microsoft.Win32;
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    public class CommunicationAddressResolverFactory
    {
        protected static new LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// The private constructor leaves the class usable only through its static methods.
        /// </summary>
        private CommunicationAddressResolverFactory()
        {
        }

        /// <summary>
        /// This method is used inside the Office 2010 reading pane
        /// </summary>
        public static ICommunicationAddressResolver getCommunicationAddressResolver(string senderAddress, Redemption.RDOSession rdoSession)
        {
            return new ReadingPaneAddressResolver(senderAddress, rdoSession, false);
        }

        /// <summary>
        /// The first matching type test wins, so order matters when an object implements several of
        /// these interfaces. A null or unrecognised item returns null.
        /// </summary>
        public static ICommunicationAddressResolver getCommunicationAddressResolver(object item)
        {
            ICommunicationAddressResolver result = null;

            if (item is MailItem)
            {
                // The conference check runs before construction, and its result is passed into the
                // resolver.
                result = new MailItemAddressResolver((MailItem)item, isConferenceNotification((MailItem)item));   
            }
            else if (item is MeetingItem)
            {
                result = new MeetingItemAddressResolver( (MeetingItem)item);
            }
            else if (item is AppointmentItem)
            {
                result = new AppointmentItemAddressResolver((AppointmentItem)item);
            }
            else if (item is ContactItem)
            {
                result = new ContactItemAddressResolver((ContactItem)item);
            }
            else if (item is IMsoContactCard)
            {
                result = new ContactCardAddressResolver((IMsoContactCard)item);
            }
            else if (item is JournalItem)
            {
                result = new JournalItemAddressResolver((JournalItem)item);
            }
            else if (item is NoteItem)
            {
                result = new NoteItemAddressResolver((NoteItem)item);
            }
            else if (item is PostItem)
            {
                result = new PostItemAddressResolver((PostItem)item);
            }
            else if (item is ReportItem)
            {
                result = new ReportItemAddressResolver((ReportItem)item);
            }
            else if (item is TaskItem)
            {
                result = new TaskItemAddressResolver((TaskItem)item);
            }
            else if (item is TaskRequestAcceptItem)
            {
                result = new TaskRequestAcceptItemAddressResolver((TaskRequestAcceptItem)item);
            }
            else if (item is TaskRequestDeclineItem)
            {
                result = new TaskRequestDeclineItemAddressResolver((TaskRequestDeclineItem)item);
            }
            else if (item is TaskRequestItem)
            {
                result = new TaskRequestItemAddressResolver((TaskRequestItem)item);
            }
            else if (item is TaskRequestUpdateItem)
            {
                result = new TaskRequestUpdateItemAddressResolver((TaskRequestUpdateItem)item);
            }

            return result;
        }

        /// <summary>
        /// Method to check if the Mailitem is a notification from an XMPP MUC room
        /// </summary>
        private static bool isConferenceNotification(MailItem mailItem)
        {
            log.debug("start");

            bool result = false;

            if (mailItem != null)
            {
                try
                {
                    // True only when the property reads as a non-empty string. A missing property,
                    // a non-string value or any other exception from the read gives false, as does
                    // a null item.
                    if (!string.IsNullOrEmpty((string)mailItem.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/string/{23239608-685D-4732-9C55-4C95CB4E8E33}/XmlExtractedMeetings/0x0000001F")))
                    {
                        result = true;
                    }
                }
                catch (System.Exception)
                {
                    result = false;
                }
            }

            log.debug("end");

            return result;
        }

    }
}
