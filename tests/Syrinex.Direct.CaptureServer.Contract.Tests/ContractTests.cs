/*
 * Checks the capture service contract over a real loopback WCF channel. A type emitted at runtime
 * implements each operation by forwarding its single argument to the static Handler, which the
 * test replaces to record each request's XML and to return filled responses. Fill gives every data
 * member a distinct, repeatable value, and Xml compares objects by their XmlSerializer output, so
 * any member lost on the wire shows up as a mismatch. A second test checks the HMAC-SHA1 signature
 * CloseTransmissionRequest derives from a ticket's session key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Xml.Serialization;
using Syrinex.Direct;
using Syrinex.Direct.Security;
using Xunit;

namespace Syrinex.Direct.CaptureServer.Contract.Tests
{
    public class ContractTests
    {
        /// <summary>What the service receives: each operation is answered by this handler.</summary>
        public static Func<string, object, object> Handler;

        /// <summary>
        /// Every emitted operation calls this. Handler must be set before any call reaches the
        /// service.
        /// </summary>
        public static object Handle(string operation, object request) { return Handler(operation, request); }

        /// <summary>A service class implementing every operation of the contract by a call to Handle.</summary>
        private static Type ServiceType()
        {
            // Run access keeps the assembly in memory only, with nothing saved to disk.
            var module = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("ContractService"), AssemblyBuilderAccess.Run).DefineDynamicModule("ContractService");
            var type = module.DefineType("ContractService", TypeAttributes.Public | TypeAttributes.Class, typeof(object), new[] { typeof(IBranchCaptureService) });
            var attribute = typeof(ServiceBehaviorAttribute);
            // Sets IncludeExceptionDetailInFaults to true, so exceptions thrown by the handler
            // reach the client with their details.
            type.SetCustomAttribute(new CustomAttributeBuilder(attribute.GetConstructor(Type.EmptyTypes), new object[0],
                new[] { attribute.GetProperty("IncludeExceptionDetailInFaults") }, new object[] { true }));
            foreach (MethodInfo method in Operations())
            {
                Type[] parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
                // Virtual, Final and NewSlot are the attributes an interface implementation needs
                // for DefineMethodOverride to accept it.
                var body = type.DefineMethod(method.Name, MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot, method.ReturnType, parameters);
                ILGenerator il = body.GetILGenerator();
                il.Emit(OpCodes.Ldstr, method.Name);
                // One-parameter operations pass their argument on. Parameterless ones such as Ping
                // pass null as the request.
                il.Emit(parameters.Length == 1 ? OpCodes.Ldarg_1 : OpCodes.Ldnull);
                il.Emit(OpCodes.Call, typeof(ContractTests).GetMethod(nameof(Handle)));
                // Handle returns object. Void operations discard it, and others convert it with
                // Unbox_Any, which unboxes value types such as bool and casts reference types.
                if (method.ReturnType == typeof(void))
                    il.Emit(OpCodes.Pop);
                else
                    il.Emit(OpCodes.Unbox_Any, method.ReturnType);
                il.Emit(OpCodes.Ret);
                type.DefineMethodOverride(body, method);
            }
            return type.CreateType();
        }

        private static IEnumerable<MethodInfo> Operations()
        {
            // The operations are the public methods of these two interfaces taken together.
            return typeof(ICaptureEngineService).GetMethods().Concat(typeof(ICaptureEngineServiceHttpOnly).GetMethods());
        }

        /// <summary>Fills the settable properties with values taken from their names, one level of objects deep.</summary>
        private static object Fill(Type type, int depth = 0)
        {
            // Requires a public parameterless constructor on every type filled.
            object value = Activator.CreateInstance(type);
            foreach (PropertyInfo property in type.GetProperties().Where(p => p.CanWrite && p.CanRead && p.GetIndexParameters().Length == 0))
            {
                Type t = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // Values follow from the property name, so filling the same type twice gives
                // identical XML. For example, a string property Name gets "Name-value", and a Guid
                // property gets the 16-byte MD5 of its name. Enums take their last declared value
                // and numbers become 7. A Syrinex class is filled only at depth 0, giving one
                // nested level, and anything else stays unset.
                object sample =
                    t == typeof(string) ? property.Name + "-value" :
                    t == typeof(Guid) ? new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(property.Name))) :
                    t == typeof(bool) ? true :
                    t == typeof(DateTime) ? new DateTime(2024, 3, 7, 10, 30, 0) :
                    t.IsEnum ? Enum.GetValues(t).Cast<object>().Last() :
                    t.IsPrimitive || t == typeof(decimal) ? Convert.ChangeType(7, t) :
                    depth == 0 && t.IsClass && !t.IsArray && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null && t.Namespace.StartsWith("Syrinex") ? Fill(t, depth + 1) : null;
                if (sample != null)
                    property.SetValue(value, sample, null);
            }
            return value;
        }

        private static string Xml(object value)
        {
            var writer = new StringWriter();
            new XmlSerializer(value.GetType()).Serialize(writer, value);
            return writer.ToString();
        }

        [Fact]
        public void EveryOperationCarriesItsRequestAndResponseIntact()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var address = "http://127.0.0.1:" + port + "/CaptureEngine";
            // A 1 MB message limit is enough for the small filled objects.
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = 1 << 20 };
            var host = new ServiceHost(ServiceType(), new Uri(address));
            host.AddServiceEndpoint(typeof(IBranchCaptureService), binding, "");
            host.Open();
            var factory = new ChannelFactory<IBranchCaptureServiceClient>(binding, new EndpointAddress(address));
            try
            {
                IBranchCaptureServiceClient client = factory.CreateChannel();
                var received = new Dictionary<string, string>();
                Handler = (operation, request) =>
                {
                    // Records the request's XML under the operation name, or null for operations
                    // without a request.
                    received[operation] = request == null ? null : Xml(request);
                    MethodInfo method = Operations().First(m => m.Name == operation);
                    // GetTicket answers with a typed fault that echoes the request id, to check
                    // that fault details survive the trip.
                    if (operation == "GetTicket")
                        throw new FaultException<CEServiceFault>(new CEServiceFault { Message = "ticket refused", RequestId = ((CaptureEngineRequest)request).RequestId }, "refused");
                    // Bool operations return true, which is what lets the Ping assertion pass.
                    // Every other operation returns a freshly filled response.
                    return method.ReturnType == typeof(void) ? null : method.ReturnType == typeof(bool) ? (object)true : Fill(method.ReturnType);
                };
                foreach (MethodInfo method in Operations().Where(m => m.Name != "GetTicket"))
                {
                    // Each operation except GetTicket is called through the channel by reflection,
                    // with a filled request when it takes one.
                    object request = method.GetParameters().Length == 1 ? Fill(method.GetParameters()[0].ParameterType) : null;
                    object response = method.Invoke(client, request == null ? new object[0] : new[] { request });
                    if (request != null)
                        Assert.Equal(Xml(request), received[method.Name]);
                    if (response is CaptureEngineResponse)
                        Assert.Equal(Xml(Fill(method.ReturnType)), Xml(response));
                }
                Assert.True(client.Ping());

                var ticketRequest = (GetTicketRequest)Fill(typeof(GetTicketRequest));
                var fault = Assert.Throws<FaultException<CEServiceFault>>(() => client.GetTicket(ticketRequest));
                Assert.Equal("ticket refused", fault.Detail.Message);
                Assert.Equal(ticketRequest.RequestId, fault.Detail.RequestId);
                ((IClientChannel)client).Close();
            }
            finally
            {
                // Abort, rather than Close, so cleanup cannot block or throw after a failed
                // assertion.
                factory.Abort();
                host.Abort();
            }
        }

        [Fact]
        public void ClosingARunIsSignedWithTheTicketsSessionKey()
        {
            // A 32-byte key holding the values 1 through 32.
            var key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            var ticket = new SecurityTicket { Ticket = "ticket-1", SessionKey = Convert.ToBase64String(key) };
            var run = new CaptureRun();
            CloseTransmissionRequest request = CloseTransmissionRequest.FromRun(run, ticket);

            // The signed message is the UTF-16 bytes of the ticket followed by the run id, and the
            // HMAC-SHA1 key is the base64-decoded SessionKey.
            byte[] message = Encoding.Unicode.GetBytes("ticket-1" + run.Id);
            Assert.Equal(Convert.ToBase64String(new HMACSHA1(key).ComputeHash(message)), request.Verification);
            Assert.Equal("ticket-1", request.Ticket);
            Assert.Equal(run.Id, request.RunId);
            // Plain credentials that are not a SecurityTicket produce no verification.
            Assert.Null(CloseTransmissionRequest.FromRun(run, new CaptureEngineUserCredentials()).Verification);
        }
    }
}
