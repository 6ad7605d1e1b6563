namespace Siemens.Symphonia.Services.JournalFacadeWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void enableEventingCompletedEventHandler(object sender, enableEventingCompletedEventArgs e);
}
