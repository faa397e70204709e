/*
 * Reads strings from the assembly's embedded "Syrinex.ImageVision.ResourceTable" resources for the
 * current culture. Each call builds a new ResourceManager, and the second overload formats the
 * string with args.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Syrinex.ImageVision
{
	internal sealed class ResourceTable : MarshalByRefObject
	{
		private ResourceTable()
		{

		}

		internal static String GetString(String res)
		{
			ResourceManager manager = new ResourceManager(typeof(ResourceTable).Namespace + ".ResourceTable", Assembly.GetExecutingAssembly());
			// ResourceManager.GetString returns null when the key is missing.
			return manager.GetString(res, CultureInfo.CurrentCulture);
		}

		internal static String GetString(String res, params object[] args)
		{
			ResourceManager manager = new ResourceManager(typeof(ResourceTable).Namespace + ".ResourceTable", Assembly.GetExecutingAssembly());
			String val = manager.GetString(res, CultureInfo.CurrentCulture);
			return String.Format(CultureInfo.CurrentCulture, val, args);
		}
	}
}
