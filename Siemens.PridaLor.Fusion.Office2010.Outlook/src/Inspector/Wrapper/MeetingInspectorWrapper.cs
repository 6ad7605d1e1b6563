/*
 * When a meeting item's inspector opens, Item_Open reads the deployment configuration named by the
 * OutlookDeployment resource string and turns each valid meeting control description in it into a
 * ribbon control wrapper. Each wrapper class is built by reflection from its class name inside
 * this assembly, with the control id as its only constructor argument. It is then stored in the
 * inherited wrappedRibbonControls under that id. Wrappers that depend on a communication address
 * are given this inspector's address and ownership flag before being stored. Errors are logged and
 * never rethrown, so Outlook keeps opening the item with whatever controls were registered.
 */
using Microsoft.Office.Interop.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Properties;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using System;
using System.Collections.Generic;
using System.Reflection;
using Resources = Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper
{
    /// <summary>
    /// Encapsulates the <see cref="Microsoft.Office.Interop.Outlook.Inspector"/> instance of a <see cref="MeetingItem"/> and registers
    /// the ribbon control wrappers read from the deployment configuration when the item is opened.
    /// </summary>
    /// <seealso cref="Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper.AbstractInspectorWrapper" />
    public class MeetingInspectorWrapper : AbstractCallBasedInspectorWrapper
    {
        /// <summary>
        /// List of wrappers.
        /// </summary>
        private List<WrappedControlDescription> wrappers;

        /// <summary>
        /// Protected meeting item.
        /// </summary>
        protected MeetingItem Item;

        /// <summary>
        /// Constructs a new instance of <see cref="Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper.MeetingInspectorWrapper"/>
        /// with the given Outlook Inspector.
        /// </summary>
        /// <param name="inspector">The <see cref="T:Microsoft.Office.Interop.Outlook.Inspector" />.</param>
        public MeetingInspectorWrapper(Microsoft.Office.Interop.Outlook.Inspector inspector)
            : base(inspector)
        {
        }

        /// <summary>
        /// Handles the open event of the inspector item.
        /// </summary>
        /// <param name="Cancel">Set to true to cancel opening the item.</param>
        protected override void Item_Open(ref bool Cancel)
        {
            log.info("MeetingInspector wrapper opened");
            // The base handler runs before any wrapper is created. Cancel is not checked
            // afterwards, so wrappers are still registered even if the base sets it.
            base.Item_Open(ref Cancel);

            try
            {
                IDeploymentConfiguration configuration = DeploymentFactory.getDeploymentConfiguration(Properties.Resources.OutlookDeployment);

                if (configuration != null)
                {
                    log.info("Create and register RibbonControlWrapper read from deployment.");
                    // The list is kept in the wrappers field; a null result skips registration
                    // without any log entry.
                    wrappers = configuration.getInspectorMeetingWrappedControls();

                    if (wrappers != null)
                    {
                        IRibbonControlWrapper wrapper = null;

                        foreach (WrappedControlDescription wrapperDescription in wrappers)
                        {
                            // Descriptions that fail isValid are skipped silently.
                            if (wrapperDescription.isValid())
                            {
                                // The class name is resolved in the executing assembly and needs a
                                // constructor taking the control id. A failure here is outside the
                                // inner try, so it reaches the outer catch and the remaining
                                // descriptions are not processed.
                                wrapper = (IRibbonControlWrapper)Activator.CreateInstance(Assembly.GetExecutingAssembly().FullName, wrapperDescription.getClassName(),
                                    false, BindingFlags.CreateInstance, null, new object[] { wrapperDescription.getControlId() }, null, null).Unwrap();
                                try
                                {
                                    ICommunicationAddressDependentWrapper communicationAddressDependentWrapper = wrapper as ICommunicationAddressDependentWrapper;

                                    // Wrappers without this interface are stored just as created.
                                    if (communicationAddressDependentWrapper != null)
                                    {
                                        communicationAddressDependentWrapper.setCommunicationAddress(this.communicationAddress);
                                        communicationAddressDependentWrapper.setIsMyOwn(this.isMyOwn());
                                    }

                                    // An exception here, like one from the setters above, is
                                    // logged and the loop moves on to the next description.
                                    this.wrappedRibbonControls.Add(wrapperDescription.getControlId(), wrapper);
                                }
                                catch (System.Exception ex)
                                {
                                    log.error("Caught an unexpected Exception while adding a specific ButtonWrapper read from the deployment configuration having the key: " + wrapperDescription.getControlId() + ".", ex);
                                }
                            }
                        }
                    }
                }
                else
                {
                    log.error("Unable to read deployment configuration, using default.");
                }
            }
            catch (System.Exception e)
            {
                // This catch also covers failures while reading the configuration itself.
                log.error("Exeception during initialization. Use the Outlook default! {0}", e);
            }
        }
    }
}
