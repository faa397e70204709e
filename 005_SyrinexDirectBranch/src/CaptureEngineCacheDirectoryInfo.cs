using System;
using System.IO;
using Syrinex.Direct.Imaging;

namespace Syrinex.Direct.Branch
{
	/// <summary>
	/// Provides static methods and properties for determining and representing the directory
	/// being used by the Capture Engine to cache check images for the current day.
	/// </summary>
	public class CaptureEngineCacheDirectoryInfo
	{
		public const string DirectoryName = "servercache";

		private static CaptureEngineImageProvider _imageProvider = new CaptureEngineImageProvider();
		private static string _dateFolder = String.Empty;

		/// <summary>
		/// Gets the day's folder being used by the capture engine host
		/// </summary>
		public static string DateFolder
		{
			get
			{
				if (String.IsNullOrEmpty(_dateFolder))
				{
					// Set on first read only, so a process running past midnight keeps using the
					// earlier day's folder.
					_dateFolder = DateTime.Now.ToString("yyyyMMdd");
				}

				return _dateFolder;
			}
		}

		/// <summary>
		/// Gets the default directory of the Capture Engine
		/// </summary>
		public static string GetDirectoryFull()
		{
			if (String.IsNullOrEmpty(ImageFileProviderBase.DefaultDirectory))
				throw new ApplicationException(
						"ImageFileProviderBase.DefaultDirectory must be set to use ServerRunInfo.");

			// Only the directory part of this path is returned, so an empty item is enough to
			// locate it.
			string imagePath = _imageProvider.GetPath(ImageType.BackBitonal, new PhysicalItem());

			return Path.GetDirectoryName(imagePath);
		}
	}
}
