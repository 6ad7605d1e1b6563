namespace Siemens.Symphonia.Services.UserPreferencesWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void deleteCompletedEventHandler(object sender, deleteCompletedEventArgs e);
}
