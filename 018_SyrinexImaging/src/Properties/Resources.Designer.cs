using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace Syrinex.Imaging.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				bool flag = object.ReferenceEquals(Syrinex.Imaging.Properties.Resources.resourceMan, null);
				global::System.Resources.ResourceManager resourceManager;
				if (flag)
				{
					global::System.Resources.ResourceManager resourceManager2 = new global::System.Resources.ResourceManager("Syrinex.Imaging.Properties.Resources", typeof(Syrinex.Imaging.Properties.Resources).Assembly);
					Syrinex.Imaging.Properties.Resources.resourceMan = resourceManager2;
				}
				resourceManager = Syrinex.Imaging.Properties.Resources.resourceMan;
				return resourceManager;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return Syrinex.Imaging.Properties.Resources.resourceCulture;
			}
			set
			{
				Syrinex.Imaging.Properties.Resources.resourceCulture = value;
			}
		}
		internal static byte[] IDAutomationMICR
		{
			get
			{
				object obj = Syrinex.Imaging.Properties.Resources.ResourceManager.GetObject("IDAutomationMICR", Syrinex.Imaging.Properties.Resources.resourceCulture);
				return (byte[])obj;
			}
		}
	}
}
