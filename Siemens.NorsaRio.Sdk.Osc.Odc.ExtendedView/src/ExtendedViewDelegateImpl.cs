using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView;
using Siemens.NorsaRio.Sdk.Osc.Odc.ExtendedView.CallbackHandler;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.ExtendedView
{
    /// <summary>
    /// UC SDK implementation for extended view functionalities.
    /// </summary>
    /// <seealso cref="Siemens.NorsaRio.Sdk.Osc.Common.AbstractDelegate"/>
    /// <seealso cref="Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView.ExtendedViewDelegate"/>
    /// <seealso cref="Siemens.NorsaRio.Sdk.Osc.Common.EventHandler"/>
    public sealed class ExtendedViewDelegateImpl : AbstractDelegate, ExtendedViewDelegate, Siemens.NorsaRio.Sdk.Osc.Common.EventHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Present the application's main window at the screen coordinates
        /// specified.
        /// </summary>
        /// <param name="xCoord">The x coordinate of the screen position.</param>
        /// <param name="yCoord">The y coordinate of the screen position.</param>
        /// <exception cref="UCSdkException">
        /// in case of communication timeout or internal communication exceptions.
        /// </exception>
        /// <seealso cref="Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView.ExtendedViewDelegate.showExtendedViewWindow(int, int)"/>
        public void showExtendedViewWindow(int xCoord, int yCoord)
        {
            // Passing null as the tab name asks for the main window itself rather than a
            // particular tab.
            showExtendedViewWindow(null, xCoord, yCoord, new RequestParams());
        }

        /// <summary>
        /// Present the tab on the main window at the screen coordinates
        /// specified.
        /// </summary>
        /// <param name="tabname">The name of the tab.</param>
        /// <param name="xCoord">The x coordinate of the screen position.</param>
        /// <param name="yCoord">The y coordinate of the screen position.</param>
        /// <exception cref="UCSdkException">
        /// in case of communication timeout or internal communication exceptions.
        /// </exception>
        /// <seealso cref="Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView.ExtendedViewDelegate.showExtendedViewWindow(string, int, int)"/>
        public void showExtendedViewWindow(string tabname, int xCoord, int yCoord)
        {
            // Uses default request parameters, so the call behaves like the four-argument overload
            // with a fresh RequestParams.
            showExtendedViewWindow(tabname, xCoord, yCoord, new RequestParams());
        }

        /// <summary>
        /// Present the tab on the main window at the screen coordinates specified
        /// and define optional request parameters.
        /// </summary>
        /// <param name="tabname">The name of the tab, empty string or null</param>
        /// <param name="xCoord">The x coordinate of the screen position.</param>
        /// <param name="yCoord">The y coordinate of the screen position.</param>
        /// <param name="reqParams">The request parameter to use.</param>
        /// <exception cref="UCSdkException">
        /// in case of communication timeout or internal communication exceptions.
        /// </exception>
        /// <seealso cref="Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView.ExtendedViewDelegate.showExtendedViewWindow(string, int, int, RequestParams)"/>
        public void showExtendedViewWindow(string tabname, int xCoord, int yCoord, RequestParams reqParams)
        {
            // Blocks until the reply arrives, and awaitReply raises UCSdkException on timeout or
            // communication failure. The cast fails if a reply of another type comes back. The
            // reply's window title, handle and process id are not returned to the caller, so
            // callers who need them must use the listener overload.
            ShowExtendedViewWindowReply reply = (ShowExtendedViewWindowReply)showExtendedViewWindowAsync(
                tabname, xCoord, yCoord, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Present the tab on the main window at the screen coordinates specified
        /// and define optional request parameters.
        /// The reply is reported through the given callback listener.
        /// </summary>
        /// <param name="tabname">The name of the tab.</param>
        /// <param name="xCoord">The x coordinate of the screen position.</param>
        /// <param name="yCoord">The y coordinate of the screen position.</param>
        /// <param name="listener">The callback listener to react on results. can be null.</param>
        /// <param name="reqParams">The request parameter to use.</param>
        /// <exception cref="UCSdkException">
        /// in case of communication timeout or internal communication exceptions.
        /// </exception>
        /// <seealso cref="Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView.ExtendedViewDelegate
        ///    .showExtendedViewWindow(string, int, int, ExtendedViewCallbackListener, RequestParams)"/>
        public void showExtendedViewWindow(string tabname, int xCoord, int yCoord,
            ExtendedViewCallbackListener listener, RequestParams reqParams)
        {
            // Fire and forget: the returned handle is dropped, so there is no way to wait on this
            // request, and any outcome reaches the caller only through the listener.
            showExtendedViewWindowAsync(tabname, xCoord, yCoord, listener, reqParams);
        }

        /// <summary>
        /// Shared by the blocking and callback paths. It builds one request and sends it with or
        /// without a reply handler.
        /// </summary>
        private RequestHandle showExtendedViewWindowAsync(string tabname, int xCoord, int yCoord,
            ExtendedViewCallbackListener listener, RequestParams reqParams)
        {
            ShowExtendedViewWindowRequest request = new ShowExtendedViewWindowRequest();
            request.positionX = xCoord;
            request.positionY = yCoord;
            // A null or empty tab name is forwarded unchanged.
            request.tabname = tabname;
            RequestHandle rqstHndl;
            // A handler is only attached when there is a listener to report to. Without one,
            // nobody is told about the reply, so only awaitReply can see it.
            if (listener != null)
            {
                // A new handler is made for each request because it keeps the listener and drops
                // it once the reply has been handled.
                rqstHndl = sendRequest(request, new ShowExtendedViewWindow(listener), reqParams);
            }
            else
            {
                rqstHndl = sendRequest(request, reqParams);
            }
            return rqstHndl;
        }

        /// <summary>
        /// Do not use, not implemented.
        /// </summary>
        /// <param name="evt">Ignored.</param>
        public void handleEvent(Event evt)
        {
        }

        /// <summary>
        /// Ties this delegate to the ExtendedViewEvent group. handleEvent still ignores every event
        /// it receives.
        /// </summary>
        protected override Type getEventGroupType()
        {
            return typeof(ExtendedViewEvent);
        }
    }
}
