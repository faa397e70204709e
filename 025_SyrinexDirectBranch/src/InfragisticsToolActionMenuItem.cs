/*
 * Toolbar tool entry that adds nothing to its base class.
 */
using Infragistics.Win.UltraWinToolbars;

namespace Syrinex.Direct.Branch {
    internal class InfragisticsToolActionMenuItem : InfragisticsToolBaseMenuItem {
        public InfragisticsToolActionMenuItem(ToolBase tool) : base(tool) { }
    }
}
