namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void unmuteParticipantCompletedEventHandler(object sender, unmuteParticipantCompletedEventArgs e);
}
