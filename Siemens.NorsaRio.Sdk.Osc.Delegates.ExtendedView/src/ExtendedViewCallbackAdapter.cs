/*
 * Gives empty virtual bodies for both listener callbacks, so a subclass overrides only what it
 * needs.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView
{
    public class ExtendedViewCallbackAdapter : ExtendedViewCallbackListener 
    {
        public virtual void onShowExtendedViewWindow(ExecutionResult result, string windowTitle, long windowHandle, long processId, object context)
        {
        }

        /// <summary>
        /// Unless overridden, faults are ignored here.
        /// </summary>
        public virtual void onFault(System.Exception exception, object context)
        {
        }
    }
}
