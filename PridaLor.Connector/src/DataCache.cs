/*
 * Keeps key/value entries in memory for `cached` milliseconds, counted from each entry's last
 * write, with one lock guarding the dictionary. AddOrUpdate stamps every write with the current
 * time and starts a one-shot sweep timer the first time it runs. The timer callback deletes each
 * expired entry and then re-arms itself ten minutes later, so sweeps repeat for the life of the
 * instance. The indexer also expires entries when they are read, and returns null for missing or
 * stale keys.
 */
using PridaLor.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PridaLor.Connector
{
    public sealed class DataCache
    {
        /// <summary>
        /// One-shot timer with period -1. It is disposed and replaced after each sweep rather than
        /// firing periodically.
        /// </summary>
        private Timer _timeoutTimer;
        private LogDispatcher log = LogDispatcher.Instance;
        private Dictionary<String, CacheItem> _cache = new Dictionary<String, CacheItem>();
        /// <summary>
        /// Entry lifetime in milliseconds, measured from the last AddOrUpdate of that key.
        /// </summary>
        private double cached = 5000;
        private readonly object _lockObj = new object();

        public DataCache(double cached = 5000)
        {
            this.cached = cached;
        }

        public void AddOrUpdate(String key, Object value)
        {
            try
            {
                lock (_lockObj)
                {
                    // Overwriting an existing key resets its Created time, so its lifetime
                    // restarts from this call.
                    if (_cache.ContainsKey(key))
                    {
                        _cache[key].Value = value;
                        _cache[key].Created = DateTime.Now;
                    }
                    else
                    {
                        _cache.Add(key, new CacheItem()
                        {
                            Value = value,
                            Created = DateTime.Now
                        });
                    }
                }
                if (_timeoutTimer == null)
                {
                    // 600000 ms is ten minutes. A period of -1 disables repeating, so
                    // OnTimerRemoveElapsed must create the next timer itself.
                    _timeoutTimer = new Timer(OnTimerRemoveElapsed, null, 600000, -1);
                }
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
        }


        private void OnTimerRemoveElapsed(object stateInfo)
        {
            try
            {
                lock (_lockObj)
                {
                    // The expired keys are copied with ToArray before any removal, because
                    // removing from a Dictionary while enumerating it throws.
                    foreach (String key in _cache.Where(item => item.Value.Created.AddMilliseconds(cached) < DateTime.Now)
                                                 .Select(item => item.Key)
                                                 .ToArray())
                    {
                        _cache.Remove(key);
                    }
                }
                _timeoutTimer.Dispose();
                _timeoutTimer = new Timer(OnTimerRemoveElapsed, true, 600000, -1);
            }
            catch (Exception e)
            {
                log.error(e.ToString());
            }
        }

        public Object this[String key]
        {
            get
            {
                try
                {
                    lock (_lockObj)
                    {
                        if (_cache.ContainsKey(key))
                        {
                            // Worked example with cached = 5000 and an entry written at t = 0: a
                            // read at t = 4.9 s returns the value; a read at t = 5.1 s removes the
                            // entry and returns null. At exactly 5 s this read treats the entry as
                            // expired, while the sweep's strict < test would keep it.
                            if (_cache[key].Created.AddMilliseconds(cached) > DateTime.Now)
                            {
                                return _cache[key].Value;
                            }
                            _cache.Remove(key);
                        }
                        return null;
                    }
                }
                catch (Exception e)
                {
                    log.error(e.ToString());
                    return null;
                }
            }
        }

        internal sealed class CacheItem
        {
            public object Value { get; set; }
            public DateTime Created { get; set; }
        }
    }
}
