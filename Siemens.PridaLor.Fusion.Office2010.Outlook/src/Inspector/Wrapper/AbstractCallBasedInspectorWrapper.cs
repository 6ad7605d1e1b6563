/*
 * Keeps a communication address resolved from the inspector's current item, along with a table of
 * ribbon control wrappers keyed by control id. Item_Open builds the resolver and resolves the
 * address. Close clears both and releases the COM item. getRibbonControlWrapper tries a direct key
 * lookup first and then asks each container wrapper in turn. isMyOwn and subclasses that use
 * communicationAddress depend on the resolver being set, so they work only between open and close.
 */
using System;
using System.Collections.Generic;

using Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;

using Siemens.PridaLor.Fusion.Office2010.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper
{
    public class AbstractCallBasedInspectorWrapper : AbstractInspectorWrapper
    {
        protected ICommunicationAddressResolver communicationAddressResolver = null;
        protected ICommunicationAddress communicationAddress = null;
        protected Dictionary<String, IRibbonControlWrapper> wrappedRibbonControls = new Dictionary<string, IRibbonControlWrapper>();

        public AbstractCallBasedInspectorWrapper(Microsoft.Office.Interop.Outlook.Inspector inspector)
            : base(inspector)
        {
        }
       
        protected override void Item_Open(ref bool Cancel)
        {
            reinitializeCommunicationResolver();
        }
        protected override void Close()
        {
            releaseCommunicationResolver();
            //VERY important: mail item reference must releases, otherwise Outlook will crash
            Marshal.ReleaseComObject(getInspector().CurrentItem);
            // ReleaseComObject above lowers the runtime wrapper's reference count by one, while
            // FinalReleaseComObject drops it to zero.
            Marshal.FinalReleaseComObject(getInspector().CurrentItem);
        }
        protected virtual void reinitializeCommunicationResolver()
        {
            communicationAddressResolver = CommunicationAddressResolverFactory.getCommunicationAddressResolver(getInspector().CurrentItem);
            // The address is cached in a field so derived wrappers can hand it to their ribbon
            // controls while the item is open.
            communicationAddress = communicationAddressResolver.resolve(Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber.FindMode.New, false);
        }
        protected virtual void releaseCommunicationResolver()
        {
            communicationAddress = null;
            communicationAddressResolver = null;
        }
        /// <summary>
        /// Requires a prior reinitializeCommunicationResolver, because releaseCommunicationResolver
        /// leaves the resolver null.
        /// </summary>
        public bool isMyOwn()
        {
            return this.communicationAddressResolver.isMyOwnAddress();
        }
        public override Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper.IRibbonControlWrapper getRibbonControlWrapper(string controlId)
        {
            IRibbonControlWrapper rcw = null;
            // On a miss, TryGetValue leaves rcw null, which triggers the container search below.
            wrappedRibbonControls.TryGetValue(controlId, out rcw);
            
            // look in the rcw for container items
            if(rcw == null)
            {
                try
                {
                    // The first container that returns a non-null wrapper wins, in the
                    // dictionary's enumeration order.
                    foreach (IRibbonControlWrapper value in wrappedRibbonControls.Values)
                    {
                        IRibbonControlContainerWrapper container = value as IRibbonControlContainerWrapper;
                        if (container != null)
                        {
                            rcw = container.getRibbonControlWrapper(controlId);
                            if (rcw != null) break;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // A throwing container ends the search, and rcw is still null at that point,
                    // so null is returned.
                    log.error("Exception while searching for the RibbonControlWrapper " + controlId, e);
                }
            }
            return rcw;
        }
    }
    
}
