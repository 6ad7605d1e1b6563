/*
 * Implements BComCallbackListener with empty virtual methods, so a subclass overrides only the
 * callbacks it needs; onFault likewise does nothing unless overridden.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.BCom
{
    public class BComCallbackAdapter : BComCallbackListener
    {
        public virtual void onSetConnectionEventFilter(ExecutionResult result, object context) { }

        public virtual void onDeleteConnectionEventFilter(ExecutionResult result, object context) { }

        public virtual void onFault(System.Exception exception, object context)
        {
        }
    }
}
