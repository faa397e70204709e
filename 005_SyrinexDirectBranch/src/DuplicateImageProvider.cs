using System;
using System.IO;
using System.Collections;
using Syrinex.Direct.Imaging;

namespace Syrinex.Direct.Branch
{
	public class DuplicateImageProvider : ImageFileProviderBase
	{
		private static Hashtable _appendTable;

		protected static Hashtable FileAppendTable
		{
			get
			{
				if ( _appendTable == null )
				{
					// Filled once on first access, then shared by every instance.
					_appendTable = new Hashtable();
					InitFileAppendTable( _appendTable );
				}
				return _appendTable;
			}
		}

		public DuplicateImageProvider()
		{ }

		public void SaveImagesIfNotExist( CaptureItemBase item )
		{
			// Each image is written only when its file is absent and its bytes are present, so
			// existing files are never overwritten and empty images never create files.
			if ( File.Exists( this.GetPath( ImageType.BackBitonal, item ) ) == false
			     && FrameworkHelpers.Array.IsNullOrEmpty( item.BackBitonalBytes ) == false )
			{
				this.WriteImageFile( item.BackBitonalBytes, item, ImageType.BackBitonal );
			}

			if ( File.Exists( this.GetPath( ImageType.FrontBitonal, item ) ) == false
			     && FrameworkHelpers.Array.IsNullOrEmpty( item.FrontBitonalBytes ) == false )
			{
				this.WriteImageFile( item.FrontBitonalBytes, item, ImageType.FrontBitonal );
			}

			if ( File.Exists( this.GetPath( ImageType.BackGrayscale, item ) ) == false
			     && FrameworkHelpers.Array.IsNullOrEmpty( item.BackGrayscaleBytes ) == false )
			{
				this.WriteImageFile( item.BackGrayscaleBytes, item, ImageType.BackGrayscale );
			}

			if ( File.Exists( this.GetPath( ImageType.FrontGrayscale, item ) ) == false
			     && FrameworkHelpers.Array.IsNullOrEmpty( item.FrontGrayscaleBytes ) == false )
			{
				this.WriteImageFile( item.FrontGrayscaleBytes, item, ImageType.FrontGrayscale );
			}
		}

		/// <summary>
		/// Returns the filename and path of image file
		/// </summary>
		/// <param name="type">Type of image</param>
		/// <param name="item">CaptureItem that contains desired image</param>
		/// <returns>String for image file</returns>
		public override string GetFileName( ImageType type, CaptureItemBase item )
		{
			// The day folder is fixed at its first read, so these paths keep pointing at that day.
			string[] folders = new string[] {CaptureEngineCacheDirectoryInfo.DateFolder, "servercache"};
			return this.AppendPathAndFileName( type, item.Id, FileAppendTable, folders );
		}

		/// <summary>
		/// Initializes Hashtable with image types and appended text for CaptureItem images
		/// </summary>
		protected static void InitFileAppendTable( Hashtable table )
		{
			// Bitonal and grayscale images of the same side get the same appended text.
			table[ImageType.BackBitonal] = "b_dup";
			table[ImageType.BackGrayscale] = "b_dup";
			table[ImageType.FrontBitonal] = "f_dup";
			table[ImageType.FrontGrayscale] = "f_dup";
		}

		/// <summary>
		/// Returns bytes for a specified image type and CaptureItemBase
		/// </summary>
		/// <param name="type">Image Type</param>
		/// <param name="item">CaptureItemBase of the image</param>
		public override byte[] GetImageBytes( ImageType type, CaptureItemBase item )
		{
			// A missing file yields a one-byte array rather than null or an exception, so callers
			// must treat that as no image.
			return File.Exists( this.GetPath( type, item ) ) ? base.GetImageBytes( type, item ) : new byte[1];
		}

		/// <summary>
		/// Returns an image for a specified type and CaptureItem
		/// </summary>
		/// <param name="type">Image Type</param>
		/// <param name="item">CaptureItemBase of the image</param>
		public override System.Drawing.Image GetImage( ImageType type, CaptureItemBase item )
		{
			// Use a file if it exists
			if ( File.Exists( this.GetPath( type, item ) ) )
				return base.GetImage( type, item );

			// otherwise, build the image from its bytes
			var imageBytes = GetImageBytes( type, item );
			// Lengths under 2 catch the one-byte placeholder GetImageBytes returns for a missing
			// file, giving null instead of a decode failure.
			return imageBytes == null || imageBytes.Length < 2
				? null
				: System.Drawing.Image.FromStream( new MemoryStream( imageBytes ) );
		}
	}
}
