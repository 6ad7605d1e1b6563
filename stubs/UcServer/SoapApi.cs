// Stand-in for the UC server's SOAP web services (discovery, logon and the services behind them) that the proxies of Siemens.Symphonia.Services call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using Siemens.Symphonia.Services.LogonWebService;

namespace UcServer
{
    /// <summary>A SOAP fault with the detail element the client reads: its name is the error type.</summary>
    public class SoapFault : Exception
    {
        public readonly string Type, Code;
        public SoapFault(string type, string code, string message) : base(message) { Type = type; Code = code; }
    }

    /// <summary>
    /// The SOAP services, document/literal as the generated proxies of Siemens.Symphonia.Services call them. The operations are
    /// taken from the proxies themselves (a service is found by the path of its default address, an
    /// operation by the element in the body), and the request and reply are (de)serialized with the
    /// proxies' own contract types. Each operation is answered by the handler registered for its
    /// request type, from the state kept here; every operation but discovery and logon needs a
    /// valid authentication statement in the SoapHeaderAuthentication header.
    /// </summary>
    public partial class SoapApi
    {
        private const string Envelope = "http://schemas.xmlsoap.org/soap/envelope/";

        private class Operation
        {
            public MethodInfo Method;
            public XmlSerializer Request, Reply;
        }

        /// <summary>One call: the deserialized request and the user its statement belongs to.</summary>
        private class Call
        {
            public object Request;
            public string User;
        }

        private readonly Dictionary<string, Operation> _operations = new Dictionary<string, Operation>();
        private readonly HashSet<string> _paths = new HashSet<string>();
        private readonly Dictionary<Type, Func<Call, object>> _handlers = new Dictionary<Type, Func<Call, object>>();
        private readonly HashSet<Type> _anonymous = new HashSet<Type>();
        private readonly Dictionary<string, string> _passwords;
        private readonly Dictionary<string, string> _statements = new Dictionary<string, string>();
        private readonly int _port;
        private readonly object _lock = new object();
        private int _next;

        public SoapApi(int port, Dictionary<string, string> passwords)
        {
            _port = port;
            _passwords = passwords;
            foreach (Type proxy in typeof(Logon_Service).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(SoapHttpClientProtocol)) && !t.IsAbstract))
            {
                var client = (SoapHttpClientProtocol)Activator.CreateInstance(proxy);
                _paths.Add(new Uri(client.Url).AbsolutePath.Trim('/'));
                foreach (MethodInfo method in proxy.GetMethods())
                {
                    var soap = method.GetCustomAttribute<SoapDocumentMethodAttribute>();
                    if (soap == null) continue;
                    var importer = new XmlReflectionImporter();
                    var input = importer.ImportMembersMapping(method.Name, soap.RequestNamespace, method.GetParameters()
                        .Select(p => Member(p.Name, p.ParameterType, p)).ToArray(), true);
                    var output = importer.ImportMembersMapping(method.Name + "Response", soap.ResponseNamespace, method.ReturnType == typeof(void)
                        ? new XmlReflectionMember[0] : new[] { Member(method.Name + "Result", method.ReturnType, method.ReturnTypeCustomAttributes) }, true);
                    XmlSerializer[] serializers = XmlSerializer.FromMappings(new[] { input, output });
                    _operations[soap.RequestNamespace + " " + method.Name] = new Operation { Method = method, Request = serializers[0], Reply = serializers[1] };
                }
            }
            Register();
            // the handlers of the partial files: their methods named Register<Part>()
            foreach (MethodInfo part in GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Where(m => m.Name.StartsWith("Register") && m.Name != "Register")) part.Invoke(this, null);
        }

        private static XmlReflectionMember Member(string name, Type type, ICustomAttributeProvider attributes)
        {
            return new XmlReflectionMember { MemberName = name, MemberType = type, XmlAttributes = new XmlAttributes(attributes) };
        }

        /// <summary>Registers the handler of the operation whose request is of type T.</summary>
        private void On<T>(Func<T, string, object> handler, bool anonymous = false)
        {
            _handlers[typeof(T)] = c => handler((T)c.Request, c.User);
            if (anonymous) _anonymous.Add(typeof(T));
        }

        public bool Serves(string path)
        {
            return _paths.Contains(path.Trim('/'));
        }

        public ApiReply Handle(byte[] body)
        {
            var document = new XmlDocument();
            document.Load(new MemoryStream(body));
            var ns = new XmlNamespaceManager(document.NameTable);
            ns.AddNamespace("s", Envelope);
            var element = document.SelectSingleNode("/s:Envelope/s:Body/*", ns) as XmlElement;
            var value = document.SelectSingleNode("/s:Envelope/s:Header/*[local-name()='SoapHeaderAuthentication']/*[local-name()='Value']", ns);
            Operation operation;
            if (element == null || !_operations.TryGetValue(element.NamespaceURI + " " + element.LocalName, out operation))
            {
                return Fault(new SoapFault("ServiceFailedException", "1", "unknown operation " + (element == null ? "" : element.LocalName)));
            }
            try
            {
                object request = ((object[])operation.Request.Deserialize(new XmlNodeReader(element)))[0];
                Func<Call, object> handler;
                if (!_handlers.TryGetValue(request.GetType(), out handler))
                {
                    throw new SoapFault("ServiceFailedException", "1", operation.Method.Name + " is not served");
                }
                object reply;
                lock (_lock)
                {
                    string user;
                    if (!_statements.TryGetValue(value == null ? "" : value.InnerText, out user) && !_anonymous.Contains(request.GetType()))
                    {
                        throw new SoapFault("AuthorizationException", "1000", "authentication statement not valid");
                    }
                    reply = handler(new Call { Request = request, User = user });
                }
                return Reply(operation, reply);
            }
            catch (SoapFault fault)
            {
                return Fault(fault);
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is NullReferenceException || ex is ArgumentException)
            {
                // a request the service can't read or that lacks what the operation needs
                return Fault(new SoapFault("ServiceFailedException", "1", ex.Message));
            }
        }

        private static ApiReply Reply(Operation operation, object reply)
        {
            return Envelop(200, writer => operation.Reply.Serialize(writer, operation.Method.ReturnType == typeof(void) ? new object[0] : new[] { reply }));
        }

        private static ApiReply Fault(SoapFault fault)
        {
            return Envelop(500, writer =>
            {
                writer.WriteStartElement("soap", "Fault", Envelope);
                writer.WriteElementString("faultcode", "soap:Server");
                writer.WriteElementString("faultstring", fault.Message);
                writer.WriteStartElement("detail");
                writer.WriteStartElement(fault.Type);
                writer.WriteElementString("message", fault.Message);
                writer.WriteElementString("errorcode", fault.Code);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            });
        }

        /// <summary>A SOAP envelope whose body the writer fills, in UTF-8.</summary>
        private static ApiReply Envelop(int status, Action<XmlWriter> body)
        {
            var data = new MemoryStream();
            using (var writer = XmlWriter.Create(data, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", Envelope);
                writer.WriteStartElement("soap", "Body", Envelope);
                body(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return new ApiReply { Status = status, Body = data.ToArray(), ContentType = "text/xml; charset=utf-8" };
        }

        /// <summary>A new statement for the user; it stays valid while this server runs.</summary>
        private string Statement(string user)
        {
            string statement = "statement-" + (++_next) + "-" + Guid.NewGuid().ToString("N");
            _statements[statement] = user;
            return statement;
        }

        private string Id(string prefix)
        {
            return prefix + (++_next);
        }
    }
}
