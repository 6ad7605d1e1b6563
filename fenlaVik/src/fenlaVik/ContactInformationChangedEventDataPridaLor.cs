/*
 * Collects the changed contact information types through Add and hands them to COM callers as an
 * Array.
 */
using System;
using System.Collections.Generic;
using UCCollaborationLib;

using log4net;

namespace fenlaVik
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class ContactInformationChangedEventDataPridaLor : ContactInformationChangedEventData, IContactInformationChangedEventData
    {
        private static readonly ILog log = LogManager.GetLogger("ChangedEventData");

        private List<ContactInformationType> changedData = new List<ContactInformationType>();
        private Array changedDataNew = null;

        public Array ChangedContactInformation
        {
            get
            {
                log.Debug("ChangedContactInformation");
                // Each read copies the list into a new array, so types added later do not show up
                // in an array already returned.
                changedDataNew = changedData.ToArray();
                return changedDataNew;
            }
        }

        public void Add(ContactInformationType data)
        {
            log.Debug("Add data");
            changedData.Add(data);
        }
    }
}
