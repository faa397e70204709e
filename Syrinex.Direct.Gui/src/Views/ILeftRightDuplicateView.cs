using System.Drawing;
using System.Windows.Forms;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Gui.Controls;

namespace Syrinex.Direct.Gui.Views
{
	/// <summary>
	/// A window that shows an item's device duplicate on the left and its enterprise duplicate on the right.
	/// </summary>
	public interface ILeftRightDuplicateView
	{
		string Text { get; set; }
		Size Size { get; set; }
		Point DesktopLocation { get; set; }
		GuiConfiguration GuiConfig { get; set; }
		DeviceConfiguration DeviceConfig { get; set; }
		ImageFormat DefaultImageFormat { get; set; }
		IDuplicateItemView LeftView { get; }
		IDuplicateItemView RightView { get; }
		DialogResult ShowDialog();
		DialogResult ShowDialog(IWin32Window owner);
	}

	/// <summary>
	/// One side of the duplicate review: a caption, the item's image and its details.
	/// </summary>
	public interface IDuplicateItemView
	{
		bool Visible { get; set; }
		string DisplayCaption { get; set; }
		string NoImageText { get; set; }
		Syrinex.Direct.Utility.ItemContainer ItemData { get; set; }
		IDuplicateItemDetailView DetailView { get; }
	}

	/// <summary>
	/// The labels of an item's details in the duplicate review.
	/// </summary>
	public interface IDuplicateItemDetailView
	{
		string SequenceLabelText { get; set; }
		string SerialLabelText { get; set; }
		string AmountLabelText { get; set; }
		string TRLabelText { get; set; }
	}
}
