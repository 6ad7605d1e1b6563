namespace Siemens.Symphonia.Services.PresenceWebService31 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void clearUserTimeZoneCompletedEventHandler(object sender, clearUserTimeZoneCompletedEventArgs e);
}
