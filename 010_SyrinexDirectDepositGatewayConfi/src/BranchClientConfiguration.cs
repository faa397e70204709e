/*
 * Bundles what is handed to a branch client: an institution with its branch groups,
 * DirectConfiguration and CaptureRunControlConfiguration objects, the ClientZip byte array,
 * default branch group and branch names, a non-SSL port and a scanner list. Each is exposed as a
 * plain get/set property.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	[DebuggerDisplay("Institution={Institution} DefaultBranchGroupName={DefaultBranchGroupName} DefaultBranchName={DefaultBranchName} NoSslPort={NoSslPort} DirectConfig={DirectConfig} RunControlConfig={RunControlConfig} ClientZip={ClientZip}")]
	public class BranchClientConfiguration
	{
		List<string> _branchGroupNames = new List<string>();
		List<string> _branchNames = new List<string>();

		LightWeightBranchInstitutionObject _institution;
		Syrinex.Direct.Configuration.DirectConfiguration _directConfig;
		Syrinex.Direct.Configuration.CaptureRunControlConfiguration _runControlConfig;
		byte[] _clientZip;

		string _defaultBranchGroupName = string.Empty;
		string _defaultBranchName = string.Empty;
		/// <summary>
		/// Defaults to -1 until a port is assigned.
		/// </summary>
		int _noSslPort = -1;
		List<Scanner> _scanners = new List<Scanner>();

		/// <summary>
		/// The setter replaces the whole list, so Scanners can become null even though the field
		/// starts as an empty list.
		/// </summary>
		public List<Scanner> Scanners
		{
			get { return _scanners; }
			set { _scanners = value; }
		}

		public LightWeightBranchInstitutionObject Institution
		{
			get { return _institution; }
			set { _institution = value; }
		}

		public Syrinex.Direct.Configuration.DirectConfiguration DirectConfig
		{
			get { return _directConfig; }
			set { _directConfig = value; }
		}

		public Syrinex.Direct.Configuration.CaptureRunControlConfiguration RunControlConfig
		{
			get { return _runControlConfig; }
			set { _runControlConfig = value; }
		}

		/// <summary>
		/// The array is stored and returned by reference, so a caller's changes to its bytes are
		/// seen by every holder of this object.
		/// </summary>
		public byte[] ClientZip
		{
			get { return _clientZip; }
			set { _clientZip = value; }
		}

		public string DefaultBranchGroupName
		{
			get { return _defaultBranchGroupName; }
			set { _defaultBranchGroupName = value; }
		}

		public string DefaultBranchName
		{
			get { return _defaultBranchName; }
			set { _defaultBranchName = value; }
		}

		/// <summary>
		/// A non ssl port for connecting to the cap service 
		/// just returned to the client for the time being
		/// </summary>
		public int NoSslPort
		{
			get { return _noSslPort; }
			set { _noSslPort = value; }
		}
	}
}
