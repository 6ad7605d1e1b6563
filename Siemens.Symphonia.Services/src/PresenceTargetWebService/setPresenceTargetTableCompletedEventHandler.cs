namespace Siemens.Symphonia.Services.PresenceTargetWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void setPresenceTargetTableCompletedEventHandler(object sender, setPresenceTargetTableCompletedEventArgs e);
}
