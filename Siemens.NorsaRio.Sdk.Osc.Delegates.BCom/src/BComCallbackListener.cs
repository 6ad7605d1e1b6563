/*
 * Extends CommonCallbackListener with result callbacks for setting and deleting the connection
 * event filter, each given an ExecutionResult and context.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.BCom
{
	public interface BComCallbackListener : CommonCallbackListener
	{
		void onSetConnectionEventFilter(ExecutionResult result, object context);

		void onDeleteConnectionEventFilter(ExecutionResult result, object context);
	}
}
