/*
 * Stores eleven boolean switches behind read/write properties that implement IUIConfig. Each
 * property reads and writes its own private field with no checks or side effects. A new instance
 * has only ODC set to true; every other flag starts false. The Serializable attribute lets
 * serializers that honour it write and read instances, for example as part of a larger
 * configuration object.
 */
using System;

namespace OCDIAG.Data
{

    /// <summary>
    /// Mit Hilfe dieser Klasse kann die UI und das Verhalten der
    /// UI gesteuert werden.
    /// </summary>
    [Serializable]
    public class UIConfigImpl : IUIConfig
    {

        #region Implementation of IUIConfig

        /// <summary>
        /// The only flag that defaults to true, through the initializer of _odc.
        /// </summary>
        public bool ODC
        {
            get
            {
                return _odc;
            }

            set
            {
                _odc = value;
            }
        }

        public bool PROXY
        {
            get
            {
                return _proxy;
            }

            set
            {
                _proxy = value;
            }
        }

        public bool OLK
        {
            get
            {
                return _olk;
            }

            set
            {
                _olk = value;
            }
        }

        public bool NOTES
        {
            get
            {
                return _notes;
            }

            set
            {
                _notes = value;
            }
        }

        public bool VSTO
        {
            get
            {
                return _vsto;
            }

            set
            {
                _vsto = value;
            }
        }

        public bool MOC
        {
            get
            {
                return _moc;
            }

            set
            {
                _moc = value;
            }
        }
        /// <summary>
        /// Like every flag here, setting it only stores the value; nothing else is notified.
        /// </summary>
        public bool EXECUTOR
        {
            get
            {
                return _executor;
            }

            set
            {
                _executor = value;
            }
        }
        public bool SAMETIME
        {
            get
            {
                return _sametime;
            }

            set
            {
                _sametime = value;
            }
        }

        public bool TEAMCENTER
        {
            get
            {
                return _teamcenter;
            }

            set
            {
                _teamcenter = value;
            }
        }
        
        public bool LYNC
        {
            get
            {
                return _lync;
            }

            set
            {
                _lync = value;
            }
        }   
        
        public bool EXTENSIONS
        {
            get
            {
                return _extensions;
            }

            set
            {
                _extensions = value;
            }
        }   
        #endregion
   
        /// <summary>
        /// Defaults for a new instance: _odc true, all other flags false.
        /// </summary>
        private bool _odc = true;
        private bool _olk = false;
        private bool _vsto = false;        
        private bool _notes = false;
        private bool _moc = false;
        private bool _executor = false;
        private bool _proxy = false;
        private bool _sametime = false;
        private bool _teamcenter = false;
        private bool _lync = false;
        private bool _extensions = false;
    }
}
