/*
 * Describes which image sides, color depths and output formats are permitted, each as a flag set
 * that starts with all of its listed values combined.
 */
using Syrinex.EvvaDex;

namespace SolneRo {
	public class ImageAccessRights : XmlExtendable {
		public static readonly ImageAccessRights Default = new ImageAccessRights();

		private ItemSide _sides = ItemSide.Front|ItemSide.Back;
		private ItemColorDepth _colorDepth = ItemColorDepth.Bitonal|ItemColorDepth.Grayscale;
		/// <summary>
		/// Native is not part of the default format set.
		/// </summary>
		private SolneRoFormat _formats = SolneRoFormat.Bmp|SolneRoFormat.Gif|SolneRoFormat.Jpeg|SolneRoFormat.Png|SolneRoFormat.Tiff;

		public ImageAccessRights() {
		}

		public ItemSide Sides {
			get { return _sides; }
			set { _sides =value; }
		}

		public ItemColorDepth ColorDepth {
			get { return _colorDepth; }
			set { _colorDepth = value; }
		}
		
		public SolneRoFormat Formats
		{
			get { return _formats; }
			set { _formats = value; }
		}
	}
}
