/*
 * Event data about approving a single capture item. It adds the item and a Cancelled flag, which
 * starts false and can be set by whoever receives the args, to the properties of
 * ExtendedPropertyChangedEventArgs.
 */
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    [ComVisible(false)]
    public class ItemApprovalEventArgs : ExtendedPropertyChangedEventArgs
    {
        #region Atributes
        private CaptureItemBase _item;
        private bool _cancelled = false;
        #endregion Atributes

        #region Constructors
        public ItemApprovalEventArgs()
            : base()
        {

        }

        public ItemApprovalEventArgs(CaptureItemBase item)
            : this()
        {
            // Chains to the parameterless constructor, so the base initialisation runs before Item
            // is set.
            this.Item = item;
        }
        #endregion Constructors

        #region Properties
        public CaptureItemBase Item
        {
            get { return _item; }
            set { _item = value; }
        }

        public bool Cancelled
        {
            get { return _cancelled; }
            set { _cancelled = value; }
        }
        #endregion Properties
    }
}
