/*
 * Contract, hidden from COM, for fetching an item's image as bytes or as an Image, and for
 * rotating or swapping its images.
 */
namespace Syrinex.Direct.Imaging
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface IImageProvider
	{
		byte[] GetImageBytes(Syrinex.Direct.ImageType type, CaptureItemBase item);
		System.Drawing.Image GetImage(Syrinex.Direct.ImageType type, CaptureItemBase item);
		bool UpdateImages(bool switchFrontBack, System.Drawing.RotateFlipType rotateFlipType, CaptureItemBase item);
	}
}
