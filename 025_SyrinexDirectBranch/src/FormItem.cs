/*
 * Models a menu or toolbar entry as a key, an action and lists of other entries whose visibility
 * it changes when invoked, plus the privileges needed to see it. The Infragistics subclass maps
 * Visible onto a whole toolbar and fills the toolbar's row whenever it is shown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Syrinex.Direct.Branch
{
    [DebuggerDisplay("Key = {Key}")]
    public class FormItem
    {
        public string Key { get; private set; }
        public System.Action Executes = null;
        public virtual bool Enabled { get; set; }
        public virtual bool Visible { get; set; }
        public List<FormItem> MakesVisible = new List<FormItem>();
        public List<FormItem> Hides = new List<FormItem>();
        public List<FormItem> Enables = new List<FormItem>();
        public List<FormItem> Disables = new List<FormItem>();
        public List<string> RequiredPrivileges = new List<string>();
        public FormItem(string key)
        {
            Key = key;
        }
        /// <summary>
        /// Executes must be set before calling this; MenuController.Execute checks for that. Hides
        /// runs before MakesVisible, so an entry that appears in both lists ends up visible.
        /// </summary>
        public virtual void Invoke()
        {
            Executes();
            Hides.ForEach((i) => i.Visible = false);
            MakesVisible.ForEach((i) => i.Visible = true);
        }
    }
    internal class InfragisticsToolBarMenuItem : FormItem
    {
        private Infragistics.Win.UltraWinToolbars.UltraToolbar _toolbar;

        public InfragisticsToolBarMenuItem(Infragistics.Win.UltraWinToolbars.UltraToolbar toolbar) : base(toolbar.Key)
        {
            _toolbar = toolbar;
        }
        public override bool Visible {
            get
            {
                return _toolbar.Visible;
            }
            set
            {
                _toolbar.Visible = value;
                if (value == true) {
                    _toolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
                }
            }
        }
        public override bool Enabled
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
    }
}
