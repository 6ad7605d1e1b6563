/*
 * Sends a request by wrapping it in an IpcMsg envelope, serializing that to an XML string and
 * writing the string to the connection given to setConnection.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Util;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Requesthandling
{
	using Request = Siemens.OptiClient.RemoteControlObjects.Request;

	public class RequestHandlerImpl : RequestHandler
	{
        private Connection connection;

        public void setConnection(Connection connection)
		{
			this.connection = connection;
		}

        public void sendRequestMessage(Request request, RequestParams reqParams, RequestContext reqContext)
        {
            string xmlString = ObjXmlConverter.obj2Xml(new IpcMsg() { Item = request });
			sendXmlMsg(xmlString);
		}				

		private void sendXmlMsg(String xmlIpcMsg)
		{
			// setConnection must have supplied a non-null connection before the first send;
			// otherwise this call throws NullReferenceException.
			connection.write(xmlIpcMsg);
		}
	}
}
