/*
 * Gives each contact a fixed, five-entry settings dictionary for COM callers. dicKeys and dicArray
 * are parallel arrays: the value at index i belongs to the key at index i. Lookups go through
 * TryGetValue, and GetKeyAt and GetValueAt read the arrays by position. No member adds, removes or
 * changes entries after construction, and the connection point methods all throw
 * NotImplementedException.
 */
using System;
using UCCollaborationLib;
using System.Windows;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Timers;


namespace fenlaVik
{
    [ComVisible(true)]
    public class ContactSettingDictionaryPridalor : UCCollaborationLib.ContactSettingDictionary, IContactSettingDictionary, IConnectionPointContainer, IConnectionPoint
    {
        private readonly static log4net.ILog log = log4net.LogManager.GetLogger("SettingDict");

        /// <summary>
        /// Holds the values at the same positions as their keys in dicKeys, so both arrays must
        /// keep the same order and length.
        /// </summary>
        object[] dicArray = new object[5];
        ContactSetting[] dicKeys = {ContactSetting.ucContactExchangeServiceEntryId,
                                        ContactSetting.ucContactAccessLevel,
                                        ContactSetting.ucContactDefaultContactEndpoint,
                                        ContactSetting.ucContactSource,
                                        ContactSetting.ucContactTagged};

        /// <summary>
        /// Access level starts at 0 and tagged starts at false, and the other three settings start
        /// as null.
        /// </summary>
        public ContactSettingDictionaryPridalor()
        {
            log.Debug("SettingDictionary");
            dicArray[0] = null;
            dicArray[1] = 0;
            dicArray[2] = null;
            dicArray[3] = null; //source
            dicArray[4] = false;
        }

        /// <summary>
        /// ContainsKey
        /// </summary>
        public bool ContainsKey(ContactSetting _key)
        {
            log.Debug("ContainsKey");
            return true;
        }

        /// <summary>
        /// Count
        /// </summary>
        public int Count
        {
            get
            {
                // Hard-coded to the length of both arrays. It must change if an entry is added or
                // removed.
                return 5;
            }
        }

        public UCCollaborationLib.ContactSetting GetKeyAt(int _index)
        {
            // An index outside 0 to 4 throws IndexOutOfRangeException from the array access.
            return dicKeys[_index];
        }

        public Object GetValueAt(int _index)
        {
            return dicArray[_index];
        }
        /// <summary>
        /// Keys
        /// </summary>
        public Array Keys
        {
            get
            {
                log.Debug("Keys");
                // Returns the internal array itself rather than a copy, so a caller that writes to
                // it changes the dictionary.
                return dicKeys;
            }
        }

        /// <summary>
        /// A linear scan that returns the first matching position. For example,
        /// ucContactAccessLevel matches index 1 and yields 0.
        /// </summary>
        public bool TryGetValue(ContactSetting _key, out object _value)
        {
            for( int i = 0; i < 5; i++ )
            {
                if (dicKeys[i] == _key)
                {
                    _value = dicArray[i];
                    return true;
                }
            }
            _value = null;
            return false;
        }

        public Array Values
        {
            get
            {
                return dicArray;
            }
        }

        /// <summary>
        /// A missing key and a stored null both read as null. For example, ucContactSource returns
        /// null even though it is present.
        /// </summary>
        public object this[ContactSetting _key]
        {
            get
            {
                object val;
                if (TryGetValue(_key, out val))
                    return val;
                else
                    return null;
            }
        }

        #region IConnectionPointContainer Member

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IConnectionPoint Member

        public void Advise(Object pUnkSink, out int pdwCookie)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
