/*
 * Defines a provider whose subclasses return a System.Drawing image for a ticket, side and color
 * depth.
 */
using System.Drawing;
using SolneRo;
using Syrinex.EvvaDex;
using Syrinex.EvvaDex.Configuration;

namespace SolneRo {
	public abstract class ImageProvider : Syrinex.EvvaDex.Configuration.ProviderBase {
		public abstract System.Drawing.Image GetImage(ImageTicket ticket, ItemSide side, ItemColorDepth colorDepth);
	}
}
