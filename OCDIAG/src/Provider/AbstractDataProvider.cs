using OCDIAG.Data;
using System;
using System.Collections.Generic;

namespace OCDIAG.Provider
{
    /// <summary>
    /// Class containig some basic functions (also methods that are overwritten in nearly every subclass)
    /// </summary>
    abstract class AbstractDataProvider : IDataProvider
    {
        /// <summary>
        /// The output file or source path, reached directly by subclasses. Some subclasses replace
        /// it or leave it null.
        /// </summary>
        internal WinFile winFile = null;
        private string innerZipDir = null;
        private string label = null;
        private string targetCollection = null;
        private bool _deleteAfterZip = false;
        internal ProviderPara[] parameters;
        internal AbstractDataProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
        {
            this.winFile = wFile;
            this.innerZipDir = innerDir;
            this.label = label;
            this.parameters = para;
            this._deleteAfterZip = deleteAfter;
            this.targetCollection = targetCollection;
        }
        /// <summary>
        /// This constructor leaves winFile and targetCollection null, so subclasses created this
        /// way must set the file through setWinFile.
        /// </summary>
        internal AbstractDataProvider(string innerDir, string label, bool deleteAfter, ProviderPara[] para)
        {            
            this.innerZipDir = innerDir;
            this.label = label;
            this.parameters = para;
            this._deleteAfterZip = deleteAfter;            
        }

        public AbstractDataProvider()
        {
        }

        public void setWinFile(WinFile wFile)
        {
            this.winFile = wFile;
        }

        public string getInnerZipDir()
        {
            return innerZipDir;
        }

        public void setInnerZipDir(string dir)
        {
            this.innerZipDir = dir;
        }

        /// <summary>
        /// The default "" means files are placed directly under the provider's inner zip directory.
        /// Subclasses override this to sort files into subfolders.
        /// </summary>
        public virtual string getInnerZipDirPath(String fileName)
        {
            return "";
        }

        public string getLabel()
        {
            return label;
        }

        public string getTargetCollection()
        {
            return targetCollection;
        }

        /// <summary>
        /// Get a human readable Information about the content of the the Dataprovider
        /// </summary>
        /// <returns></returns>
        public virtual string provideInfoAsText()
        {
            // Returns null for providers that have no text form.
            return null;
        }

        /// <summary>
        /// provide "delete after zip"
        /// </summary>
        /// <returns></returns>
        public bool deleteAfterZip()
        {
            return _deleteAfterZip;
        }

        /// <summary>
        /// create a list for the zip file
        /// </summary>
        /// <returns></returns>
        public abstract IList<string> provideInfoToZip();

    }

}
