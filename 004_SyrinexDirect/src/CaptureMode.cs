/*
 * A serializable named capture mode in the Direct XML namespace that adds only a settable integer
 * sort pattern id to what NameBase provides.
 */
using System;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct
{
    [Serializable]
    [XmlType(Namespace = DirectNamespace.Direct)]
    public class CaptureMode : NameBase
    {
        private int _sortPatternId;

        public CaptureMode()
            : base()
        {           
        }

        public int SortPatternId
        {
            get
            {
                return _sortPatternId;
            }
            set
            {
                _sortPatternId = value;
            }
        }
    }
}
