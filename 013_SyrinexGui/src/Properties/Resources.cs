/*
 * Gives typed access to the Resources string table through one lazily created ResourceManager.
 */
namespace Syrinex.Gui.Properties
{
	/// <summary>
	/// Strongly-typed access to Properties/Resources.resx.
	/// </summary>
	public class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal Resources() { }

		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// Created on first use and kept for later calls.
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("Syrinex.Gui.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// When Culture is null, GetString uses the current UI culture.
		/// </summary>
		public static global::System.Globalization.CultureInfo Culture { get; set; }

		public static string MessageUnknownError
		{
			get { return ResourceManager.GetString("MessageUnknownError", Culture); }
		}
	}
}
