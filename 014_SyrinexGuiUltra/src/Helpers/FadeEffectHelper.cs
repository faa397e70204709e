/*
 * Fades forms in when first shown and out while closing, stepping Opacity by 0.001 inside the
 * forms' own event handlers. Each constructor makes every given form fully transparent at once,
 * whatever the flags say.
 */
namespace Syrinex.Gui.Ultra.Helpers {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class FadeEffectHelper {
		public FadeEffectHelper(Form form) : this(form, true, true) { }

		public FadeEffectHelper(Form form, bool fadeIn, bool fadeOut) {
			form.Opacity = 0.0;
			if(fadeIn) {
				form.Shown += new EventHandler(formToFade_Shown);
			}
			
			if(fadeOut) {
				form.FormClosing += new FormClosingEventHandler(formToFade_FormClosing);
			}
		}

		public FadeEffectHelper(Form[] forms) : this(forms, true, true) { }

		public FadeEffectHelper(Form[] forms, bool fadeIn, bool fadeOut) {
			foreach(Form form in forms) {
				form.Opacity = 0.0;
				if(fadeIn) {
					form.Shown += new EventHandler(formToFade_Shown);
				}

				if(fadeOut) {
					form.FormClosing += new FormClosingEventHandler(formToFade_FormClosing);
				}
			}
		}

		private void formToFade_Shown(object sender, EventArgs e) {
			if(!(sender is Form)) {
				return;
			}

			Form form = (Form) sender;
			// Takes about a thousand steps; Application.DoEvents between steps lets the form
			// repaint, so the fade is visible.
			while(form.Opacity < 0.999) {
				form.Opacity += 0.001;
				Application.DoEvents();
			}
		}

		private void formToFade_FormClosing(object sender, CancelEventArgs e) {
			if(!(sender is Form)) {
				return;
			}

			Form form = (Form) sender;
			// Holds the closing handler until opacity reaches zero, so the form vanishes before it
			// closes.
			while(form.Opacity > 0.00) {
				form.Opacity -= 0.001;
				Application.DoEvents();
			}
		}
	}
}
