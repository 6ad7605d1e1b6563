/*
 * Finds one attachment on an Outlook appointment by matching each attachment's file name against
 * the name held in AddinResources.OUTLOOKEUCDATAFILENAME, logging each candidate it checks.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using PridaLor.Logger;
using Siemens.NorsaRio.Office.Resources;

namespace Siemens.NorsaRio.Office.Conference
{
    public class OutlookAppointmentAPI
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public static Attachment getEUCDataFile(_AppointmentItem item)
        {

            Microsoft.Office.Interop.Outlook.Attachments attachments = item.Attachments;
            foreach (Microsoft.Office.Interop.Outlook.Attachment attachment in attachments)
            {
                log.debug("Checking attachment name: " + attachment.FileName);
                log.debug("OUTLOOKEUCDATAFILENAME=" + AddinResources.OUTLOOKEUCDATAFILENAME);
                // Exact, case-sensitive comparison; the first match is returned and any later
                // duplicates are ignored.
                if (AddinResources.OUTLOOKEUCDATAFILENAME.Equals(attachment.FileName))
                {
                    log.debug("Eu_uc_data file found");
                    return attachment;
                }
            }
            // Reached when nothing matches, including an appointment with no attachments.
            return null;



        }


    }
}
