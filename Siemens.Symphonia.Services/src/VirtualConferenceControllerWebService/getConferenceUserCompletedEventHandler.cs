namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void getConferenceUserCompletedEventHandler(object sender, getConferenceUserCompletedEventArgs e);
}
