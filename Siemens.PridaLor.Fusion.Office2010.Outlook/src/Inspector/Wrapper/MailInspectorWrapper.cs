/*
 * Wraps an inspector showing a mail item and sets up its ribbon controls when the item opens. The
 * base class resolves the communication address first. The deployment configuration then supplies
 * control descriptions, and each valid one is instantiated by class name through reflection with
 * its control id. Controls that depend on the address receive it, and every control is registered
 * in wrappedRibbonControls, where getRibbonControlWrapper finds it. For mail already sent, with
 * dock mode configured, a web client task pane is docked to the right of this inspector. Any
 * failure is logged and the inspector falls back to Outlook's default behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Office.Interop.Outlook;
using System.Reflection;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Properties;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.ProviderHelper;
using Microsoft.Office.Core;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper
{
    public class MailInspectorWrapper : AbstractCallBasedInspectorWrapper
    {
        List<WrappedControlDescription> wrappers = null;
        protected MailItem Item = null;
        public webclient_NavigateControl webControl;
        public Microsoft.Office.Tools.CustomTaskPane webclient_TaskPane;
        Microsoft.Office.Interop.Outlook.Inspector current_mailInspector;
        Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.IConfiguration configuration;

        public MailInspectorWrapper(Microsoft.Office.Interop.Outlook.Inspector inspector)
            : base(inspector)
        {
            current_mailInspector = inspector;
        }
     
        protected override void Item_Open(ref bool Cancel)
        {
            log.info("MailInspector wrapper opened");
            // The base must run first, because communicationAddress and the resolver used by
            // isMyOwn below are set there.
            base.Item_Open(ref Cancel);
            // The as cast leaves Item null when the current item is not a MailItem.
            Item = getInspector().CurrentItem as MailItem;
          
            try
            {
                IDeploymentConfiguration dc = DeploymentFactory.getDeploymentConfiguration(Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources.OutlookDeployment);
                
                if (dc != null)
                {
                    log.info("Create and register RibbonControlWrapper read from deployment.");
                    wrappers = dc.getInspectorMailReadWrappedControls();
                    if (wrappers != null)
                    {
                        IRibbonControlWrapper currentWrapper = null;
                        foreach (WrappedControlDescription ctlDescription in wrappers)
                        {
                            if (ctlDescription.isValid())
                            {
                                // The class is looked up in the executing assembly, with the
                                // control id as the only constructor argument. An error in
                                // creation or in the cast is outside the inner try, so it ends the
                                // whole loop through the outer catch.
                                currentWrapper = (IRibbonControlWrapper)System.Activator.CreateInstance(Assembly.GetExecutingAssembly().FullName, ctlDescription.getClassName(), false, BindingFlags.CreateInstance, null, new object[] { ctlDescription.getControlId() }, null, null).Unwrap();
                                try
                                {
                                    ICommunicationAddressDependentWrapper cadw = currentWrapper as ICommunicationAddressDependentWrapper;
                                    if (cadw != null)
                                    {
                                        cadw.setCommunicationAddress(this.communicationAddress);
                                        cadw.setIsMyOwn(this.isMyOwn());
                                    }
                                    // Dictionary.Add throws on a control id that is already
                                    // registered. The inner catch logs this and keeps the earlier
                                    // wrapper.
                                    wrappedRibbonControls.Add(ctlDescription.getControlId(), currentWrapper);
                                }
                                catch (System.Exception e)
                                {
                                    log.error("Caught an unexpected Exception while adding a specific ButtonWrapper read from the deployment configuration having the key: " + ctlDescription.getControlId() + ".", e);
                                }
                            }
                        }
                        // automatic open webclient, if configuration set
                        if (webControl == null && Item.Sent == true)
                        {
                            configuration = ConfigurationManager.readConfiguration();
                            if (configuration.DockModeEnabled())
                            {
                                webControl = new webclient_NavigateControl();
                                // The pane is attached to this wrapper's own inspector window, not
                                // to the explorer.
                                webclient_TaskPane = Globals.ThisAddIn.CustomTaskPanes.Add(webControl, "Fusion e-mail is now embedded", current_mailInspector);
                                webclient_TaskPane.Width = 400;
                                webclient_TaskPane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;
                                // With NoChange, the user cannot move the pane away from the right
                                // edge.
                                webclient_TaskPane.DockPositionRestrict = MsoCTPDockPositionRestrict.msoCTPDockPositionRestrictNoChange;
                                webControl.Navigate(Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.WEBCLIENT_FEATURES.e_mail_ex_cha_only);
                                // The pane is shown only after its size, docking and target page
                                // have been set.
                                webclient_TaskPane.Visible = true;
                            }
                        }
                    }
                }
                else
                {
                    // With no deployment, no ribbon controls are registered, so
                    // getRibbonControlWrapper returns null for every id.
                    log.error("Unable to read deployment configuration, using default.");
                }
            }
            catch (System.Exception e)
            {
                log.error("Exeception during initialization. Use the Outlook default! {0}", e);
            }
        }
    }
}
