/*
 * Wraps an Infragistics toolbar tool as a FormItem, writing visibility and enabled state through
 * the tool's SharedProps.
 */
using Infragistics.Win.UltraWinToolbars;
namespace Syrinex.Direct.Branch {
    internal class InfragisticsToolBaseMenuItem : FormItem {
        public ToolBase Tool { get; private set; }

        public InfragisticsToolBaseMenuItem(ToolBase tool) : base(tool.Key) {
            this.Tool = tool;
        }

        public override bool Visible {
            get {
                return Tool.SharedProps.Visible;
            }
            set {
                Tool.SharedProps.Visible = value;
            }
        }

        public override bool Enabled {
            get
            {
                // Reads EnabledResolved rather than the SharedProps value it sets, so the result
                // can differ from the last value assigned.
                return Tool.EnabledResolved;
            }
            set {
                Tool.SharedProps.Enabled = value;
            }
        }
    }
}
