namespace Syrinex.Direct.Branch.ClientService
{
	/// <summary>
	/// Contains string constants for service namespaces
	/// </summary>
	public class ClientUploadServiceNamespaces
	{
		/// <summary>
		/// Contract namespace used by BranchClientServiceFault; changing it changes the serialized
		/// contract.
		/// </summary>
		public const string NS102010 = "http://schemas.capture.example/direct/branch/10/2010";
	}
}
