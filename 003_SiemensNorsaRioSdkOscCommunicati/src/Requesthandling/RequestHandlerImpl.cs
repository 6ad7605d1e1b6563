using System;
using System.Diagnostics.CodeAnalysis;

using PridaLor.Logger;

using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Util;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Requesthandling
{
    /// <summary>
    /// Represents the implementation for handling Ipc Requests.
    /// </summary>
    public class RequestHandlerImpl : RequestHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Represents the connection used for handling requests.
        /// </summary>
        private Connection connection = null;

        /// <summary>
        /// <para>
        /// Method used to set the connection instance used by the Request handler.
        /// </para>
        /// </summary>
        /// <param name="connection">
        /// <para>
        /// The instance of the connection.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// Void.
        /// </para>
        /// </returns>
        public void setConnection(Connection connection)
        {
            // Must be called before sendRequestMessage, since sending writes to this connection
            // and a null one would throw.
            this.connection = connection;
        }

        /// <summary>
        /// Wraps the request in an IpcMsg, converts it to XML and writes it to the connection;
        /// reqParams and reqContext are not used here.
        /// </summary>
        public void sendRequestMessage(Request request, RequestParams reqParams, RequestContext reqContext)
        {
            IpcMsg ipcMsg = new IpcMsg();
            ipcMsg.Item = request;

            string objXml = ObjXmlConverter.obj2Xml(ipcMsg);
            this.sendXmlMsg(objXml);
        }

        private void sendXmlMsg(string xmlIpcMsg)
        {
            // Any failure writing to the connection passes to the caller, since nothing here
            // catches it.
            connection.write(xmlIpcMsg);
        }
    }
}
