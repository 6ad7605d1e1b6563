using System;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.IO.Compression;
using log4net;
using log4net.Config;

using fenlaVik;

namespace contactcard.remote
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://contactcard.remote")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://contactcard.remote", IsNullable = false)]

    public partial class settings
    {
        private string serverField;

        private string portField;

        public string server
        {
            get
            {
                return this.serverField;
            }
            set
            {
                this.serverField = value;
            }
        }

        public string port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }
    }
}
