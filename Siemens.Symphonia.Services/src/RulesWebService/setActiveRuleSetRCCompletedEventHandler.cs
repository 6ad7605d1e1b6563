namespace Siemens.Symphonia.Services.RulesWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void setActiveRuleSetRCCompletedEventHandler(object sender, setActiveRuleSetRCCompletedEventArgs e);
}
