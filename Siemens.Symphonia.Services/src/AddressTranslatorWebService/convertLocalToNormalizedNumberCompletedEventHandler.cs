namespace Siemens.Symphonia.Services.AddressTranslatorWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void convertLocalToNormalizedNumberCompletedEventHandler(object sender, convertLocalToNormalizedNumberCompletedEventArgs e);
}
