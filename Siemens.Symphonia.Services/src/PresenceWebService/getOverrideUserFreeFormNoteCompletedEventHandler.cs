namespace Siemens.Symphonia.Services.PresenceWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void getOverrideUserFreeFormNoteCompletedEventHandler(object sender, getOverrideUserFreeFormNoteCompletedEventArgs e);
}
