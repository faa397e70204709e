using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using Syrinex.EvvaDex;
using Syrinex.EvvaDex.Extensions;
using Microsoft.Web.Administration;
using Microsoft.Win32;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.Web.Configuration;

namespace Syrinex.Install
{
	public static class Utility
	{
		private const int LogonProvider = 0;
		private const int LogonTypeNetwork = 3;
		private const int LogonTypeInteractive = 2;

		private const string serviceLogonRightPrivilege = "SeServiceLogonRight";

		private const string PathKeyName = @"SYSTEM\CurrentControlSet\Control\Session Manager\Environment";

		private const string DefaultWebSiteName = "Default Web Site";

		private static Dictionary<string, List<string>> _cachedUserGroups = new Dictionary<string, List<string>>();

		private const string Frameworkv4FullVersion = "v4.0.30319";

		/// <summary>
		/// Change the account name under which a Windows Service runs
		/// </summary>
		/// <param name="serviceName">The name of the Windows Service to be changed</param>
		/// <param name="userName">The name of the user to be configured for the Windows Service</param>
		/// <param name="password">The password of the user to be configured for the Windows Service</param>
		public static void ChangeWindowsServiceAccount(string serviceName, string userName, string password)
		{
			var services = ServiceController.GetServices(Environment.MachineName);
			for (var sIdx = 0; sIdx < services.Length; sIdx++)
			{
				// Service names are compared case-insensitively. Service names are unique on a
				// machine, so at most one entry passes this check, and an unknown name does
				// nothing.
				if (String.Compare(services[sIdx].ServiceName, serviceName, true) != 0)
				{
					continue;
				}

				// The service is stopped before its account is changed. Stop only sends the
				// request and does not wait for the service to reach Stopped.
				if (services[sIdx].Status != ServiceControllerStatus.Stopped)
				{
					try
					{
						services[sIdx].Stop();
					}
					catch (Exception e)
					{
						InstallLogger.Log(String.Format("Could not stop the {0} service: {1}", serviceName, e.Message), TraceEventType.Error);
						throw;
					}
				}

				try
				{
					// To change the service account we need to use WMI because a bug in the System.ServiceProcess.ServiceController.WaitForStatus method that prevents it from being used to do this
					using (ManagementObject service = new ManagementObject(new ManagementPath(string.Format("Win32_Service.Name='{0}'", serviceName))))
					{
						// Win32_Service.Change takes eleven arguments in a fixed order, and the
						// seventh and eighth are the account name and password. Passing null for
						// every other argument leaves that setting unchanged.
						object[] props = new object[] { null, null, null, null, null, null, userName, password, null, null, null };
						service.InvokeMethod("Change", props);
					}
				}
				catch (Exception e)
				{
					InstallLogger.Log(String.Format("Could not change the account for the {0} service: {1}", serviceName, e.Message), TraceEventType.Error);
					throw;
				}
			}
		}

