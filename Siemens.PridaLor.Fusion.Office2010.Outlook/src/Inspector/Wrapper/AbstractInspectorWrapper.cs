/*
 * Holds one Outlook inspector under a Guid identity and gives subclasses empty virtual hooks for
 * initialization, item open, close and ribbon control lookup. Close listeners sit in a list
 * guarded by a lock and are told the wrapper's id when notifyCloseEventListener runs.
 * GetWrapperFor is the factory: when a registry flag is set, it picks a concrete subclass from the
 * runtime type of the inspector's current item, and otherwise it returns null.
 */
using System;
using System.Collections.Generic;

using Microsoft.Office.Interop.Outlook;

using Siemens.PridaLor.Fusion.Office2010.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Properties;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper
{
    public abstract partial class AbstractInspectorWrapper
    {
        private Guid Id;
        private Microsoft.Office.Interop.Outlook.Inspector Inspector;
        private List<IInspectorClosedEventListener> closeEventListeners = new List<IInspectorClosedEventListener>();
        /// <summary>
        /// This is a dedicated lock object, so the listener list itself is never exposed as a lock.
        /// </summary>
        private Object closeEventListenerLock = new Object();
        protected PridaLorLifecycleManager lifecycleManager = null;

        private void setId(Guid guid)
        {
            this.Id = guid;
        }
        public Guid getId()
        {
            return Id;
        }
        private void setInspector(Microsoft.Office.Interop.Outlook.Inspector theInspector)
        {
            this.Inspector = theInspector;
        }
        public Microsoft.Office.Interop.Outlook.Inspector getInspector()
        {
            return this.Inspector;
        }
        protected Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager getLifecycleManager()
        {
            return this.lifecycleManager;
        }
        /// <summary>
        /// The base hooks do nothing, so a subclass overrides only the ones it needs.
        /// getRibbonControlWrapper reports "not found" as null.
        /// </summary>
        protected virtual void Initialize()
        {
        }
        protected virtual void Item_Open(ref bool Cancel)
        {
        }
        protected virtual void Close()
        {
        }
        public virtual Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper.IRibbonControlWrapper getRibbonControlWrapper(string id)
        {
            return null;
        }

        public void addCloseEventListener(IInspectorClosedEventListener listener)
        {
            lock (closeEventListenerLock)
            {
                // Null listeners and repeat registrations are ignored, so each listener is
                // notified at most once per close.
                if (listener != null && !closeEventListeners.Contains(listener))
                {
                    closeEventListeners.Add(listener);
                }
            }
        }

        public void removeCloseEventListener(IInspectorClosedEventListener listener)
        {
            lock (closeEventListenerLock)
            {
                // Removing a listener that was never added is a silent no-op.
                closeEventListeners.Remove(listener);
            }
        }

        private void notifyCloseEventListener()
        {
            // The lock is held for the whole loop, so adds or removes from other threads wait
            // until every listener has run.
            lock (closeEventListenerLock)
            {
                foreach (IInspectorClosedEventListener listener in closeEventListeners)
                {
                    if (listener != null)
                    {
                        // A failing listener is logged by message only, and the remaining
                        // listeners are still notified.
                        try
                        {
                            listener.onInspectorClosed(getId());
                        }
                        catch (System.Exception e)
                        {
                            log.error(e.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A single static logger is shared by all wrapper instances and subclasses.
        /// </summary>
        protected static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

        public static AbstractInspectorWrapper GetWrapperFor(Microsoft.Office.Interop.Outlook.Inspector inspector)
        {
            // OSCONTACT-8705: With the new Outlook Deployment that will be introduced with V3.1 the old behaviour
            // will not nessesary anymore - it would disturb a lot. So provide a way to deactivate.
            if (Common.Tools.Registry.EmulateOldFusion)
            {
                // The checks run in order and read CurrentItem again for each one. The first
                // matching item type decides the subclass.
                if (inspector.CurrentItem is MailItem)
                {
                    return new MailInspectorWrapper(inspector);
                }
                if (inspector.CurrentItem is ContactItem)
                {
                    return new ContactInspectorWrapper(inspector);
                }
                if (inspector.CurrentItem is MeetingItem)
                {
                    return new MeetingInspectorWrapper(inspector);
                }
            }

            // This is reached both when the registry flag is off and when the item is none of the
            // three handled types.
            log.debug("No wrapper found for inspector.CurrentItem: " + inspector.CurrentItem);
            return null;
        }
    }
}
