/*
 * Gives every TargetCallbackListener callback an empty virtual body, so a subclass overrides only
 * the results it needs and leaves the rest doing nothing.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{
    public class TargetCallbackAdapter : TargetCallbackListener
    {

        public virtual void onShowTargetConfigWindow(ExecutionResult result, object context)
        {
        }
        public virtual void onGetTargets(ExecutionResult result, Targets targets, object context)
        {
        }
        public virtual void onSetPreferredTarget(ExecutionResult result, object context)
        {
        }
        public virtual void onGetPreferredTarget(ExecutionResult result, PreferredTarget preferredTarget, object context)
        {
        }
        public virtual void onShowNamedDeviceListsWindow(ExecutionResult result, object context)
        {
        }
        /// <summary>
        /// Receives an exception instead of an ExecutionResult; this body does nothing, so a
        /// subclass must override it to see failures.
        /// </summary>
        public virtual void onFault(System.Exception exception, object context)
        {
        }
    }
}
