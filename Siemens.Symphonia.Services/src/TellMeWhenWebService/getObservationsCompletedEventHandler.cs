namespace Siemens.Symphonia.Services.TellMeWhenWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void getObservationsCompletedEventHandler(object sender, getObservationsCompletedEventArgs e);
}
