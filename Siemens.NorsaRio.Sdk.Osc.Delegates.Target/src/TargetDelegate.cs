/*
 * Declares the target operations: showing the target configuration window and the named device
 * lists window, reading the targets, and reading or setting the preferred target. Each operation
 * has three overloads: no arguments, RequestParams, or a TargetCallbackListener plus
 * RequestParams. The listener overload returns void, while the other get overloads return Targets
 * or PreferredTarget directly. Change notices go to TargetEventListener objects registered
 * separately through add and remove.
 */
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{
    public interface TargetDelegate
    {
        void showTargetConfigWindow();
        void showTargetConfigWindow(RequestParams reqParams);
        void showTargetConfigWindow(TargetCallbackListener listener, RequestParams reqParams);
        Targets getTargets();
        Targets getTargets(RequestParams reqParams);
        void getTargets(TargetCallbackListener listener, RequestParams reqParams);
        void setPreferredTarget(PreferredTarget target);
        void setPreferredTarget(PreferredTarget target, RequestParams reqParams);
        void setPreferredTarget(PreferredTarget target, TargetCallbackListener listener, RequestParams reqParams);
        PreferredTarget getPreferredTarget();
        PreferredTarget getPreferredTarget(RequestParams reqParams);
        void getPreferredTarget(TargetCallbackListener listener, RequestParams reqParams);
        void addTargetEventListener(TargetEventListener listener);
        void removeTargetEventListener(TargetEventListener listener);
        void showNamedDeviceListsWindow();
        void showNamedDeviceListsWindow(RequestParams reqParams);
        void showNamedDeviceListsWindow(TargetCallbackListener listener, RequestParams reqParams);
    }
}
