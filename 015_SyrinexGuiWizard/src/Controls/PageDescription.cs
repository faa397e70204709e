/*
 * User control showing one label; Description reads and writes the label's text directly, with no
 * copy of its own, and the layout handler lets the label grow to fit it.
 */
using System.Windows.Forms;

namespace Syrinex.Gui.Wizard.Controls;

public partial class PageDescription : UserControl
{
    #region Initialization
    public PageDescription()
        {
            InitializeComponent();
        }
    #endregion

    public string Description
    {
        get
        {
            return DescriptionLabel.Text;
        }
        set
        {
            DescriptionLabel.Text = value;
        }
    }

    private void PageDescription_Layout(object sender, LayoutEventArgs e)
    {
        // Only ever grows the label; a height already above the preferred one is kept.
        if (DescriptionLabel.Height < DescriptionLabel.PreferredHeight)
        {
            DescriptionLabel.Height = DescriptionLabel.PreferredHeight;
        }
    }
}
