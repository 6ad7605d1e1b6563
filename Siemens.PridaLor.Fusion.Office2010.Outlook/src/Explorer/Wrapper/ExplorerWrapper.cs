/*
 * Holds the ribbon control wrappers for one Outlook Explorer. initialize reads the deployment
 * configuration and instantiates each valid described wrapper class by name from the executing
 * assembly, passing its control id as the single constructor argument. Each wrapper is stored
 * keyed by that id. getRibbonControlWrapper resolves a ribbon control by direct key lookup or by
 * asking container wrappers, and hands the wrapper its control and explorer on first use. close
 * empties the map.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using static Siemens.PridaLor.Fusion.Office2010.Outlook.Properties.Resources;
using System.Collections.Generic;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Fusion4Office.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.Wrapper
{

    public class ExplorerWrapper : AbstractExplorerWrapper
    {

        private List<WrappedControlDescription> wrappers;
        /// <summary>
        /// Initialised inline, so the map exists before any constructor body runs and whenever
        /// initialize is invoked.
        /// </summary>
        private readonly Dictionary<string, IRibbonControlWrapper> wrappedRibbonControls = new Dictionary<string, IRibbonControlWrapper>();

        public ExplorerWrapper(Microsoft.Office.Interop.Outlook.Explorer explorer) : base(explorer)
        {
        }

        protected override void initialize()
        {
            log.info("Initialize");

            try
            {
                IDeploymentConfiguration deployment = DeploymentFactory.getDeploymentConfiguration(OutlookDeployment);
                if (deployment != null)
                {
                    log.info("Create and register RibbonControlWrapper read from deployment.");
                    wrappers = deployment.getExplorerWrappedControls();
                    if (wrappers != null)
                    {
                        IRibbonControlWrapper wrapperToBeAdded = null;
                        foreach (WrappedControlDescription wrapperToBeCreated in wrappers)
                        {
                            // Descriptions failing isValid are skipped without logging.
                            if (wrapperToBeCreated.isValid())
                            {
                                // Reflection resolves the class name in this assembly and calls a
                                // constructor taking the control id string. An exception here is
                                // outside the inner try, so it ends the loop and falls to the
                                // outer catch. Wrappers added before it stay registered.
                                wrapperToBeAdded = (IRibbonControlWrapper)Activator.CreateInstance(System.Reflection.Assembly.GetExecutingAssembly().FullName, wrapperToBeCreated.getClassName(), false, System.Reflection.BindingFlags.CreateInstance, null, new object[] { wrapperToBeCreated.getControlId() }, null, null).Unwrap();
                                try
                                {
                                    // Dictionary.Add throws on a duplicate control id; the catch
                                    // logs it, and the first registered wrapper stays.
                                    wrappedRibbonControls.Add(wrapperToBeCreated.getControlId(), wrapperToBeAdded);
                                }
                                catch (System.Exception ee)
                                {
                                    log.error("Caught an unexpected Exception while adding a specific ButtonWrapper read from the deployment configuration having the key: " + wrapperToBeCreated.getControlId() + ".", ee);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no deployment the map stays empty, so every lookup returns null.
                    log.error("Unable to read deployment configuration, using default.");
                }
            }
            catch (System.Exception e)
            {
                log.error("Exeception during initialization. Use the Outlook default! {0}", e);
            }
        }

        protected override void close()
        {
            // Only the map is cleared; the description list in wrappers is kept.
            wrappedRibbonControls.Clear();
        }

        public override IRibbonControlWrapper getRibbonControlWrapper(Microsoft.Office.Core.IRibbonControl control)
        {
            IRibbonControlWrapper wrapper = null;

            //first try: direct lookup in the base map
            wrappedRibbonControls.TryGetValue(control.Id, out wrapper);

            //second try: map didn't contain control id, iterate all containers and search the control id there
            if (wrapper == null)
            {
                try
                {
                    foreach (IRibbonControlWrapper direktSubControlWrappers in wrappedRibbonControls.Values)
                    {
                        if (direktSubControlWrappers is IRibbonControlContainerWrapper)
                        {
                            wrapper = ((IRibbonControlContainerWrapper)direktSubControlWrappers).getRibbonControlWrapper(control.Id);
                            if (wrapper != null)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    log.error("Exception while searching for the RibbonControlWrapper " + control.Id, e);
                }
            }

            // Lazy setup: the first lookup of a wrapper that reports itself uninitialized gives it
            // the current control and explorer before initialize.
            if (wrapper != null && !wrapper.is_initialized())
            {
                wrapper.set_control(control);
                wrapper.set_explorer(getExplorer());
                wrapper.initialize();
                log.debug("Initializing the " + control.Id);
            }

            return wrapper;
        }
    }
}
