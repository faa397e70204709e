/*
 * Lists four border styles with explicit numeric values from 0 to 3.
 */
namespace Syrinex.Gui.Ultra.Controls
{
	public enum ImageViewBorderStyle
	{
		Flat = 0, 
		Flat3D = 1, 
		RaisedFrame = 2, 
		Shadow = 3
	}

}
