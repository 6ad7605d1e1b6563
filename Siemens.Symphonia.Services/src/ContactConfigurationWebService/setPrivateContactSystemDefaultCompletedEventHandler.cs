namespace Siemens.Symphonia.Services.ContactConfigurationWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void setPrivateContactSystemDefaultCompletedEventHandler(object sender, setPrivateContactSystemDefaultCompletedEventArgs e);
}
