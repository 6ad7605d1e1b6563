/*
 * Loads every value under a fixed registry root in the local machine hive once, when the single
 * instance is first requested. It answers lookups by a key relative to that root.
 */
using OCDIAG.Utils;
using System;
using System.Collections.Generic;

namespace OCDIAG.Data
{
    class LotusNotesRegistry
    {
        private IDictionary<String, String> paramList;

        /// <summary>
        /// Relative keys: get joins the root, a backslash and the key, so PARAM_DATADIR is looked
        /// up as the root followed by \8.0\DataPath.
        /// </summary>
        public static String PARAM_DATADIR = "8.0\\DataPath";
        public static String PARAM_PROGDIR = "8.0\\Path";
        public static String PARAM_NOTESVERSION = "8.0\\Version";
        public static String PARAM_MULTIUSER = "8.0\\MultiUser";

        private static LotusNotesRegistry INSTANCE = null;

        public static LotusNotesRegistry getInstance()
        {
            if (INSTANCE == null)
            {
                INSTANCE = new LotusNotesRegistry();
            }
            return INSTANCE;
        }

        public IDictionary<String, String> getParamList()
        {
            return paramList;
        }

        /// <summary>
        /// On a missing key TryGetValue sets result to null, so the caller gets null rather than
        /// "?". A null paramList throws inside the try and also yields null.
        /// </summary>
        public String get(String key)
        {
            String result = "?";
            try
            {
                bool res = paramList.TryGetValue("Software\\Lotus\\Notes\\" + key, out result);
            }
            catch (Exception)
            {
                result = null;
            }

            return result; 
        }

        private LotusNotesRegistry()
        {
            var registryUtils = new RegistryUtils("LocalMachine");

            paramList = registryUtils.getListForSubKey("Software\\Lotus\\Notes");
        }

    }
}
