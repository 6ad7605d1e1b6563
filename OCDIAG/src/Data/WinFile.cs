using System;

namespace OCDIAG.Data
{
    /// <summary>
    /// Holds the location of a file and the folder type of the file.
    /// </summary>
    [Serializable]	
    public class WinFile
    {
        //root of file
        private Root.Folder _root;
        //file location without root
        private String _file;

        public WinFile()
        {
            // Defaults to Root.Folder.IGNORE with an empty relative path.
            _root = OCDIAG.Data.Root.Folder.IGNORE;
            _file = "";
        }

        public WinFile(Root.Folder root, String f)
        {
            _root = root;
            _file = f;
        }

        public OCDIAG.Data.Root.Folder Root
        {
            get { return _root; }
            set { _root = value; }
        }
        public string File
        {
            get { return _file; }
            set { _file = value; }
        }

        /// <summary>
        /// Get the full file location.
        /// </summary>
        /// <returns>
        /// The full file location or an empty string if invalid file.
        /// </returns>
        public String getFile()
        {
            // Any exception from Root.getPath is swallowed and an empty string is returned, so
            // callers should treat an empty result as invalid.
            String res = "";
            try
            {
                // _file is appended without adding a separator, so it must fit whatever ending
                // getPath gives.
                res = OCDIAG.Data.Root.getPath(_root) + _file;
            }
            catch (Exception)
            {
            }

            return res;
        }

    }
}
