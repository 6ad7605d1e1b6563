namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Contact
{
    /// <summary>
    /// A directory connector of the desktop client, i.e. one contact source (a personal contact
    /// list, a shared directory, ...). Its id is the name the search operations take in their
    /// directoryConnectors arguments.
    /// </summary>
    public class Connector
    {
        /// <summary>
        /// The kind of connectors getConnectors asks for. ALL asks for every kind.
        /// </summary>
        public enum ConnectorType
        {
            ALL = 0,
            PERSONAL,
            SHARED
        }

        private string idField;
        private string nameField;
        private bool enabledField;
        private bool writableField;

        public Connector(string id, string name, bool enabled, bool writable)
        {
            this.idField = id;
            this.nameField = name;
            this.enabledField = enabled;
            this.writableField = writable;
        }

        /// <summary>
        /// The connector id, as passed in the directoryConnectors arguments.
        /// </summary>
        public string getId()
        {
            return this.idField;
        }

        /// <summary>
        /// The displayable name of the connector.
        /// </summary>
        public string getName()
        {
            return this.nameField;
        }

        public bool isEnabled()
        {
            return this.enabledField;
        }

        /// <summary>
        /// True only if contacts can be added to or changed in this connector.
        /// </summary>
        public bool isWritable()
        {
            return this.writableField;
        }

        public override string ToString()
        {
            return "<Connector Id=\"" + this.idField + "\" Name=\"" + this.nameField + "\" Enabled=\"" + this.enabledField +
                   "\" Writable=\"" + this.writableField + "\" />\n";
        }
    }
}
