using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using Syrinex.Direct;
using System.Reflection;

namespace Syrinex.Direct
{
	public class AssemblyVersionBuilder
	{

		private static List<KeyValuePair<string, string>> _Shapshot = null;
		public static List<KeyValuePair<string, string>> Shapshot
		{
			// ToList forces the lazy scan to run once, so each assembly is loaded only on the
			// first read; assigning null makes the next read rescan.
			get { return _Shapshot ?? (_Shapshot = TryGetSnapshotFromExecutablePath().ToList()); }
			set { _Shapshot = value; }
		}

		/// <summary>
		/// Creates an assembly version snapshot from all the dlls in the bin folder of the executing process
		/// </summary>
		static IEnumerable<KeyValuePair<string, string>> TryGetSnapshotFromExecutablePath()
		{
			try
			{
				var dobfus = FromAssemblyNames(Directory
					.GetFiles(Path.GetDirectoryName(Application.ExecutablePath), "*.dll")
					.Select(file => Path.GetFileNameWithoutExtension(file)));

				return dobfus;
			}
			catch (Exception)
			{
				return new[] { new KeyValuePair<string, string>("Syrinex.Direct", "18.0.0.0") };
			}
		}

		public static IEnumerable<KeyValuePair<string, string>> FromAssemblyNames(IEnumerable<string> names)
		{
			foreach (var name in names)
			{
				yield return new KeyValuePair<string, string>(name, TryGetAssemblyVersion(name));
			}
		}

		static string TryGetAssemblyVersion(string name)
		{
			try
			{
				var asm = Assembly.Load(name);
				return FileVersionInfo.GetVersionInfo(asm.Location).FileVersion;
			}
			catch (Exception)
			{
				return "0.0.0.0";
			}
		}
	}
}
