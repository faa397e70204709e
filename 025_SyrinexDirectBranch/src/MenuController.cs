/*
 * Registers FormItems by key and configures them through a fluent MenuItemExpression, then runs
 * them by key and hides them by privilege. Each Add returns an expression bound to the new item,
 * so calls such as Add(x).Executes(a).Hides(y) write straight onto x's fields and lists. Execute
 * and HideItemsNotAvailableToUser read the Items dictionary filled by Add.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syrinex.Direct.Branch {
    class MenuController {
        internal class MenuItemExpression {
            private MenuController _controller;
            private FormItem _item;
            public MenuItemExpression(MenuController controller, FormItem item) {
                this._controller = controller;
                this._item = item;
            }
            public MenuItemExpression Executes(System.Action action) {
                _item.Executes = action;
                return this;
            }
            public MenuItemExpression IsVisible(bool visible) {
                // Sets the item's visibility immediately, at the time the menu is built, not when
                // it is invoked.
                _item.Visible = visible;
                return this;
            }
            public MenuItemExpression MakesVisible(FormItem item) {
                _item.MakesVisible.Add(item);
                return this;
            }
            public MenuItemExpression Hides(FormItem item) {
                _item.Hides.Add(item);
                return this;
            }
            /// <summary>
            /// A null collection is ignored here, while the single-item overload adds whatever it
            /// is given.
            /// </summary>
            public MenuItemExpression MakesVisible(IEnumerable<FormItem> items) {
                if(items != null) {
                    _item.MakesVisible.AddRange(items);
                }
                return this;
            }
            public MenuItemExpression Hides(IEnumerable<FormItem> items){
                if(items != null) {
                    _item.Hides.AddRange(items);
                }
                return this;
            }
            /// <summary>
            /// Each call adds another privilege, and holding any one of them is enough to keep the
            /// item visible.
            /// </summary>
            public MenuItemExpression VisibleToUsersWith(string priv) {
                _item.RequiredPrivileges.Add(priv);
                return this;
            }
        }

        public Dictionary<string, FormItem> Items = new Dictionary<string, FormItem>();

        public MenuItemExpression Add(FormItem item) {
            // Dictionary.Add throws if an item with the same key is already registered.
            Items.Add(item.Key, item);
            return new MenuItemExpression(this, item);
        }

        /// <summary>
        /// Returns false for an unknown key or an item with no action, leaving every item's
        /// visibility unchanged.
        /// </summary>
        public bool Execute(string key) {
            if(Items.ContainsKey(key) && Items[key].Executes != null) {
                Items[key].Invoke();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only ever hides items. An item with no required privileges is left as it is, and an item
        /// whose privileges are all missing is hidden even if an earlier MakesVisible showed it.
        /// </summary>
        public void HideItemsNotAvailableToUser(BranchManager mgr) {
            foreach(var eachItem in this.Items.Values) {
                if(eachItem.RequiredPrivileges.Count > 0) {
                    if(!eachItem.RequiredPrivileges.Any(p => mgr.IsPrivilegeAvailableToUser(p))) {
                        eachItem.Visible = false;
                    }
                }
            }
        }
    }
}
