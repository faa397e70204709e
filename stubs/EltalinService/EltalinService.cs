// Stand-in for the remote EltalinAnywhere recognition service behind 029's IEltalinService client (a remote
// server, not to be had here). A plain basicHttpBinding host on this machine's loopback (Mono's WCF lacks
// WSHttpBinding message security) with the two operations 029 calls: GetHealthInfo, and ValidateCheck, which
// recognises nothing and answers from the request it gets: the document name, profile, keyed amount and date.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using WELSAVO.AmountRecognition.EltalinService;

namespace EltalinServiceStandIn
{
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface IEltalinService
    {
        [OperationContract]
        ValidationResponse ValidateCheck(ValidationRequest checkImageDataRequest, int timeout);

        [OperationContract]
        HealthResponse GetHealthInfo();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class EltalinService : IEltalinService
    {
        /// <summary>
        /// Health checks answered "engine not connected" before the engine counts as connected.
        /// </summary>
        public int HealthChecksBeforeConnected { get; set; }

        public HealthResponse GetHealthInfo()
        {
            return new HealthResponse { EngineConnected = HealthChecksBeforeConnected-- <= 0 };
        }

        /// <summary>
        /// A request without image gets error 1006 (MissingOrBadInputData) and fails; otherwise the keyed
        /// amount is reported as read (Discrepancy passes when one was given) and the request's date.
        /// </summary>
        public ValidationResponse ValidateCheck(ValidationRequest checkImageDataRequest, int timeout)
        {
            var reco = checkImageDataRequest.Reco ?? new RecoRequest();
            var meta = checkImageDataRequest.MetaData ?? new DocumentMetaData();
            var image = reco.ImageData == null ? null : reco.ImageData.ImageBuffer;
            var read = image != null && image.Length > 0;
            var amountPassed = read && !string.IsNullOrEmpty(meta.Amount);
            var tests = new List<TestResult>
            {
                Test(ValidationType.Discrepancy, amountPassed, meta.Amount),
                Test(ValidationType.Date, read, meta.CurrentDate.ToString("MM/dd/yyyy"))
            };
            return new ValidationResponse
            {
                ProfileName = checkImageDataRequest.ProfileName,
                Reco = new RecoResponse
                {
                    DocName = reco.UniqueDocName,
                    DocType = RecoDocumentType.Undefined.ToString(),
                    ErrorCode = (int)(read ? ErrorCodes.ErrorOk : ErrorCodes.MissingOrBadInputData)
                },
                TestResult = new ValidationResult
                {
                    Result = amountPassed ? ValidationResultType.Passed : ValidationResultType.Failed,
                    Score = amountPassed ? 100 : 0,
                    TestResults = tests
                }
            };
        }

        static TestResult Test(ValidationType type, bool passed, string value)
        {
            return new TestResult { Type = type, Result = passed ? ValidationResultType.Passed : ValidationResultType.Failed, Score = passed ? 100 : 0, Rexpression = value };
        }

        public static ServiceHost Start(EltalinService service, string address)
        {
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = 16 * 1024 * 1024 };
            binding.ReaderQuotas.MaxArrayLength = 16 * 1024 * 1024;
            var host = new ServiceHost(service);
            host.AddServiceEndpoint(typeof(IEltalinService), binding, address);
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : "http://127.0.0.1:9889/EltalinService";
            Start(new EltalinService(), address);
            Console.WriteLine("EltalinService stand-in at " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
