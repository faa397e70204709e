/*
 * Event data carrying one PhysicalItem to handlers; the constructor stores it unchecked, and Item
 * only reads it back.
 */
using System;

namespace Syrinex.Direct
{
    [Serializable]
    public class CaptureEventArgs : EventArgs
    {
        private PhysicalItem _item;
        public CaptureEventArgs(PhysicalItem item)
        {
            _item = item;
        }
        public PhysicalItem Item
        {
            get { return _item; }
        }
    }
}
