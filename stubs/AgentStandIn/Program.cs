// Stand-in for the backup agent: the agent is a whole host program and is not rebuilt. This console program listens on
// 127.0.0.1 at the port given on its command line and answers the SOAP operations that the jobs call, in the wire format
// of the project's own buagent_management proxy, from state it keeps in memory (Agent.cs), seeded from AgentStandIn.xml
// or from the file named by its second argument. Usage: mono AgentStandIn.exe <port> [seed.xml]
namespace TalviVel.AgentStandIn
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Text;
    using System.Web.Services.Protocols;
    using System.Xml;
    using System.Xml.Serialization;
    using TalviVel.Shared.AgentAPI.SOAP;

    public static class Program
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: AgentStandIn <port> [seed.xml]");
                return 2;
            }

            string seedPath = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AgentStandIn.xml");
            Agent agent;
            using (var stream = File.OpenRead(seedPath))
            {
                agent = new Agent((Seed)new XmlSerializer(typeof(Seed)).Deserialize(stream));
            }

            // Every public method of Agent answers the proxy operation of the same name.
            Dictionary<string, Operation> operations = typeof(Agent).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .ToDictionary(m => m.Name, m => new Operation(m));

            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", args[0]));
            listener.Start();
            Console.WriteLine("AgentStandIn listening on http://127.0.0.1:{0}/", args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, agent, operations);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        /// <summary>
        /// Answers one request: the operation's response, or a SOAP fault for an unknown operation or a failure.
        /// </summary>
        private static void Answer(HttpListenerContext context, Agent agent, Dictionary<string, Operation> operations)
        {
            byte[] body;
            try
            {
                var envelope = new XmlDocument();
                envelope.Load(context.Request.InputStream);
                var names = new XmlNamespaceManager(envelope.NameTable);
                names.AddNamespace("soap", SoapNamespace);
                var call = envelope.SelectSingleNode("/soap:Envelope/soap:Body/*", names) as XmlElement;
                Operation operation;
                if (call == null || call.NamespaceURI != buagent_management.ServiceNamespace || !operations.TryGetValue(call.LocalName, out operation))
                {
                    throw new SoapException("Unknown operation " + (call == null ? "(none)" : call.LocalName), SoapException.ClientFaultCode);
                }

                body = Envelope(writer => operation.Answer(agent, call, writer));
                context.Response.StatusCode = 200;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e is SoapException ? e.Message : e.ToString());
                var fault = e as SoapException ?? new SoapException((e.InnerException ?? e).Message, SoapException.ServerFaultCode);
                body = Envelope(writer =>
                {
                    writer.WriteStartElement("soap", "Fault", SoapNamespace);
                    writer.WriteElementString("faultcode", "soap:" + fault.Code.Name);
                    writer.WriteElementString("faultstring", fault.Message);
                    writer.WriteElementString("detail", string.Empty);
                    writer.WriteEndElement();
                });
                context.Response.StatusCode = 500;
            }

            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        private static byte[] Envelope(Action<XmlWriter> writeBody)
        {
            var output = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                writer.WriteStartElement("soap", "Body", SoapNamespace);
                writeBody(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            return output.ToArray();
        }

        /// <summary>
        /// One operation: its request and response messages, built from the proxy's own method as SoapHttpClientProtocol
        /// builds them (document/literal, wrapped: the parameters in order, then "&lt;op&gt;Result" and the out values).
        /// </summary>
        private class Operation
        {
            private readonly MethodInfo method;
            private readonly XmlSerializer request;
            private readonly XmlSerializer response;

            public Operation(MethodInfo method)
            {
                this.method = method;
                MethodInfo proxyMethod = typeof(buagent_management).GetMethod(method.Name, method.GetParameters().Select(p => p.ParameterType).ToArray());
                if (proxyMethod == null || proxyMethod.ReturnType != method.ReturnType)
                {
                    throw new InvalidOperationException("The proxy has no operation " + method);
                }

                var soap = (SoapDocumentMethodAttribute)proxyMethod.GetCustomAttributes(typeof(SoapDocumentMethodAttribute), false)[0];
                ParameterInfo[] parameters = proxyMethod.GetParameters();
                var importer = new XmlReflectionImporter();
                XmlMembersMapping requestMapping = importer.ImportMembersMapping(method.Name, soap.RequestNamespace,
                    parameters.Where(p => !p.IsOut).Select(p => Member(p.Name, p.ParameterType)).ToArray(), true);
                XmlMembersMapping responseMapping = importer.ImportMembersMapping(method.Name + "Response", soap.ResponseNamespace,
                    new[] { Member(method.Name + "Result", proxyMethod.ReturnType) }.Concat(parameters.Where(p => p.ParameterType.IsByRef).Select(p => Member(p.Name, p.ParameterType))).ToArray(), true);
                XmlSerializer[] serializers = XmlSerializer.FromMappings(new XmlMapping[] { requestMapping, responseMapping });
                this.request = serializers[0];
                this.response = serializers[1];
            }

            /// <summary>
            /// Reads the arguments, calls the agent and writes its answer.
            /// </summary>
            public void Answer(Agent agent, XmlElement call, XmlWriter writer)
            {
                object[] values = (object[])this.request.Deserialize(new XmlNodeReader(call));
                ParameterInfo[] parameters = this.method.GetParameters();
                var args = new object[parameters.Length];
                int next = 0;
                foreach (ParameterInfo parameter in parameters.Where(p => !p.IsOut))
                {
                    args[parameter.Position] = values[next++];
                }

                object result = this.method.Invoke(agent, args);
                this.response.Serialize(writer, new[] { result }.Concat(parameters.Where(p => p.ParameterType.IsByRef).Select(p => args[p.Position])).ToArray());
            }

            private static XmlReflectionMember Member(string name, Type type)
            {
                return new XmlReflectionMember { MemberName = name, MemberType = type.IsByRef ? type.GetElementType() : type };
            }
        }
    }
}