		/// <summary>
		/// Start, stop or restart a Windows Service on the specified server
		/// </summary>
		/// <param name="serviceName">Name of the service to be acted upon</param>
		/// <param name="server">The server that is hosting the Windows service</param>
		/// <param name="action">The action to perform on the service</param>
		public static void ChangeWindowsServiceState(string serviceName, string server, AppPoolOrServiceActions action)
		{
			var services = ServiceController.GetServices(server);
			for (var sIdx = 0; sIdx < services.Length; sIdx++)
			{
				if (String.Compare(services[sIdx].ServiceName, serviceName, true) != 0)
				{
					continue;
				}

				switch (action)
				{
					case AppPoolOrServiceActions.Start:
						// Start is skipped when the service is already running or starting,
						// because calling Start on a running service throws.
						if (services[sIdx].Status != ServiceControllerStatus.Running && services[sIdx].Status != ServiceControllerStatus.StartPending)
						{
							try
							{
								services[sIdx].Start();
							}
							catch (Exception e)
							{
								InstallLogger.Log(String.Format("Could not start the {0} service: {1}", serviceName, e.Message), TraceEventType.Error);
								throw;
							}
						}
						break;
					case AppPoolOrServiceActions.Stop:
						// Stop is skipped when the service is already stopped or stopping, for the
						// same reason.
						if (services[sIdx].Status != ServiceControllerStatus.Stopped && services[sIdx].Status != ServiceControllerStatus.StopPending)
						{
							try
							{
								services[sIdx].Stop();
							}
							catch (Exception e)
							{
								InstallLogger.Log(String.Format("Could not stop the {0} service: {1}", serviceName, e.Message), TraceEventType.Error);
								throw;
							}
						}
						break;
					case AppPoolOrServiceActions.Restart:
						try
						{
							if (services[sIdx].Status != ServiceControllerStatus.Stopped && services[sIdx].Status != ServiceControllerStatus.StopPending)
							{
								services[sIdx].Stop();
							}

							// Give the Service some time to fully stop
							services[sIdx].WaitForStatus(ServiceControllerStatus.Stopped);
							// Status is cached by ServiceController and stays stale until Refresh
							// is called. Without this call the check below would see the status
							// from before the stop.
							services[sIdx].Refresh();

							if (services[sIdx].Status != ServiceControllerStatus.Running && services[sIdx].Status != ServiceControllerStatus.StartPending)
							{
								services[sIdx].Start();
							}
						}
						catch (Exception e)
						{
							InstallLogger.Log(String.Format("Could not restart the {0} service: {1}", serviceName, InstallLogger.GetCombinedExceptionMessage(e)), TraceEventType.Error);
							throw;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Method to start a process.
		/// </summary>
		/// <param name="exePath">the EXE file to start</param>
		/// <returns>the Process that has been started</returns>
		public static Process StartProcess(string exePath)
		{
			return Utility.StartProcess(exePath, string.Empty);
		}

		/// <summary>
		/// Method to start a process.
		/// </summary>
		/// <param name="exePath">the EXE file to start</param>
		/// <param name="arguments">the process arguments</param>
		/// <returns>the Process that has been started</returns>
		public static Process StartProcess(string exePath, string arguments)
		{
			return Utility.StartProcess(exePath, arguments, false);
		}

		/// <summary>
		/// Method to start a process, waits for the process to exit if necessary.
		/// </summary>
		/// <param name="exePath">the EXE file to start</param>
		/// <param name="arguments">the process arguments</param>
		/// <param name="waitForExit">should the process wait for the EXE to exit</param>
		/// <returns>the Process that has been started</returns>
		public static Process StartProcess(string exePath, string arguments, bool waitForExit)
		{
			return Utility.StartProcess(exePath, arguments, waitForExit, -1);
		}

		/// <summary>
		/// Method to start a process, waits for the process to exit if necessary.
		/// </summary>
		/// <param name="exePath">the EXE file to start</param>
		/// <param name="arguments">the process arguments</param>
		/// <param name="waitForExit">should the process wait for the EXE to exit</param>
		/// <param name="timeoutInMilliseconds">Time for the install to timeout</param>
		/// <returns>the Process that has been started</returns>
		public static Process StartProcess(string exePath, string arguments, bool waitForExit, int timeoutInMilliseconds)
		{
			return Utility.StartProcess(exePath, arguments, waitForExit, timeoutInMilliseconds, Path.GetDirectoryName(exePath));
		}

		/// <summary>
		/// Method to start a process, waits for the process to exit if necessary.
		/// </summary>
		/// <param name="exePath">the EXE file to start</param>
		/// <param name="arguments">the process arguments</param>
		/// <param name="waitForExit">should the process wait for the EXE to exit</param>
		/// <param name="timeoutInMilliseconds">Time for the install to timeout</param>
		/// <param name="runningDirectory">The directory where the process should be run from</param>
		/// <returns>the Process that has been started</returns>
		public static Process StartProcess(string exePath, string arguments, bool waitForExit, int timeoutInMilliseconds, string runningDirectory)
		{
			exePath = ParameterValidator.Sanitize(exePath, ParameterInputType.FilePath);
			var processName = Path.GetFileName(exePath);
			// This test is case-sensitive, so "setup.EXE" is launched through the shell with no
			// output capture. A true value here means the process is not shell-executed.
			var isShellExecute = exePath.EndsWith(".exe");
			var psi = new ProcessStartInfo(exePath.ThrowIfNotValidFilePath(), arguments)
			{
				WorkingDirectory = runningDirectory,
				UseShellExecute = !isShellExecute, // if we're not capturing asynchronous events and it's not an exe, launch the process through the shell
				RedirectStandardOutput = isShellExecute // only capture asynchronous events for exe files
			};

			var exeProcess = new Process()
			{
				StartInfo = psi,
				EnableRaisingEvents = isShellExecute // only capture asynchronous events for exe files
			};

			exeProcess.OutputDataReceived += (s, e) =>
			{
				InstallLogger.Log(string.Format("{0}: {1}", processName, e.Data), TraceEventType.Information);
			};

			// Exited is raised only when EnableRaisingEvents is true, so this handler runs only
			// for .exe files.
			exeProcess.Exited += (s, e) =>
			{
				try
				{
					// ExitCode can throw if the process never started properly or its handle has
					// gone away. The catch keeps that failure from escaping the event thread.
					InstallLogger.Log(string.Format("{0}: exited with code {1}", processName, exeProcess.ExitCode), TraceEventType.Information);
				}
				catch (Exception)
				{
					// Don't actually care right now, just don't want to try to log the exit code when a catastrophic failure occured
				}
			};

			InstallLogger.Log(string.Format("{0}: Starting in '{1}'", processName, runningDirectory), TraceEventType.Information);
			Trace.WriteLine("Arguments: " + arguments, processName);

			exeProcess.Start();

			// BeginOutputReadLine must be called after Start and only when output is redirected.
			// Otherwise it throws.
			if (exeProcess.StartInfo.RedirectStandardOutput)
			{
				exeProcess.BeginOutputReadLine();
			}

			if ((waitForExit) && (exeProcess != null))
			{
				// A timeout of -1 waits indefinitely. When the timeout expires the process is
				// returned still running, and the caller must check HasExited.
				exeProcess.WaitForExit(timeoutInMilliseconds);
			}

			return exeProcess;
		}

		/// <summary>
		/// Method to stop a process.
		/// </summary>
		/// <param name="processName">the process to stop</param>
		/// <param name="waitInMilliseconds">Time to wait after the process is stopped</param>
		/// <returns>true if all processes were stopped; false if any were not stopped</returns>
		public static bool StopProcess(string processName, int waitInMilliseconds)
		{
			if (processName.EndsWith(".exe", StringComparison.CurrentCultureIgnoreCase))
			{
				// GetProcessesByName expects the name without its extension, so "setup.exe"
				// becomes "setup".
				processName = processName.Substring(0, processName.Length - 4);
			}

			var processList = Process.GetProcessesByName(processName);
			var result = true;
			foreach (var process in processList)
			{
				var exited = true;
				if (!process.HasExited)
				{
					// CloseMainWindow returns false when the process has no main window, such as a
					// console or background process, so such processes go straight to Kill.
					if (process.CloseMainWindow())
					{
						exited = process.WaitForExit(waitInMilliseconds);
						if (!process.HasExited)
						{
							process.Kill();
							exited = process.WaitForExit(waitInMilliseconds);
						}
					}
					else
					{
						process.Kill();
						exited = process.WaitForExit(waitInMilliseconds);
					}
				}
				// The result is false if any matching process is still alive after the waits. When
				// nothing matches, the result is true.
				if (!exited)
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Get the Windows Group memberships for the specified user
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		public static List<string> GetGroupsForUser(string userName)
		{
			var cachedUserKey = userName.ToLower();
			if (Utility._cachedUserGroups.ContainsKey(cachedUserKey))
			{
				return Utility._cachedUserGroups[cachedUserKey] ?? new List<string>();
			}
			return new List<string>();
		}

		/// <summary>
		/// Validate that the user and password are valid on the current machine.
		/// The user name can be appended with domain\user to try to specific a domain as well
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public static bool ValidateCredentials(string userName, string password)
		{
			var domain = string.Empty;
			if (userName.Contains(@"\"))
			{
				// For "CORP\jdoe", the domain is "CORP" and the user is "jdoe". Only the first two
				// segments are used.
				var userDomain = userName.Split(new[] { '\\' });
				domain = userDomain[0];
				userName = userDomain[1];
			}
			return ValidateCredentials(userName, password, domain);
		}

		/// <summary>
		/// Validate that the user and password are valid on the current machine.
		/// The user name can be appended with domain\user to try to specific a domain as well
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public static bool ValidateCredentials(string userName, string password, string domain)
		{
			// Check if the user passed is in fact a well known Microsoft user / group (i.e. NetworkService)
			if (Enum.IsDefined(typeof(ServiceLogons), userName))
			{
				return true;
			}

			// An empty domain, ".", or "localhost" all mean a local account, so the machine name
			// is used as the logon domain.
			if (string.IsNullOrEmpty(domain) || domain.Equals(".") || domain.Equals("localhost", StringComparison.CurrentCultureIgnoreCase))
			{
				domain = Environment.MachineName;
			}

			// An entry accepted here returns true without a real logon, so no groups are cached
			// for it.
			if (ServiceLogon.IsValidMSIEntry(domain, userName))
			{
				return true;
			}

			var token = (int)IntPtr.Zero;
			bool isValid;
			//Use LogonUser method with LOGON32_LOGON_NETWORK if machine is domain model and local credentials are same as server defined in server settings file
			if (IsJoinedDomain(Environment.MachineName))
			{
				isValid = NativeMethods.LogonUser(userName, domain, password, LogonTypeNetwork, LogonProvider, out token);
			}
			else if (string.Compare(domain, Environment.MachineName, true) == 0)
			{
				isValid = NativeMethods.LogonUser(userName, domain, password, LogonTypeInteractive, LogonProvider, out token);
			}
			else
			{
				return false;  // Windows service authentication only occurs in a domain
			}

			if (isValid)
			{
				// Store the groups for the user
				var userKey = $@"{domain.ToLower()}\{userName.ToLower()}";
				try
				{
					// The groups are only filled on the first successful logon per key. Later
					// calls keep the first result.
					if (!Utility._cachedUserGroups.ContainsKey(userKey))
					{
						var groups = new WindowsIdentity(new IntPtr(token)).Groups ?? new IdentityReferenceCollection();

						Utility._cachedUserGroups[userKey] = groups
							.OfType<IdentityReference>()
							.Where(g => g.IsValidTargetType(typeof(NTAccount)))
							.Select(g => g.Translate(typeof(NTAccount)))
							.Select(ir => ir.Value.ToLower()).ToList();
					}
				}
				catch (Exception e)
				{
					// A failure to read groups is only logged. The credentials are still reported
					// as valid.
					InstallLogger.Log($"Could not get Windows Groups for user {userKey}.  Details: {e.Message}", TraceEventType.Warning);
				}
				return true;
			}

			// close the LogonUser's token
			NativeMethods.CloseHandle(token);

			return false;
		}

		/// <summary>
		/// Grants log on as service privilege.
		/// </summary>
		/// <param name="userName">Name of the user.</param>
		/// <returns>System error code if failed or 0 if successful</returns>
		public static Int64 GrantLogOnAsServicePrivilege(string userName)
		{
			Int64 errCode = 0;
			var sid = IntPtr.Zero;
			var countSidLength = 0;
			var domainName = new StringBuilder();
			var countDomainLength = 0;
			var snu = 0;
			try
			{
				// This first call is expected to fail. Its only purpose is to fill in the required
				// SID and domain buffer lengths for the second call.
				NativeMethods.LookupAccountName(String.Empty, userName, sid, ref countSidLength, domainName, ref countDomainLength, ref snu);
				domainName = new StringBuilder(countDomainLength);
				sid = Marshal.AllocHGlobal(countSidLength);

				// get SID for the user
				if (NativeMethods.LookupAccountName(String.Empty, userName, sid, ref countSidLength, domainName, ref countDomainLength, ref snu) == false)
				{
					errCode = NativeMethods.GetLastError();
					return errCode;
				}

				// initialize destination policy
				var unicodeDestinationPolicy = new NativeMethods.LSA_UNICODE_STRING();
				var desiredAccess = 0x1FFF;
				var objectAttributes = new NativeMethods.LSA_OBJECT_ATTRIBUTES
				{
					Length = 0,
					RootDirectory = IntPtr.Zero,
					Attributes = 0,
					SecurityDescriptor = IntPtr.Zero,
					SecurityQualityOfService = IntPtr.Zero
				};
				var handle = IntPtr.Zero;

				// get policy handle
				errCode = NativeMethods.LsaNtStatusToWinError(NativeMethods.LsaOpenPolicy(ref unicodeDestinationPolicy, ref objectAttributes, desiredAccess, out handle));
				if (errCode != 0)
				{
					return errCode;
				}

				var unicodePrivilegeString = new[] {
					new NativeMethods.LSA_UNICODE_STRING {
						// LSA strings count bytes, not characters, without the terminator.
						// "SeServiceLogonRight" has 19 characters, which gives a Length of 38 and
						// a MaximumLength of 40.
						Buffer = Marshal.StringToHGlobalUni(serviceLogonRightPrivilege),
						Length = (ushort)(serviceLogonRightPrivilege.Length * sizeof(char)),
						MaximumLength = (ushort)((serviceLogonRightPrivilege.Length + 1) * sizeof(char)),
					}
				};

				// Grant privileges
				errCode = NativeMethods.LsaNtStatusToWinError(NativeMethods.LsaAddAccountRights(handle, sid, unicodePrivilegeString, 1));
				if (errCode != 0)
				{
					return errCode;
				}

				// close policy handle and free memory
				NativeMethods.LsaClose(handle);
				NativeMethods.FreeSid(sid);
				return errCode;
			}
			catch (Exception)
			{
				// -1 separates a managed exception from the Win32 error codes returned above,
				// which are positive, and from 0 for success.
				return -1;
			}
		}

		/// <summary>
		/// Adds the user to the iis_wpg group used for passwordless identities
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="passWord"></param>
		/// <returns>Boolean; True = Success, false = failure</returns>
		public static bool AddUserToIIS_WPG(string userName, string passWord, string domain)
		{

            bool retVal;
			// Only Windows NT 5.x with a minor version above 1 is handled here. Every other OS
			// version returns true without touching any group.
			if (         (Environment.OSVersion.Platform == PlatformID.Win32NT)
                      && (Environment.OSVersion.Version.Major == 5) 
                      && (Environment.OSVersion.Version.Minor > 1))
			{
				// If this works then the user passed validation
				int token = 2;
				if (NativeMethods.LogonUser(userName, domain, passWord, LogonTypeNetwork, LogonProvider, out token))
				{
					// WindowsPrincipal doesn't allow you to force a lookup, so extract the role from the username

					if (!new WindowsPrincipal(new WindowsIdentity(new IntPtr(token))).IsInRole("IIS_WPG"))
                    {
                        // Add the user to the IIS_WPG group so they have access to IIS
                        DirectoryEntry localMachine = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer");
                        try
						{
                            DirectoryEntry iis_WgpGroup = localMachine.Children.Find("IIS_WPG", "group");
                            string user = string.Format("WinNT://{0}/{1},user", domain, userName);
                            iis_WgpGroup.Invoke("Add", new object[] { user });
                            iis_WgpGroup.CommitChanges();
                            retVal = true;
                        }
						catch (Exception )
						{
                            retVal = false;
						}
					}
					else
					{
						return true;   // Already a member so do nothing but leave retVal = true
					}

				}
				else
				{
					NativeMethods.CloseHandle(token);
					return false;
				}
			}
			else
			{
				return true;
			}
            return retVal;
		}

		/// <summary>
		/// Start, stop or restart an Application Pool
		/// </summary>
		/// <param name="appPool">Name of the application pool to be acted upon</param>
		/// <param name="action">The action to perform on the application pool</param>
		public static void ChangeAppPoolState(string appPool, AppPoolOrServiceActions action)
		{
			// Pools are enumerated through the IIS ADSI metabase provider. Pool names are matched
			// case-insensitively.
			var appPools = new DirectoryEntry(string.Format("IIS://Localhost/W3SVC/AppPools", Environment.MachineName));

			// Start or stop an AppPool
			foreach (DirectoryEntry appPoolEntry in appPools.Children)
			{
				if (String.Compare(appPoolEntry.Name, appPool, true) != 0)
				{
					continue;
				}

				switch (action)
				{
					case AppPoolOrServiceActions.Start:
						try
						{
							appPoolEntry.Invoke("Start", new object[] { });
						}
						catch (Exception e)
						{
							InstallLogger.Log(string.Format("Could not start app pool {0}. Details: {1}", appPool, InstallLogger.GetCombinedExceptionMessage(e)), System.Diagnostics.TraceEventType.Error);
							throw;
						}
						break;
					case AppPoolOrServiceActions.Stop:
						try
						{
							appPoolEntry.Invoke("Stop", new object[] { });
						}
						catch (Exception e)
						{
							InstallLogger.Log(string.Format("Could not stop app pool {0}. Details: {1}", appPool, InstallLogger.GetCombinedExceptionMessage(e)), System.Diagnostics.TraceEventType.Error);
							throw;
						}
						break;
					// Restart is mapped to a recycle of the pool, not to a stop followed by a
					// start.
					case AppPoolOrServiceActions.Restart:
						try
						{
							appPoolEntry.Invoke("Recycle", new object[] { });
						}
						catch (Exception e)
						{
							InstallLogger.Log(string.Format("Could not recycle app pool {0}. Details: {1}", appPool, InstallLogger.GetCombinedExceptionMessage(e)), System.Diagnostics.TraceEventType.Error);
							throw;
						}
						break;
				}
			}
		}

		public static void ConfigureAppPoolFrameworkVersionIIS7(string appPoolName, string userName, string password, string frameworkVersion, ProcessModelIdentityType type)
		{
			var serverManager = new ServerManager();

			foreach (ApplicationPool appPool in serverManager.ApplicationPools.ToList())
			{
				// Unlike the ADSI methods, this name comparison is case-sensitive. Changes are
				// committed even when no pool matched.
				if (appPool.Name == appPoolName)
				{
					appPool.ManagedRuntimeVersion = frameworkVersion;
					appPool.ProcessModel.IdentityType = type;
					appPool.ProcessModel.UserName = userName;
					appPool.ProcessModel.Password = password;
				}
			}
			serverManager.CommitChanges();
		}

		public static void ProcessMimeType(string extension, string mimeType)
		{
			// Versions of IIS below 7 get no MIME change here. GetIISVersion returns 0.0 when IIS
			// is absent, so that case is skipped too.
			if (Utility.GetIISVersion().Major >= 7)
			{
				using (ServerManager srvMgr = new ServerManager())
				{
					Microsoft.Web.Administration.ConfigurationElement staticContentElement = srvMgr.GetWebConfiguration(DefaultWebSiteName).GetSection("system.webServer/staticContent");
					Microsoft.Web.Administration.ConfigurationElementCollection staticContentCollection = staticContentElement.GetCollection();

					// A mapping is only added when the extension is missing. An existing entry
					// with a different MIME type is left unchanged.
					var mimeTypeConfigElem = staticContentCollection.GetCollection().Where(a => ((string)a.Attributes["fileExtension"].Value == extension)).FirstOrDefault();
					if (mimeTypeConfigElem == null)
					{
						Microsoft.Web.Administration.ConfigurationElement addElement = staticContentCollection.CreateElement("mimeMap");
						addElement["fileExtension"] = extension;
						addElement["mimeType"] = mimeType;
						staticContentCollection.Add(addElement);
						srvMgr.CommitChanges();
					}
				}
			}
		}

		public static void SetAppPoolIdentity(string appPool, string userName, string password, string frameworkVersion, string virtualDirectory)
		{
			// Well-known logon names map to their enum value, and any other name means a specific
			// user. The cast to ProcessModelIdentityType below relies on the two enums having
			// matching numeric values.
			var identityType = (int)(Enum.IsDefined(typeof(ServiceLogons), userName) ? Enum.Parse(typeof(ServiceLogons), userName) : ServiceLogons.Specific_User);
			if (Utility.GetIISVersion().Major < 7)
			{
				// Modify the credentials of an AppPool
				var appPools = new DirectoryEntry(string.Format("IIS://Localhost/W3SVC/AppPools", Environment.MachineName));
				foreach (DirectoryEntry appPoolEntry in appPools.Children)
				{
					if (String.Compare(appPoolEntry.Name, appPool, true) != 0)
					{
						continue;
					}
					appPoolEntry.Properties["WAMUserName"][0] = userName;
					appPoolEntry.Properties["WAMUserPass"][0] = password;
					appPoolEntry.Properties["AppPoolIdentityType"][0] = identityType;
					appPoolEntry.CommitChanges();
				}

				// If we're specifying a .NET 4 App Pool, need to manually configure Default Web Site -> Virtual Directory to use .NET 4
				if (string.Equals(frameworkVersion, "v4.0", StringComparison.CurrentCultureIgnoreCase))
				{
					ConfigureAppPoolFrameworkVersionIIS6(virtualDirectory, Frameworkv4FullVersion);
				}
			}
			else
			{
				ConfigureAppPoolFrameworkVersionIIS7(appPool, userName, password, frameworkVersion, (ProcessModelIdentityType)identityType);
			}
		}

		private static void ConfigureAppPoolFrameworkVersionIIS6(string virtualDirectory, string frameworkVersion)
		{
			string siteIndex = Utility.GetWebsiteID(DefaultWebSiteName);
			// An empty id means no site with that comment was found, so the method gives up with a
			// warning instead of writing to a bad path.
			if (string.IsNullOrEmpty(siteIndex))
			{
				InstallLogger.Log("Could not determine site id for default web site. You may need to register the virtual directory with the correct asp.net version manually", TraceEventType.Warning);
				return;
			}

			// Modify the vDir AppPool = .NET Framework VersionV2.0.50727 to use .NET Framework 4 if the AppPool is set to V4.0
			var webServiceRootEntry = new DirectoryEntry(string.Format("IIS://localhost/w3svc/{0}/Root/{1}", siteIndex, virtualDirectory));

			webServiceRootEntry.Properties["AccessRead"].Add((object)true);

			var scriptMapProp = webServiceRootEntry.Properties["ScriptMaps"];
			var scriptMapArray = (object[])scriptMapProp.Value;
			var scriptMapResult = new object[scriptMapArray.Length];

			var frameworkVersionToSet = frameworkVersion;
			for (var ctr = 0; ctr < scriptMapArray.Length; ctr++)
			{
				if (scriptMapArray[ctr] is string)
				{
					// for framework version replacement
					var scriptMapProperty = scriptMapArray[ctr] as string;
					// Each script map that points at the 2.0 runtime directory is redirected to
					// the full v4 version string. Entries that are not strings, or do not mention
					// that directory, are copied unchanged.
					if (scriptMapProperty.Contains("v2.0.50727"))
					{
						scriptMapResult[ctr] = scriptMapProperty.Replace("v2.0.50727", frameworkVersionToSet);
					}
					else
					{
						scriptMapResult[ctr] = scriptMapArray[ctr];
					}
				}
				else
				{
					scriptMapResult[ctr] = scriptMapArray[ctr];
				}
			}
			scriptMapProp.Value = scriptMapResult;
			webServiceRootEntry.CommitChanges();
		}

		/// <summary>
		/// Returns the IIS Id for the specified Web Site
		/// </summary>
		/// <param name="websiteName"></param>
		/// <returns></returns>
		public static string GetWebsiteID(string websiteName)
		{
			var id = string.Empty;
			var directoryEntry = new DirectoryEntry("IIS://localhost/w3svc");
			foreach (DirectoryEntry de in directoryEntry.Children)
			{
				if (de.SchemaClassName != "IIsWebServer")
				{
					continue;
				}

				// When several sites share the same comment, the last one enumerated wins. If none
				// match, the result is an empty string.
				if (!string.Equals(de.Properties["ServerComment"][0].ToString(), websiteName, StringComparison.CurrentCultureIgnoreCase))
				{
					continue;
				}

				id = de.Name;
			}
			return id;
		}


		/// <summary>
		/// Construct an array of CounterCreationData objects from a PerformanceCategoryData object (typically loaded from an XML document)
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public static CounterCreationDataCollection ConstructPerformanceCounterCreationDataFromXml(PerformanceCounterData data)
		{
			var toReturn = new CounterCreationDataCollection();
			foreach (var counter in data.Category.Counters)
			{
				var counterCreationData = new CounterCreationData();
				// Enum.Parse is case-sensitive here and throws on a type name that
				// PerformanceCounterType does not define.
				counterCreationData.CounterType = (PerformanceCounterType)Enum.Parse(typeof(PerformanceCounterType), counter.Type);
				counterCreationData.CounterName = counter.Name;
				counterCreationData.CounterHelp = counter.HelpText;
				toReturn.Add(counterCreationData);
			}
			return toReturn;
		}

		/// <summary>
		/// Grants the specified permissions on a Registry key to a specified user
		/// </summary>
		/// <param name="userName">Who is being granted the permissions</param>
		/// <param name="key">The Registry key being granted the permissions</param>
		/// <param name="rRights">Registry specific permissions to be granted</param>
		/// <param name="iFlags">Inheritance flags to be applied to the permissions</param>
		/// <param name="pFlags">Propigration flags to be applied to the permissions</param>
		/// <param name="aType">What type of permissions should be applied to the Registry key</param>
		public static void GrantRegistryPermissions(string userName, RegistryKey key, RegistryRights rRights, InheritanceFlags iFlags, PropagationFlags pFlags, AccessControlType aType)
		{
			var rs = key.GetAccessControl(AccessControlSections.All);
			var rar = new RegistryAccessRule(userName, rRights, iFlags, pFlags, aType);

			// Add new rule
			rs.AddAccessRule(rar);

			// Apply new rules
			key.SetAccessControl(rs);
		}

		/// <summary>
		/// Protect the specified section of the configuration file.
		/// DPAPI is the protection provider
		/// </summary>
		/// <param name="configPath">configuration file</param>
		public static void ProtectConfiguration(string configPath, string sectionNameToEncrypt)
		{
			// Open the configuration file
			var fileMap = new ExeConfigurationFileMap() { ExeConfigFilename = configPath };
			var config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

			// Define what is to be encrypted and how.   Note: DataProtectionConfigurationProvider = DPAPI
			var provider = "DataProtectionConfigurationProvider";
			var section = config.GetSection(sectionNameToEncrypt);

			if (section != null)
			{
				if (section.SectionInformation.IsProtected == false)
				{
					// A locked section cannot be rewritten, so it is only logged.
					if (section.ElementInformation.IsLocked == false)
					{
						// Protect the configuration file section
						section.SectionInformation.ProtectSection(provider);
						// ForceSave together with Full mode makes sure the protected section is
						// written out even when nothing else in the file changed.
						section.SectionInformation.ForceSave = true;

						// Save the changes to the configuration file
						config.Save(ConfigurationSaveMode.Full);
						InstallLogger.Log(string.Format("Section {0} is now protected by {1}", section.SectionInformation.Name, section.SectionInformation.ProtectionProvider.Name), TraceEventType.Information);
					}
					else
					{
						InstallLogger.Log(string.Format("Can't protect, section {0} is already locked", section.SectionInformation.Name), TraceEventType.Warning);
					}
				}
				else
				{
					InstallLogger.Log(string.Format("Section {0} is already protected by {1}", section.SectionInformation.Name, section.SectionInformation.ProtectionProvider.Name), TraceEventType.Warning);
				}
			}
			else
			{
				InstallLogger.Log(string.Format("Can't get the section {0}", sectionNameToEncrypt), TraceEventType.Warning);
			}
		}

		/// <summary>
		/// Unprotect the specified section of the configuration file.
		/// DPAPI is the protected provider
		/// </summary>
		/// <param name="configPath">configuration file</param>
		public static void UnProtectConfiguration(string configPath, string sectionNameToDecrypt)
		{
			var fileMap = new ExeConfigurationFileMap() { ExeConfigFilename = configPath };
			var config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
			var section = config.GetSection(sectionNameToDecrypt);
			if (section != null)
			{
				if (section.SectionInformation.IsProtected == true)
				{
					if (section.ElementInformation.IsLocked == false)
					{
						// Unprotect the configuration file section
						section.SectionInformation.UnprotectSection();
						section.SectionInformation.ForceSave = true;

						// Save the changes to the configuration file
						config.Save(ConfigurationSaveMode.Full);
						InstallLogger.Log(string.Format("Section {0} is now unprotected ", section.SectionInformation.Name), TraceEventType.Information);
					}
					else
					{
						InstallLogger.Log(string.Format("Can't unprotect, section {0} is already locked", section.SectionInformation.Name), TraceEventType.Warning);
					}
				}
				else
				{
					InstallLogger.Log(string.Format("Section {0} is already unprotected.", section.SectionInformation.Name), TraceEventType.Information);
				}
			}
			else
			{
				InstallLogger.Log(string.Format("Can't get the section {0}", sectionNameToDecrypt), TraceEventType.Warning);
			}
		}

		/// <summary>
		/// Whether the machine is part of a Windows domain or a stand alone workgroup
		/// </summary>
		/// <param name="serverName"></param>
		/// <returns></returns>
		public static bool IsJoinedDomain(string serverName)
		{
			var domainNameBuffer = IntPtr.Zero;
			var joinedDomainStatus = NetJoinStatus.NetSetupUnknownStatus;
			try
			{
				var result = NativeMethods.NetGetJoinInformation(serverName, out domainNameBuffer, out joinedDomainStatus);
				// Only a domain join counts. A workgroup, an unjoined machine, a failed call, or
				// an exception all give false.
				return (result == 0 && joinedDomainStatus == NetJoinStatus.NetSetupDomainName);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static bool IsRespondingToPingRequest(string url, int numberOfAttempts)
		{
			var formatResult = 0;
			// The loop runs numberOfAttempts + 1 times. For example, 3 attempts allow up to 4
			// requests, each with a 10-second timeout, which is about 40 seconds in the worst
			// case.
			while (formatResult <= numberOfAttempts)
			{
				try
				{
					formatResult++;
					var request = (HttpWebRequest)WebRequest.Create(url);
					request.Method = "GET";
					request.ContentType = "text/xml";
					request.Timeout = 10000;
					request.ContentLength = 0;
					request.Credentials = CredentialCache.DefaultCredentials;
					using (request.GetResponse())
					{
					}
					return true;
				}
				catch (Exception)
				{
					//reattempt a few times
				}
			}
			return false;
		}

		public static bool IsWCFRegistered(string webServerName, int webSiteNo)
		{
			var isRegistered = false;
			var scriptMaster = new DirectoryEntry(string.Format("IIS://{0}/w3svc/{1}/Root", webServerName, webSiteNo));
			var scriptMapArray = (object[])scriptMaster.Properties["ScriptMaps"].Value;
			for (var i = 0; i < scriptMapArray.Length; i++)
			{
				if (scriptMapArray[i] is string)
				{
					var scriptMapProperty = scriptMapArray[i].ToString().Split(',');
					// A match needs both the .svc extension and the exact 2.0 aspnet_isapi path. A
					// mapping to any other path counts as not registered.
					if (scriptMapProperty[0].Equals(".svc", StringComparison.CurrentCultureIgnoreCase) &&
                        scriptMapProperty[1].Equals(@"C:\Windows\Microsoft.NET\Framework\v2.0.50727\aspnet_isapi.dll", StringComparison.CurrentCultureIgnoreCase))
					{
						isRegistered = true;
						break;
					}
				}
			}
			return isRegistered;
		}

		public static bool RegisterWCF(string webServerName, int webSiteNo)
		{
			if (IsWCFRegistered(webServerName, webSiteNo) == false)
			{
				// The call waits for ServiceModelReg to exit with no timeout. The method returns
				// true whatever the tool's exit code is.
				Utility.StartProcess(Path.Combine(Environment.GetEnvironmentVariable("windir"), @"Microsoft.NET\Framework\v3.0\Windows Communication Foundation\ServiceModelReg.exe"), "-i", true);
			}
			return true;
		}

		public static Version GetIISVersion()
		{
            // get IIS version from the registry
            using (var key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\InetStp", false))
            {
                if (key != null)
                {
                    // A missing value comes back as -1. When the key or either value is absent the
                    // result is 0.0, which callers treat as IIS older than 7.
                    int version_major = (int)key.GetValue("MajorVersion", -1);
                    int version_minor = (int)key.GetValue("MinorVersion", -1);
                    if (version_major != -1 && version_minor != -1)
                    {
                        return new Version(version_major, version_minor);
                    }
                }
                return new Version(0, 0);
            }
		}

		/// <summary>
		/// Adds the specified entry to the end of the PATH Environment variable
		/// </summary>
		/// <param name="newPathEntry">Entry to be added to PATH</param>
		public static void AppendToPath(string newPathEntry)
		{
			if (string.IsNullOrEmpty(newPathEntry))
			{
				// Nothing to do.
				return;
			}

			// This lets both spellings be treated as present. For example, "C:\Tools" also matches
			// "C:\Tools\", and the reverse.
			var alternateNewPathEntry = newPathEntry.EndsWith(@"\", StringComparison.CurrentCultureIgnoreCase)
				? newPathEntry.TrimEnd(new[] { '\\' })
				: string.Format(@"{0}\", newPathEntry);

			var key = Registry.LocalMachine.OpenSubKey(PathKeyName);
			if (key != null)
			{
				// DoNotExpandEnvironmentNames keeps entries such as %SystemRoot% unexpanded, so
				// they are written back as they were stored.
				var entries = (String)key.GetValue("PATH", "",RegistryValueOptions.DoNotExpandEnvironmentNames);
				// The original value kind is reused so an ExpandString PATH stays expandable after
				// the write.
				var valueKind = key.GetValueKind("PATH");
				if (entries.Split(';').Any(s => string.Equals(s, newPathEntry, StringComparison.CurrentCultureIgnoreCase) ||
												string.Equals(s, alternateNewPathEntry, StringComparison.CurrentCultureIgnoreCase)))
				{
					return; //Already contains the parent directory
				}
				string newValue;
				// The entry is appended at the end, so existing entries keep their search
				// priority. An empty PATH produces a leading ";".
				newValue =  string.Format("{0}{1}{2}", entries, ";" , newPathEntry);
				
				Registry.SetValue(string.Format(@"HKEY_LOCAL_MACHINE\{0}", PathKeyName), "PATH", newValue, valueKind);
			}
		}
	}
}
