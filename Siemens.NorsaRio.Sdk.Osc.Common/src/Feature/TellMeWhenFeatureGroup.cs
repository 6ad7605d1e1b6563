namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// The TellMeWhen features of the feature configuration, one attribute each; an attribute missing from
    /// the file means the feature is disabled.
    /// </summary>
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class TellMeWhenFeatureGroup
    {

        private bool createObservationField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool createObservation
        {
            get
            {
                return this.createObservationField;
            }
            set
            {
                this.createObservationField = value;
            }
        }

        public bool isCreateObservationEnabled()
        {
            return this.createObservationField;
        }
    }
}
