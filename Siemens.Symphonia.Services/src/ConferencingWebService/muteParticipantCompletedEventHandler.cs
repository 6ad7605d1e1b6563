namespace Siemens.Symphonia.Services.ConferencingWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void muteParticipantCompletedEventHandler(object sender, muteParticipantCompletedEventArgs e);
}
