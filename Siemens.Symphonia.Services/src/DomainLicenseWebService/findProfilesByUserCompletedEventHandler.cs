namespace Siemens.Symphonia.Services.DomainLicenseWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void findProfilesByUserCompletedEventHandler(object sender, findProfilesByUserCompletedEventArgs e);
}
