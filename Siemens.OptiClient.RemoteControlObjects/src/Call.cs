namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Call {
        
        private string idField;
        
        private CallModes callModesField;
        
        private string creationTimeField;
        
        private CallCommand[] commandsField;
        
        private CallCommand defaultCommandField;
        
        private Uri destinationUriField;
        
        private string directionField;
        
        private string disconnectReasonField;
        
        private bool isCallbackCallField;
        
        private string lineField;
        
        private string mediaTypesField;
        
        private string mediaHandlerField;
        
        private string reasonField;
        
        private Uri remoteUriField;
        
        private CallState stateField;
        
        private string stateTimeField;
        
        private bool thirdPartyControlledField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public CallModes CallModes {
            get {
                return this.callModesField;
            }
            set {
                this.callModesField = value;
            }
        }
        
        public string CreationTime {
            get {
                return this.creationTimeField;
            }
            set {
                this.creationTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Commands")]
        public CallCommand[] Commands {
            get {
                return this.commandsField;
            }
            set {
                this.commandsField = value;
            }
        }
        
        public CallCommand DefaultCommand {
            get {
                return this.defaultCommandField;
            }
            set {
                this.defaultCommandField = value;
            }
        }
        
        public Uri DestinationUri {
            get {
                return this.destinationUriField;
            }
            set {
                this.destinationUriField = value;
            }
        }
        
        public string Direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }
        
        public string DisconnectReason {
            get {
                return this.disconnectReasonField;
            }
            set {
                this.disconnectReasonField = value;
            }
        }
        
        public bool IsCallbackCall {
            get {
                return this.isCallbackCallField;
            }
            set {
                this.isCallbackCallField = value;
            }
        }
        
        public string Line {
            get {
                return this.lineField;
            }
            set {
                this.lineField = value;
            }
        }
        
        public string MediaTypes {
            get {
                return this.mediaTypesField;
            }
            set {
                this.mediaTypesField = value;
            }
        }
        
        public string MediaHandler {
            get {
                return this.mediaHandlerField;
            }
            set {
                this.mediaHandlerField = value;
            }
        }
        
        public string Reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }
        
        public Uri RemoteUri {
            get {
                return this.remoteUriField;
            }
            set {
                this.remoteUriField = value;
            }
        }
        
        public CallState State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string StateTime {
            get {
                return this.stateTimeField;
            }
            set {
                this.stateTimeField = value;
            }
        }
        
        public bool ThirdPartyControlled {
            get {
                return this.thirdPartyControlledField;
            }
            set {
                this.thirdPartyControlledField = value;
            }
        }
    }
}
