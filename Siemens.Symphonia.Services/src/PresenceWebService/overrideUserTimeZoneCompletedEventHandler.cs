namespace Siemens.Symphonia.Services.PresenceWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void overrideUserTimeZoneCompletedEventHandler(object sender, overrideUserTimeZoneCompletedEventArgs e);
}
