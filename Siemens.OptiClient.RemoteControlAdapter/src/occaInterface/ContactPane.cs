/*
 * Defines data shapes with no behaviour: read-only strings naming registry paths and entries, a
 * contact record with primary values and presence, and presence details that derive from EventArgs
 * so they can be passed as event data.
 */
using System;
using System.Windows.Forms;

namespace occaInterface
{
    public static class RegistryEntries
    {
        public static readonly String REGKEY_CONTACTCARD_DEFAULT_PATH = @"SOFTWARE\IM Providers";
        public static readonly String REGKEY_CONTACTCARD_DEFAULT_ENTRY = @"DefaultIMApp";
        public static readonly String REGKEY_CONTACTCARD_OLKLOG_ENTRY = @"OfficePresenceLogging";
        /// <summary>
        /// Unlike the default path, this one ends in a backslash, so a subkey name can be appended
        /// directly.
        /// </summary>
        public static readonly String REGKEY_CONTACTCARD_PATH = @"SOFTWARE\IM Providers\";
        public static readonly String REGKEY_CONTACTCARD_ENTRY = @"UpAndRunning";
    }
    public class ContactObject
    {
        public string Name { get; set; }
        public string[] NumberList { get; set; }
        public string[] EmailList { get; set; }
        public string[] IMList { get; set; }
        public string Id { get; set; }
        public string PresenceStatus { get; set; }
        public string PrimaryEmail { get; set; }
        public string PrimaryIMaddress { get; set; }
        public string PrimaryNumber { get; set; }
        public string PresenceCustomLocation { get; set; }

        /// <summary>
        /// Leaves every property null, including the three lists, until a caller sets them.
        /// </summary>
        public ContactObject()
        {
        }

    }

    public class PresenceData : EventArgs
    {
        public string UserId { get; set; }
        public string PresenceStatus { get; set; }
        public string PresenceCustomLocation { get; set; }

        public PresenceData() { }
    }
}
