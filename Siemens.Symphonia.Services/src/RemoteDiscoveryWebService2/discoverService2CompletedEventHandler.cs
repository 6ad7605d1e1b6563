namespace Siemens.Symphonia.Services.RemoteDiscoveryWebService2 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void discoverService2CompletedEventHandler(object sender, discoverService2CompletedEventArgs e);
}
