namespace Siemens.Symphonia.Services.ContactConfigurationWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void getPrivateContactSystemDefaultCompletedEventHandler(object sender, getPrivateContactSystemDefaultCompletedEventArgs e);
}
