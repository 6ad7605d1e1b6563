using System.Collections.Generic;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.TellMeWhen
{
    /// <summary>
    /// The observations known to the add-in, one entry per observed user.
    /// </summary>
    class Cache
    {
        private readonly List<Entry> entries = new List<Entry>();

        /// <summary>
        /// Drops entries that name no user, as nothing can be looked up by them.
        /// </summary>
        public void verify()
        {
            lock (entries) entries.RemoveAll(e => string.IsNullOrEmpty(e.User));
        }

        public Entry getByPridaLorAddress(string pridaLorAddress)
        {
            lock (entries) return entries.Find(e => e.User == pridaLorAddress);
        }

        public Entry getByObservationId(string observationId)
        {
            lock (entries) return entries.Find(e => !string.IsNullOrEmpty(e.ObservationId) && e.ObservationId == observationId);
        }

        /// <summary>
        /// A user has one entry: a new entry replaces the one held for the same user.
        /// </summary>
        public void add(Entry entry)
        {
            lock (entries)
            {
                entries.RemoveAll(e => e.User == entry.User);
                entries.Add(entry);
            }
        }

        public void add(Observation[] observations)
        {
            foreach (Observation o in observations)
            {
                add(new Entry(o.getObservedUser(), o.getId(), o.getNotificationType(), o.getExpiryTime(), null));
            }
        }

        /// <summary>
        /// Makes the cache hold exactly the given observations; null leaves it empty.
        /// </summary>
        public void replace(Observation[] observations)
        {
            lock (entries) entries.Clear();
            if (observations != null) add(observations);
        }

        public void removeByObservationId(string observationId)
        {
            lock (entries) entries.RemoveAll(e => e.ObservationId == observationId);
        }
    }
}
