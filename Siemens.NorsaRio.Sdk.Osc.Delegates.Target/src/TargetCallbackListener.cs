/*
 * Declares the result callbacks for the listener overloads of TargetDelegate, one for each
 * operation. Each callback receives an ExecutionResult and a context object, and the two get
 * callbacks also receive the Targets or PreferredTarget that was read.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{
    public interface TargetCallbackListener : CommonCallbackListener
    {
        void onShowTargetConfigWindow(ExecutionResult result, object context);
        void onGetTargets(ExecutionResult result, Targets targets, object context);
        void onSetPreferredTarget(ExecutionResult result, object context);
        void onGetPreferredTarget(ExecutionResult result, PreferredTarget preferredTarget, object context);
        void onShowNamedDeviceListsWindow(ExecutionResult result, object context);
    }
}
