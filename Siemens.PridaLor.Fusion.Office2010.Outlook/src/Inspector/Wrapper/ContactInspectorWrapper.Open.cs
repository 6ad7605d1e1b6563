/*
 * Handles the opening of a contact inspector. After the base open, it hooks property changes on
 * the contact and builds the ribbon control wrappers the deployment configuration lists. Each
 * valid description names a class in this assembly, which is created by reflection with the
 * control id as its constructor argument and stored under that id. Wrappers that depend on a
 * communication address also receive this wrapper's address and ownership flag.
 */
using System.Reflection;
using Microsoft.Office.Interop.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper
{
    public partial class ContactInspectorWrapper
    {
        /// <summary>
        /// Creates the contact inspector's control wrappers named by the deployment for the opened
        /// contact, and resolves the contact again whenever one of its properties changes.
        /// </summary>
        protected override void Item_Open(ref bool Cancel)
        {
            log.info("ContactInspector wrapper opened");
            base.Item_Open(ref Cancel);
            // A current item that is not a contact gives null here, and then no property-change
            // handler is attached.
            Item = getInspector().CurrentItem as ContactItem;
            if (Item != null)
            {
                Item.PropertyChange += Item_PropertyChange;
            }
            try
            {
                IDeploymentConfiguration dc = DeploymentFactory.getDeploymentConfiguration(Properties.Resources.OutlookDeployment);
                // A missing configuration and a configuration without a wrapper list are handled
                // the same way.
                wrappers = dc == null ? null : dc.getInspectorContactWrappedControls();
                if (wrappers == null)
                {
                    log.error("Unable to read deployment configuration, using default.");
                    // Returning here adds no wrapper during this open; the log message calls this
                    // using the default.
                    return;
                }
                foreach (WrappedControlDescription description in wrappers)
                {
                    if (description.isValid())
                    {
                        // The class name is resolved in the executing assembly, with the control
                        // id as the only constructor argument. An exception here goes to the catch
                        // below and ends the loop, so the descriptions after it are not processed.
                        IRibbonControlWrapper wrapper = (IRibbonControlWrapper)System.Activator.CreateInstance(Assembly.GetExecutingAssembly().FullName, description.getClassName(), false, BindingFlags.CreateInstance, null, new object[] { description.getControlId() }, null, null).Unwrap();
                        ICommunicationAddressDependentWrapper cadw = wrapper as ICommunicationAddressDependentWrapper;
                        if (cadw != null)
                        {
                            cadw.setCommunicationAddress(this.communicationAddress);
                            cadw.setIsMyOwn(this.isMyOwn());
                        }
                        // Indexer assignment: a second description with the same control id
                        // replaces the earlier wrapper instead of throwing.
                        wrappedRibbonControls[description.getControlId()] = wrapper;
                    }
                }
            }
            catch (System.Exception e)
            {
                log.error("Exeception during initialization. Use the Outlook default! {0}", e);
            }
        }
    }
}
