namespace Siemens.Symphonia.Services.TellMeWhenWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void setObservationCompletedEventHandler(object sender, setObservationCompletedEventArgs e);
}
