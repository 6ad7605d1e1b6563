namespace Siemens.Symphonia.Services.ConferencingWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void getConferencesByFilterCompletedEventHandler(object sender, getConferencesByFilterCompletedEventArgs e);
}
