/*
 * Pairs a list view item with its install progress and result.
 */
using Infragistics.Win.UltraWinListView;
using Syrinex.Install.Msi;

namespace Syrinex.Install.Gui.Pages
{
    public class InstallationProgress
    {
        public UltraListViewItem Item;
        public InstallProgress Status;
        public InstallResults Result;
    }
}
