using System;

using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Escape
{

    /// <summary>
    /// This interface defines methods used to send an escape.
    /// </summary>
    public interface EscapeDelegate
    {
        /// <summary>
        ///Sends the escape.
        /// </summary> 
        /// <param name="data">
        ///Contains feature number and additional properties if any. If a reason is required then you have to pass the reason in this parameter.
        /// </param>
        /// <returns>
        /// Escape Data that contains reason and additional properties.
        /// </returns>
        /// <exception cref="Siemens.NorsaRio.Sdk.Osc.Common.Exception.ExecutionException">
        /// The ExecutionException exception represents the exception thrown for invalid execution of a vai from the client.
        /// </exception>
        /// <exception cref="Siemens.NorsaRio.Sdk.Osc.Communication.Exception.SoaCommunicationException">
        /// This exception is used when there are runtime exception in the run time environment in the SDK.
        /// </exception>
        EscapeData escape(EscapeData data);

        /// <summary>
        /// Sends the escape.
        /// </summary> 
        /// <param name="data">Contains feature number and additional properties if any. If a reason is required then you have to pass the reason in this parameter.</param>
        /// <param name="reqParams">Request parameters for the delegate method.</param>
        /// <returns>
        /// Escape Data that contains reason and additional properties.
        /// </returns>
        /// <exception cref="Siemens.NorsaRio.Sdk.Osc.Common.Exception.ExecutionException">
        /// The ExecutionException exception represents exception thrown for invalid execution of a VAI from the client.
        /// </exception>
        /// <exception cref="Siemens.NorsaRio.Sdk.Osc.Communication.Exception.SoaCommunicationException">
        /// This exception is used when there are runtime exception in the run time environment in the SDK.
        /// </exception>
        EscapeData escape(EscapeData data, RequestParams reqParams);

        /// <summary>
        /// This method sends the escape asynchronously.
        /// </summary>
        /// <param name="data">Contains the escape data.</param>
        /// <param name="listener">Contains the callback listener instance.</param>
        /// <param name="reqParams">Request parameters for the delegate method.</param>
        void escape(EscapeData data, EscapeCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Add the EscapeEventListener, which receives the escape event.
        /// </summary>
        /// <param name="listener">EscapeEventListener instance on which escape event is invoked.</param>
        void addEscapeEventListener(EscapeEventListener listener);

        /// <summary>
        /// Remove the registered EscapeEventListener.
        /// </summary>
        /// <param name="listener">EscapeEventListener instance to remove on which escape event is invoked.</param>
        void removeEscapeEventListener(EscapeEventListener listener);
    }

}
