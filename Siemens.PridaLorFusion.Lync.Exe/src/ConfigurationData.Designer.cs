namespace Siemens.PridaLorFusion.Lync.Exe {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.siemens.example/Siemens.PridaLorFusion.Lync.Exe.LyncConfiguration")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.siemens.example/Siemens.PridaLorFusion.Lync.Exe.LyncConfiguration", IsNullable=false)]
    public class ConfigurationData {
        
        private ConfigVersion configurationVersionField;
        
        private WindowData windowField;
        
        public ConfigVersion ConfigurationVersion {
            get {
                return this.configurationVersionField;
            }
            set {
                this.configurationVersionField = value;
            }
        }
        
        public WindowData Window {
            get {
                return this.windowField;
            }
            set {
                this.windowField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.example/Siemens.PridaLorFusion.Lync.Exe.LyncConfiguration")]
    public class ConfigVersion {
        
        private string versionField;
        
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.example/Siemens.PridaLorFusion.Lync.Exe.LyncConfiguration")]
    public class Size {
        
        private int widthField;
        
        private int heightField;
        
        public int Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        public int Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.example/Siemens.PridaLorFusion.Lync.Exe.LyncConfiguration")]
    public class Point {
        
        private int xField;
        
        private int yField;
        
        public int X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        public int Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.example/Siemens.PridaLorFusion.Lync.Exe.LyncConfiguration")]
    public class WindowData {
        
        private Point locationField;
        
        private Size sizeField;
        
        public Point Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        public Size Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
    }
}
