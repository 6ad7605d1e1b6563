/*
 * Plain serializable data objects holding a type string, a WinFile, a zip folder name, a label, a
 * delete-after-zip flag, a target collection and an array of key/value parameters. Each property
 * only reads or writes its backing field, with no checks.
 */
using System;
using System.Xml.Serialization;

namespace OCDIAG.Data
{
    [Serializable()]
    public class Provider
    {
        /// <summary>
        /// Delegates to the full constructor with an empty string, not null, as the target
        /// collection.
        /// </summary>
        public Provider(string type ,WinFile wFile, string zipDir, string label, bool deleteAfterZip, ProviderPara[] custom) : this(type,wFile,zipDir,label,deleteAfterZip,"",custom)
        {
        }

        public Provider(string type, WinFile wFile, string zipDir, string label, bool deleteAfterZip
            , string targetCollection , ProviderPara[] custom)
        {
            _providerType = type;
            _providerFile = wFile;
            _innerZipDir = zipDir;
            _label = label;
            _custom = custom;
            _deleteAfterZip = deleteAfterZip;
            _targetCollection = targetCollection;
        }

        /// <summary>
        /// Leaves every field at its default; XmlSerializer needs a public parameterless
        /// constructor to create the object before it sets the properties.
        /// </summary>
        public Provider()
        {

        }

        private string _providerType = null;
        /// <summary>
        /// ProvderType is the public name of _providerType; XmlSerializer uses public property
        /// names as element names, so renaming it changes the serialized form.
        /// </summary>
        public string ProvderType
        {
            get { return _providerType; }
            set { _providerType = value; }
        }

        private WinFile _providerFile = null;
        public WinFile ProviderFile
        {
            get { return _providerFile; }
            set { _providerFile = value; }
        }

        private string _innerZipDir = null;
        public string InnerZipDir
        {
            get { return _innerZipDir; }
            set { _innerZipDir = value; }
        }

        private string _label = null;
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        private string _targetCollection = null;
        public string TargetCollection
        {
            get { return _targetCollection; }
            set { _targetCollection = value; }
        }

        /// <summary>
        /// Has no initializer, so Custom is null until it is set.
        /// </summary>
        private ProviderPara[] _custom;
        public ProviderPara[] Custom
        {
            get { return _custom; }
            set { _custom = value; }
        }


        private bool _deleteAfterZip = false;
        public bool DeleteAfterZip
        {
            get { return _deleteAfterZip; }
            set { _deleteAfterZip = value; }
        }
    }

    /// <summary>
    /// XmlRoot sets the element name used when a ProviderPara is serialized as the document root.
    /// </summary>
    [XmlRoot("ProviderPara")]
    [Serializable()]
    public class ProviderPara
    {
        public ProviderPara() { }

        public ProviderPara(string k, string v)
        {
            _key = k;
            _value = v;
        }

        private string _value;

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private string _key;

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
    }

}
