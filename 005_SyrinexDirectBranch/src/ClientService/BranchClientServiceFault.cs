/*
 * Carries an error message to service callers as a data contract in the NS102010 namespace.
 */
using System.Runtime.Serialization;

namespace Syrinex.Direct.Branch.ClientService
{
    [DataContract(Namespace=ClientUploadServiceNamespaces.NS102010)]
    public class BranchClientServiceFault
    {
        [DataMember]
        public string MessageText { get; set; }
    }
}
