/*
 * Supplies fixed deployment settings by overriding two methods of the base configuration class:
 * one returns the hosting ID, the other returns the ribbon XML declaration prefix.
 */
using System;

using Microsoft.Win32;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Deployment.MocBundle
{
    public class OutlookDeployment : AbstractDeploymentConfiguration
    {
        public OutlookDeployment()
            : base()
        {

        }
        public override String getHostingID()
        {
            return "OSC_MOC";
        }

        public override String getRibbonXMLDeclarationPrefix()
        {
            return "LyncBundle";
        }

    }
}
