namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles
{
    /*-----------------------------------------------------------------------
     * Type: GroupwareAfterStartTrigger
     *
     * Description: type to represent a groupware event trigger for the presence state automation
     -----------------------------------------------------------------------*/
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.vendor.example/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles")]
    public class GroupwareAfterStartTrigger : Trigger
    {
    }
}
