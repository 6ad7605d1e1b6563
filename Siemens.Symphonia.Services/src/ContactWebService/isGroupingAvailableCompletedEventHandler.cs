namespace Siemens.Symphonia.Services.ContactWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void isGroupingAvailableCompletedEventHandler(object sender, isGroupingAvailableCompletedEventArgs e);
}
