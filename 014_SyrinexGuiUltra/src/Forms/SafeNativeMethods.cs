namespace Syrinex.Gui.Ultra.Forms {
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Text;

	/// <remarks>
	/// Suppression is OK here, as all methods MUST be used inside a security assert.
	/// </remarks>
	[SuppressUnmanagedCodeSecurity]
	internal class SafeNativeMethods {
		/// <summary>
		/// CharSet.Auto selects the Unicode export on current Windows. bufferSize is the
		/// StringBuilder capacity in characters.
		/// </summary>
		[DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
		internal static extern long StrFormatByteSize(
			long size,
			[MarshalAs(UnmanagedType.LPTStr)] StringBuilder buffer,
			int bufferSize);

		private SafeNativeMethods() {
		}
	}
}
