/*
 * Overrides two members of the abstract deployment base to return fixed Outlook-specific strings,
 * a hosting identifier and a ribbon XML prefix.
 */
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Deployment.Standalone
{
    public class OutlookDeployment : AbstractDeploymentConfiguration
    {
        public OutlookDeployment()
            : base()
        {
        }

        public override string getHostingID()
        {
            // The value is a constant, so every call returns the same identifier.
            return "OSC_OUTLOOK";
        }

        public override string getRibbonXMLDeclarationPrefix()
        {
            return "Outlook";
        }
    }
}
