/*
 * Extends the common listener contract with one callback that receives the result of showing the
 * extended view window, with its title, handle and process id.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView
{
    public interface ExtendedViewCallbackListener : CommonCallbackListener
    {
        void onShowExtendedViewWindow(ExecutionResult result, string windowTitle, long windowHandle, long processId, object context);
    }
}
