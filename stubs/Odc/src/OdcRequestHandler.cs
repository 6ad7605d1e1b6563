// Stands in for the desktop client ODC: answers the SDK's requests and sends it events.
using System;
using System.Collections.Generic;
using System.Reflection;
using Siemens.Net.Ipc;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Util;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// Request handler and connection observer of the ODC request pipe. Every request gets one
    /// reply with its correlation id, sent on the channel of the client that asked:
    /// - a licence request is always refused (ErrorReply, SDKNotAuthorizedException);
    /// - a request with an Answer method below gets that method's reply;
    /// - any other request gets an ErrorReply with SDKUnsupportedOperationException.
    /// To answer a further request type, add a method "Reply Answer(XxxRequest request)".
    /// </summary>
    public partial class OdcRequestHandler : IRequestHandler, IServerConnectionObserver
    {
        private readonly OdcState state;
        private readonly List<IChannelWriter> clients = new List<IChannelWriter>();
        private readonly Dictionary<Type, MethodInfo> answers = new Dictionary<Type, MethodInfo>();

        public OdcRequestHandler(OdcState state)
        {
            this.state = state;
            foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name == "Answer" && parameters.Length == 1
                    && typeof(Request).IsAssignableFrom(parameters[0].ParameterType))
                {
                    answers[parameters[0].ParameterType] = method;
                }
            }
        }

        #region IRequestHandler

        public void HandleRequest(IChannelWriter channel, string request)
        {
            HandleRequest(channel, request, null);
        }

        public void HandleRequest(IChannelWriter channel, string request, string clientIdentifier)
        {
            // The SDK's heartbeat is the raw text "ping", not XML: nothing to answer.
            if (request == null || !request.TrimStart().StartsWith("<"))
            {
                return;
            }

            IpcMsg msg = (IpcMsg)ObjXmlConverter.xml2Obj(request, typeof(IpcMsg));
            Request req = msg.Item as Request;
            if (req == null)
            {
                return;
            }

            Reply reply = Dispatch(req);
            reply.correlationId = req.correlationId;
            channel.Write(ObjXmlConverter.obj2Xml(new IpcMsg { Item = reply }));
        }

        #endregion

        #region IServerConnectionObserver

        public void OnClientConnected(IChannelWriter channel)
        {
            lock (clients)
            {
                clients.Add(channel);
            }
        }

        public void OnClientDisconnected(IChannelWriter channel)
        {
            lock (clients)
            {
                clients.Remove(channel);
            }
        }

        #endregion

        /// <summary>
        /// Sends the event to every connected client, numbered in sending order.
        /// </summary>
        public void SendEvent(Event evt)
        {
            evt.sequenceNumber = state.NextEventSequenceNumber();
            string xml = ObjXmlConverter.obj2Xml(new IpcMsg { Item = evt });
            List<IChannelWriter> receivers;
            lock (clients)
            {
                receivers = new List<IChannelWriter>(clients);
            }
            foreach (IChannelWriter client in receivers)
            {
                client.Write(xml);
            }
        }

        private Reply Dispatch(Request request)
        {
            if (IsLicenceRequest(request))
            {
                return Refuse(typeof(SDKNotAuthorizedException), "No licence is available for " + request.GetType().Name);
            }

            MethodInfo answer;
            if (!answers.TryGetValue(request.GetType(), out answer))
            {
                return Refuse(typeof(SDKUnsupportedOperationException), request.GetType().Name + " is not supported");
            }
            try
            {
                return (Reply)answer.Invoke(this, new object[] { request });
            }
            catch (TargetInvocationException e)
            {
                return Refuse(typeof(SDKRequestFailedException), e.InnerException.Message);
            }
        }

        /// <summary>
        /// The requests of the licence delegate: the licence, the licence profiles and the licence
        /// server (HLM) configuration.
        /// </summary>
        private static bool IsLicenceRequest(Request request)
        {
            string name = request.GetType().Name;
            return name.IndexOf("License", StringComparison.OrdinalIgnoreCase) >= 0
                || name.IndexOf("Hlm", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// An ErrorReply carrying the SDK exception type, which the SDK rebuilds and throws.
        /// </summary>
        private static ErrorReply Refuse(Type sdkExceptionType, string message)
        {
            return new ErrorReply
            {
                exceptionOccured = new RemoteException { type = sdkExceptionType.FullName, message = message }
            };
        }

        #region Answers, one per request type

        private Reply Answer(GetOwnUserIdRequest request)
        {
            return new GetOwnUserIdReply { userId = state.OwnUserId };
        }

        /// <summary>
        /// Sets the own presence state; every client then gets a PresenceInfoChangedEvent.
        /// </summary>
        private Reply Answer(SetPresenceStateRequest request)
        {
            lock (state.Lock)
            {
                state.Presence.userStatus = request.state;
            }
            SendEvent(new PresenceInfoChangedEvent { status = state.CopyOfPresence() });
            return new SetPresenceStateReply();
        }

        #endregion
    }
}
