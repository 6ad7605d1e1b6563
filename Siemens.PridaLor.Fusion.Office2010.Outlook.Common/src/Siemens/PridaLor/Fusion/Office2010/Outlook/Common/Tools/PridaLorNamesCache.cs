/*
 * Keeps a single process-wide, two-way map between Exchange addresses and PridaLor IDs, held in
 * memory and stored as XML under the user's roaming application data folder. The initialize method
 * must run first because it sets the file that LoadCache and SaveCache read and write. updateCache
 * changes the in-memory list and then rewrites the whole file. The getPridaLorID overloads take an
 * Outlook item, pick an address from it and fall back to a second address when the first lookup
 * finds nothing. A shared lock object guards the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using Microsoft.Office.Interop.Outlook;
using Fusion4Office.Outlook.Common;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools
{
    public class PridaLorNamesCacheEntry
    {
        public string ExchangeAddress { get; set; }
        public string PridaLorID { get; set; }
    }
    public class PridaLorNamesCache
    {
        /// <summary>
        /// The file path is built once, when the type is first used.
        /// </summary>
        private static readonly string DefaultCacheFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                        + "\\Siemens\\Fusion\\Outlook\\TMWCache.xml";

        /// <summary>
        /// The single shared instance is created eagerly; callers reach it through Instance.
        /// </summary>
        private static PridaLorNamesCache instance = new PridaLorNamesCache();

        public static PridaLorNamesCache Instance
        {
            get { return PridaLorNamesCache.instance; }
        }
        private List<PridaLorNamesCacheEntry> list = new List<PridaLorNamesCacheEntry>();
        /// <summary>
        /// Stays null until initialize runs, so SaveCache or LoadCache called before that fail on
        /// cachefile.FullName.
        /// </summary>
        private FileInfo cachefile = null;

        private object locker = new object();
        /// <summary>
        /// Returns the first entry whose address matches with ordinal, case-sensitive equality, or
        /// null when nothing matches. Callers hold the lock while this runs.
        /// </summary>
        private PridaLorNamesCacheEntry getByExchangeAddress(string exchAddress)
        {
            foreach (PridaLorNamesCacheEntry entry in list.Where(entry => entry.ExchangeAddress == exchAddress))
            {
                return entry;
            }
            return null;
        }

        private PridaLorNamesCacheEntry getByPridaLorID(string pridaLorID)
        {
            foreach (PridaLorNamesCacheEntry entry in list.Where(entry => entry.PridaLorID == pridaLorID))
            {
                return entry;
            }
            return null;
        }
        public void initialize()
        {
            initialize(DefaultCacheFileName);
        }
        /// <summary>
        /// If the file is missing, nothing is loaded. If loading throws, for example on malformed
        /// XML or an ENTRY without OSCID, the file is deleted and the list keeps its earlier
        /// contents.
        /// </summary>
        public void initialize(string filepath)
        {
            this.cachefile = new FileInfo(filepath);
            try
            {
                if (this.cachefile.Exists) this.LoadCache();
            }
            catch
            {
                this.cachefile.Delete();
            }
        }
        public void updateCache(string exchangeAddress, string pridaLorID)
        {
            // A blank ID is stored as the marker "notinpridalor". Later lookups for that address
            // return the marker rather than null, and because the marker is not blank, the
            // fallback lookups in the item overloads are skipped.
            if (string.IsNullOrWhiteSpace(pridaLorID))
            {
                pridaLorID = "notinpridalor";
            }
            PridaLorNamesCacheEntry entry = null;
            lock (this.locker)
            {
                entry = this.getByExchangeAddress(exchangeAddress);
            }
            if (entry == null)
            {
                entry = new PridaLorNamesCacheEntry
                {
                    ExchangeAddress = exchangeAddress,
                    PridaLorID = pridaLorID
                };
                lock (this.locker)
                {
                    this.list.Add(entry);
                }
            }
            else
            {
                lock (this.locker)
                {
                    // When the stored ID is unchanged, the method returns before the file is
                    // rewritten.
                    if (entry.PridaLorID == pridaLorID)
                        return;
                    entry.PridaLorID = pridaLorID;
                }
            }
            // Each new entry or changed ID rewrites the entire cache file.
            SaveCache();
        }
        public string getPridaLorID(string exchangeAddress)
        {
            PridaLorNamesCacheEntry entry = null;
            lock (this.locker)
            {
                entry = this.getByExchangeAddress(exchangeAddress);
            }
            if (entry != null)
                return entry.PridaLorID;
            return null;
        }

        /// <summary>
        /// Tries the raw SenderEmailAddress first. If that finds nothing, it asks Cache for the
        /// sender's SMTP address and looks that up.
        /// </summary>
        public string getPridaLorID(MailItem item)
        {
            string ret = null;
            if (item != null)
            {
                ret = getPridaLorID(item.SenderEmailAddress);
                if (string.IsNullOrWhiteSpace(ret))
                {
                    string sender = Cache.Instance.GetSmtpOfSender(item);
                    ret = getPridaLorID(sender);
                }
            }
            return ret;
        }
        public string getPridaLorID(MeetingItem item)
        {
            string ret = null;
            if (item != null)
            {
                ret = getPridaLorID(item.SenderEmailAddress);
                if (string.IsNullOrWhiteSpace(ret))
                {
                    string sender = Cache.Instance.GetSmtpOfSender(item);
                    ret = getPridaLorID(sender);
                }
            }
            return ret;
        }
        public string getPridaLorID(AppointmentItem item)
        {
            string ret = null;
            if (item != null)
            {
                // For appointments the organizer's address is tried first, then the sender's SMTP
                // address from Cache.
                AddressEntry organizer = item.GetOrganizer();
                if (organizer != null)
                    ret = getPridaLorID(organizer.Address);
                if (string.IsNullOrWhiteSpace(ret))
                {
                    string sender = Cache.Instance.GetSmtpOfSender(item);
                    ret = getPridaLorID(sender);
                }
            }
            return ret;
        }
        public string getPridaLorID(ContactItem item)
        {
            string ret = null;
            if (item != null)
            {
                // A contact may be cached under its EntryID, so that key is tried before the first
                // non-null of its three e-mail addresses.
                ret = getPridaLorID(item.EntryID);
                if (string.IsNullOrWhiteSpace(ret))
                {
                    ret = getPridaLorID(item.Email1Address ?? item.Email2Address ?? item.Email3Address);
                }
            }
            return ret;
        }
        public string getPridaLorID(ExchangeUser item)
        {
            string ret = null;
            if (item != null)
            {
                ret = getPridaLorID(item.Address);
                if (string.IsNullOrWhiteSpace(ret))
                {
                    ret = getPridaLorID(item.PrimarySmtpAddress);
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns the address of the first entry with this ID. Several addresses can share one ID,
        /// such as the "notinpridalor" marker, and only the first in list order is returned.
        /// </summary>
        public string getExchangeAddress(string pridaLorID)
        {
            PridaLorNamesCacheEntry entry = null;
            lock (this.locker)
            {
                entry = this.getByPridaLorID(pridaLorID);
            }
            if (entry != null)
                return entry.ExchangeAddress;
            return null;
        }
        public void SaveCache()
        {
            lock (this.locker)
            {
                // Writes Fusion4OL/TMWCACHE/ENTRY elements, each holding EXADDRESS and OSCID,
                // sorted by address. A null address is written as an empty element and reads back
                // as "".
                var entries =
                    new XElement("TMWCACHE",
                                from elem in this.list
                                orderby elem.ExchangeAddress
                                select new XElement("ENTRY",
                                                    new XElement("EXADDRESS", elem.ExchangeAddress),
                                                    new XElement("OSCID", elem.PridaLorID)
                                                    )
                                );

                var root = new XElement("Fusion4OL", entries);
                var doc = new XDocument(root);

                // Overwrites the existing file on every save.
                doc.Save(this.cachefile.FullName);
            }
        }

        public void LoadCache()
        {
            lock (this.locker)
            {
                // Reads the same layout SaveCache writes. An ENTRY missing EXADDRESS or OSCID
                // throws a NullReferenceException, which initialize catches.
                var entries = from elem in XDocument.Load(this.cachefile.FullName).Root.Elements("TMWCACHE")
                              from entry in elem.Elements("ENTRY")
                              select new PridaLorNamesCacheEntry
                              {
                                  ExchangeAddress = entry.Element("EXADDRESS").Value.ToString(),
                                  PridaLorID = entry.Element("OSCID").Value.ToString()
                              };

                // Replaces the whole list, so in-memory entries that are not in the file are
                // dropped.
                this.list = entries.ToList();
            }
        }
    }
}
