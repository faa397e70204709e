/*
 * Declares native entry points in ImageQuality.dll through P/Invoke, all with the cdecl calling
 * convention and no managed logic of their own. A caller gets a context handle from
 * CreateImageQualityContext, passes it as the first argument to SetErrorThresholds and
 * GetImageQuality, and releases it with DestroyImageQualityContext.
 */
using System;
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
	/// <summary>
    /// This is the legacy class for accessing the unmanaged DLL ImageQuality.dll.
    /// This has now been moved to ImageLibrary.dll where it performs the quality
    /// analysis programatically.
	/// </summary>
    [Serializable]
	internal sealed class ImageQualityWrapper
	{
		#region Constants
		/// <summary>
		/// The library is located by the platform's DLL search when one of these methods is first
		/// called, not when the class loads.
		/// </summary>
		public const string PATH = "ImageQuality.dll";
		#endregion Constants
		#region DllImport
		[DllImport(PATH, CallingConvention=CallingConvention.Cdecl)]
		public static extern IntPtr CreateImageQualityContext();

		[DllImport(PATH, CallingConvention=CallingConvention.Cdecl)]
		public static extern void DestroyImageQualityContext(IntPtr context);

		/// <summary>
		/// The thresholds are positional, so the native side receives them in declaration order,
		/// and swapping two doubles here changes their meaning without any compile error.
		/// </summary>
		[DllImport(PATH, CallingConvention=CallingConvention.Cdecl)]
		public static extern void SetErrorThresholds(
			IntPtr ths,
			double dblFrontHighDensity, 
			double dblFrontLowDensity, 
			double dblBackHighDensity, 
			double dblBackLowDensity, 
			double dblMaxHeight, 
			double dblMaxWidth, 
			double dblMinHeight, 
			double dblMinWidth, 
			double dblMaxFrontCompressedRatio, 
			double dblMinFrontCompressedRatio, 
			double dblMaxBackCompressedRatio, 
			double dblMinBackCompressedRatio, 
			int iDreamMaxCharacters, 
			int iDreamMinCharacters, 
			double dblDreamPercentGoodCharacters,
			double dblMaxSkew,
			double dblMaxFrontBackWidthDifference,
			double dblMaxFrontBackHeightDifference,
			double dblDreamMinMatchPercentage, 
			double dblUpperLeftCornerThreshold,
			double dblUpperRightCornerThreshold,
			double dblLowerLeftCornerThreshold,
			double dblLowerRightCornerThreshold
			);

		/// <summary>
		/// The byte arrays are marshalled as pointers to their first element, the string as ANSI by
		/// default, and the bool as a four-byte value. The native code writes a result through the
		/// ref iqa argument as well as returning a UInt32.
		/// </summary>
		[DllImport(PATH, CallingConvention=CallingConvention.Cdecl)]
		public static extern UInt32 GetImageQuality(
			IntPtr ths,
			byte [] imageFront,
			UInt32 frontWidth,
			UInt32 frontHeight,
			UInt32 frontResolution,
			UInt32 frontOrentation,
			UInt32 frontCompressedSize,
			byte [] imageBack,
			UInt32 backWidth,
			UInt32 backHeight,
			UInt32 backResolution,
			UInt32 backOrentation,
			UInt32 backCompressedSize,
			string rawMicr,
			ref UInt32 iqa,
			bool debug
			);
		#endregion
	}
}
