/*
 * Backs the ribbon controls shown on an Outlook contact card. At construction it reads the
 * deployment configuration and creates one wrapper per valid control description by reflection,
 * keyed by control id. getRibbonControlWrapper stores the card taken from the control's context
 * and finds the wrapper, directly or inside container wrappers. resolveCommunicationAddress then
 * resolves that stored card and caches the address and own-address flag, reusing them while the
 * card still maps to the same Outlook address entry; a control from the card must therefore pass
 * through getRibbonControlWrapper before resolving.
 */
using Microsoft.Office.Core;
using Redemption;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Properties;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using System;
using System.Collections.Generic;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.ContactCard.Wrapper
{
    public class ContactCardWrapper : AbstractContactCardWrapper
    {

        #region Attributes
        /// <summary>
        /// Maps control id to wrapper. Its inline initializer runs before the base constructor, so
        /// the dictionary already exists when initialize is called from there.
        /// </summary>
        private Dictionary<string, IRibbonControlWrapper> wrappedRibbonControls = new Dictionary<string, IRibbonControlWrapper>();
        private List<WrappedControlDescription> wrappers;

        /// <summary>
        /// Last resolved address, returned again while isContactCardAlreadyResolved reports the
        /// same card.
        /// </summary>
        private ICommunicationAddress communicationAddress;
        private bool isMyOwn;


        /// <summary>
        /// Entry of the most recent Outlook-type card, compared by its Address string to detect a
        /// new card.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.AddressEntry addressEntry = null;
        #endregion Attributes
        public ContactCardWrapper()
            : base()
        {
        }

        protected override void initialize()
        {
            log.info("initialize");
            try
            {
                // With a null configuration only an error is logged; the dictionary stays empty
                // and every lookup returns null.
                IDeploymentConfiguration dc = DeploymentFactory.getDeploymentConfiguration(Properties.Resources.OutlookDeployment);
                if (dc != null)
                {
                    log.info("Create and register RibbonControlWrapper read from deployment.");
                    wrappers = dc.getContactCardWrappedControls();
                    if (wrappers != null)
                    {
                        IRibbonControlWrapper ribbonControlWrapper = null;
                        foreach (WrappedControlDescription wrappedControlDescription in wrappers)
                        {
                            // Invalid descriptions are skipped without logging.
                            if (wrappedControlDescription.isValid())
                            {
                                // Creates the class named in the description from this assembly,
                                // passing the control id as the only constructor argument. A
                                // failure here is not caught per item: it reaches the outer catch
                                // and no further descriptions are registered.
                                ribbonControlWrapper = (IRibbonControlWrapper)Activator.CreateInstance(System.Reflection.Assembly.GetExecutingAssembly().FullName, wrappedControlDescription.getClassName(), false, System.Reflection.BindingFlags.CreateInstance, null, new object[] { wrappedControlDescription.getControlId() }, null, null).Unwrap();

                                try
                                {
                                    // Add throws on a repeated control id; the catch keeps the
                                    // first wrapper and moves on to the next description.
                                    wrappedRibbonControls.Add(wrappedControlDescription.getControlId(), ribbonControlWrapper);
                                }
                                catch (Exception e)
                                {
                                    log.error("Caught an unexpected Exception while adding a specific ButtonWrapper read from the deployment configuration having the key: " + wrappedControlDescription.getControlId() + ".", e);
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
            catch (Exception ex)
            {
                log.error("Exeception during initialization. {0}", ex);
            }
        }

        /// <summary>
        /// Only empties the registry; the cached address, flag and address entry are kept.
        /// </summary>
        protected override void close()
        {
            log.info("close");
            wrappedRibbonControls.Clear();
        }
        /// <summary>
        /// Returns null for a null control or an id found neither directly nor in any container.
        /// </summary>
        public override IRibbonControlWrapper getRibbonControlWrapper(IRibbonControl control)
        {
            IRibbonControlWrapper retWrapper = null;
            if (control != null)
            {
                // Storing the card here is a side effect that resolveCommunicationAddress depends
                // on.
                if (control.Context is IMsoContactCard)
                {
                    contactCard = control.Context as IMsoContactCard;
                }

                wrappedRibbonControls.TryGetValue(control.Id, out retWrapper);

                // search in containers
                if (retWrapper == null)
                {
                    try
                    {
                        // Only wrappers implementing IRibbonControlContainerWrapper are asked. The
                        // first non-null answer ends the scan, in dictionary enumeration order,
                        // and an exception from a container is logged and yields null.
                        foreach (IRibbonControlWrapper wrapper in wrappedRibbonControls.Values)
                        {
                            IRibbonControlContainerWrapper wrapperContainer = wrapper as IRibbonControlContainerWrapper;
                            if (wrapperContainer != null)
                            {
                                retWrapper = wrapperContainer.getRibbonControlWrapper(control.Id);
                                if (retWrapper != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        log.error("Exception while searching for the RibbonControlWrapper " + control.Id, e);
                    }
                }
            }
            return retWrapper;
        }
        /// <summary>
        /// A failing resolver leaves the address null but keeps the previous own-address flag.
        /// </summary>
        public override ICommunicationAddress resolveCommunicationAddress()
        {
            try
            {
                // When the card maps to the same entry as last time, the cached address and flag
                // are returned without a new lookup.
                if (!isContactCardAlreadyResolved())
                {
                    ICommunicationAddressResolver comAddresssResolver = CommunicationAddressResolverFactory.getCommunicationAddressResolver(contactCard);
                    if (comAddresssResolver != null)
                    {
                        // Only a data-source lookup is requested here, while the context menu uses
                        // FindMode.All.
                        communicationAddress = comAddresssResolver.resolve(PhoneNumber.FindMode.OnlyFromDataSourceLookup, false);
                        isMyOwn = comAddresssResolver.isMyOwnAddress();
                    }
                    else
                    {
                        communicationAddress = null;
                        isMyOwn = false;
                    }
                }
            }
            catch (Exception e)
            {
                communicationAddress = null;
                log.error("Error during Communication Address resolving {0}", e);
            }

            return communicationAddress;
        }

        public override bool isMyOwnAddress()
        {
            return isMyOwn;
        }

        /// <summary>
        /// Returns false for no card or a non-Outlook card, so resolution runs every time for
        /// those. The first Outlook card stores its entry and returns false. Later cards return
        /// true when their Address equals the stored one; otherwise the new entry replaces it and
        /// false is returned.
        /// </summary>
        private bool isContactCardAlreadyResolved()
        {
            bool retVal = false;

            if (contactCard != null && contactCard.AddressType == Microsoft.Office.Core.MsoContactCardAddressType.msoContactCardAddressTypeOutlook)
            {
                // Looks up the entry through the Outlook session, treating the card's Address as
                // an entry id.
                Microsoft.Office.Interop.Outlook.AddressEntry newAddressEntry = Globals.ThisAddIn.Application.Session.GetAddressEntryFromID(contactCard.Address); ;
                if (addressEntry == null)
                {
                    addressEntry = newAddressEntry;
                }
                else if (!string.IsNullOrEmpty(addressEntry.Address) && addressEntry.Address.Equals(newAddressEntry.Address))
                {
                    // the same contact as already resolved before, even no ContactCardControl was clicked
                    retVal = true;
                }
                else
                {
                    log.debug("Handle a new ContactCard. CommunicationAddress is not resolved.");
                    addressEntry = newAddressEntry;
                }
            }
            return retVal;
        }

    }
}
