namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.SoftwareUpdate {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Common.SoftwareUpdate")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Common.SoftwareUpdate", IsNullable=false)]
    public class Setup {
        
        private Product[] productsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("product", IsNullable=false)]
        public Product[] products {
            get {
                return this.productsField;
            }
            set {
                this.productsField = value;
            }
        }
    }        
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Common.SoftwareUpdate")]
    public class Product {
        
        private string nameField;
        
        private string versionField;
        
        private string launcherField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string launcher {
            get {
                return this.launcherField;
            }
            set {
                this.launcherField = value;
            }
        }
    }
}
