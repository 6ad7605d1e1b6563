namespace Siemens.Net.Ipc.MetaDataObjects {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.siemens.com/Siemens.Net.IPC.MetaDataObjects")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.siemens.com/Siemens.Net.IPC.MetaDataObjects", IsNullable=false)]
    public partial class MetaDataMsg {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("event", typeof(Event))]
        [System.Xml.Serialization.XmlElementAttribute("reply", typeof(Reply))]
        [System.Xml.Serialization.XmlElementAttribute("request", typeof(Request))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.IPC.MetaDataObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MetaDataEvent))]
    public partial class Event {
        
        private int sequenceNumberField;
        
        public int sequenceNumber {
            get {
                return this.sequenceNumberField;
            }
            set {
                this.sequenceNumberField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.IPC.MetaDataObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MetaDataReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReleaseClientConnectionReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ErrorReply))]
    public partial class Reply {
        
        private int correlationIdField;
        
        private bool successfulField;
        
        public int correlationId {
            get {
                return this.correlationIdField;
            }
            set {
                this.correlationIdField = value;
            }
        }
        
        public bool successful {
            get {
                return this.successfulField;
            }
            set {
                this.successfulField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.IPC.MetaDataObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReleaseClientConnectionReply))]
    public partial class MetaDataReply : Reply {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.IPC.MetaDataObjects")]
    public partial class ReleaseClientConnectionReply : MetaDataReply {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.IPC.MetaDataObjects")]
    public partial class ErrorReply : Reply {
        
        private int errorCodeField;
        
        private string errorMsgField;
        
        public int errorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
        
        public string errorMsg {
            get {
                return this.errorMsgField;
            }
            set {
                this.errorMsgField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.IPC.MetaDataObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MetaDataRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReleaseClientConnectionRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateClientConnectionRequest))]
    public partial class Request {
        
        private int correlationIdField;
        
        public int correlationId {
            get {
                return this.correlationIdField;
            }
            set {
                this.correlationIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.IPC.MetaDataObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReleaseClientConnectionRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateClientConnectionRequest))]
    public partial class MetaDataRequest : Request {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.IPC.MetaDataObjects")]
    public partial class ReleaseClientConnectionRequest : MetaDataRequest {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.IPC.MetaDataObjects")]
    public partial class CreateClientConnectionRequest : MetaDataRequest {
        
        private string pipeNameField;
        
        public string pipeName {
            get {
                return this.pipeNameField;
            }
            set {
                this.pipeNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.Net.IPC.MetaDataObjects")]
    public partial class MetaDataEvent : Event {
    }
}
