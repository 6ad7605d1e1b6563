namespace Siemens.NorsaRio.Sdk.Osc.Common
{
    /// <summary>
    /// Base of every Delegate callback listener: receives the fault of an asynchronous operation.
    /// </summary>
    public interface CommonCallbackListener
    {
        /// <summary>
        /// Is called if an exception occurs during an asynchronous operation.
        /// </summary>
        /// <param name="exception">the exception that occurred</param>
        /// <param name="context">the context given with the RequestParams of the operation</param>
        void onFault(System.Exception exception, object context);
    }
}
