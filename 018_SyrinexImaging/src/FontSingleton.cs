using System;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace Syrinex.Imaging
{
	/// <summary>
	/// The private font collection that holds the MICR font from the assembly's resources. It is
	/// loaded once and shared by every text element.
	/// </summary>
	[ComVisible(false)]
	public sealed class FontSingleton
	{
		private static readonly object _lock = new object();
		private static PrivateFontCollection _instance;

		private FontSingleton()
		{
		}

		public static PrivateFontCollection Instance
		{
			get
			{
				lock (_lock)
				{
					if (_instance == null)
					{
						byte[] font = Properties.Resources.IDAutomationMICR;
						// AddMemoryFont keeps using the memory, so it is allocated once and never freed.
						IntPtr data = Marshal.AllocCoTaskMem(font.Length);
						Marshal.Copy(font, 0, data, font.Length);
						PrivateFontCollection fonts = new PrivateFontCollection();
						fonts.AddMemoryFont(data, font.Length);
						_instance = fonts;
					}
					return _instance;
				}
			}
		}
	}
}
