/*
 * Writes an endorsement bitmap to a temporary file in the data directory, overlays it onto the
 * item's back image files through ImageUtility.ImageOverlay, then deletes the temporary file.
 * GetEncoderInfo separately looks up an installed GDI+ encoder by MIME type.
 */
using System;
using System.IO;
using System.Drawing;
using Syrinex.Capture;
using Syrinex.Imaging;
using System.Drawing.Imaging;

namespace Syrinex.Direct.Utility
{
	public class BOFDEndorsement
	{
		private static ImageCodecInfo _imageTiff;

		public static ImageCodecInfo GetEncoderInfo(String mimeType)
		{
			int i;
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();  
			// Linear scan with an exact, case-sensitive string comparison; returns null when no
			// installed encoder matches.
			for (i = 0; i < encoders.Length; ++i)
			{
				if (encoders[i].MimeType == mimeType)
					return encoders[i];
			}
			return null;
		}


		public BOFDEndorsement()
		{

		}

		public static Bitmap Endorse(string dataDirectory, XCaptureItem xi, Bitmap bofdEndorsement)
		{

			// Paths are built by plain concatenation, so dataDirectory must already end with a
			// separator. backImageBB stays empty when BackImage2 has no file name.
			string frontImageBB = xi.DocId+"bb.bmp";
			string backImageBB=  String.Empty;
			if (xi.BackImage2.FileName != string.Empty)
			{
				backImageBB = dataDirectory + xi.BackImage2.FileName;
			}

			string frontImage = dataDirectory + xi.BackImage1.FileName;
			string frontImageBBPath = dataDirectory + frontImageBB;

			//  Save the Overlay
			bofdEndorsement.Save( frontImageBBPath);

			//  Overlay bofD endorsement on bofd image.
			ImageUtility.ImageOverlay(frontImage,  backImageBB, frontImageBBPath);	

			//  Delete the ovelay image we just created.
			System.IO.File.Delete(frontImageBBPath);
					
			return null;
		

		}

	}
}
