namespace Siemens.Symphonia.Services.PresenceWebService31 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void deleteACLCompletedEventHandler(object sender, deleteACLCompletedEventArgs e);
}
