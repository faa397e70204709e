using System;

namespace Syrinex.Direct.Branch {
	/// <summary>
	/// Provides for menu item properties.
	/// </summary>
	internal interface IMenuItem : IHasKey {
		/// <summary>
		/// Gets or sets menu action.
		/// </summary>
		/// <value>The menu action.</value>
		Action MenuAction { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this menu item is enabled.
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		bool Enabled { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this menu item is visible.
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
		bool Visible { get; set; }
	}
}
