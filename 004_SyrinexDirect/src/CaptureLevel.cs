/*
 * Defines the capture levels as four lazily created shared instances: Control, Transaction, Batch
 * and Block, with heights 0 to 3. A level's height is also its index in the AvailableLevels array,
 * so moving to a parent or sub level is height plus or minus one. A level can also be looked up by
 * case-insensitive name or by height. Levels made with the constructor start unassigned at height
 * -1 with a fresh Guid. Equality compares name and height, so a separately built level with the
 * same name and height equals the shared one.
 */
using System;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct
{
    // This class contains the definition of an batch/transaction level and the
    // algorith used to determine system level definition
    [Serializable]
    [XmlType(Namespace = DirectNamespace.Direct)]
    public class CaptureLevel : NameBase
    {
        /// <summary>
        /// Height given to every level built through the constructor until Height is set; it is
        /// outside the 0 to 3 range used to index AvailableLevels.
        /// </summary>
        public const int UnassignedLevelHeight = -1;

        private const int ControlLevelHeight = 0;
        private const string ControlLevelName = "Control";

        private const int TransactionLevelHeight = 1;
        private const string TransactionLevelName = "Transaction";

        private const int BatchLevelHeight = 2;
        private const string BatchLevelName = "Batch";

        private const int BlockLevelHeight = 3;
        private const string BlockLevelName = "Block";

        private Guid _id;
        private int _height;

        /// <summary>
        /// Caches filled on first access through the matching static properties; AvailableLevels
        /// stores them in height order.
        /// </summary>
        public static CaptureLevel[] _availableLevels;
        public static CaptureLevel _controlLevel;
        public static CaptureLevel _tranactionLevel;
        public static CaptureLevel _batchLevel;
        public static CaptureLevel _blockLevel;

        public CaptureLevel()
            : base()
        {
            // Starts unassigned so a new level never accidentally matches a real height; the
            // static properties overwrite this right after construction.
            _height  = UnassignedLevelHeight;
            _id = Guid.NewGuid();
        }

        public int Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        private static CaptureLevel[] AvailableLevels
        {
            get
            {
                // Built once from the four level properties, so index 0 holds Control and index 3
                // holds Block, matching their heights.
                if (_availableLevels == null)
                {
                    _availableLevels = new CaptureLevel[4];
                    _availableLevels[0] = ControlLevel;
                    _availableLevels[1] = TransactionLevel;
                    _availableLevels[2] = BatchLevel;
                    _availableLevels[3] = BlockLevel;
                }

                return _availableLevels;
            }
        }

        public static CaptureLevel ControlLevel
        {
            get
            {
                // The first call creates and caches the level; later calls return that same
                // instance.
                if (_controlLevel != null)
                {
                    return _controlLevel;
                }
                else
                {
                    _controlLevel = new CaptureLevel();
                    _controlLevel.Name = ControlLevelName;
                    _controlLevel.Height = ControlLevelHeight;
                    return _controlLevel;
                }
            }
        }

        public static CaptureLevel TransactionLevel
        {
            get
            {
                if (_tranactionLevel != null)
                {
                    return _tranactionLevel;
                }
                else
                {
                    _tranactionLevel = new CaptureLevel();
                    _tranactionLevel.Name = TransactionLevelName;
                    _tranactionLevel.Height = TransactionLevelHeight;
                    return _tranactionLevel;
                }
            }
        }

        public static CaptureLevel BatchLevel
        {
            get
            {
                if (_batchLevel != null)
                {
                    return _batchLevel;
                }
                else
                {
                    _batchLevel = new CaptureLevel();
                    _batchLevel.Name = BatchLevelName;
                    _batchLevel.Height = BatchLevelHeight;
                    return _batchLevel;
                }
            }
        }

        public static CaptureLevel BlockLevel
        {
            get
            {
                if (_blockLevel != null)
                {
                    return _blockLevel;
                }
                else
                {
                    _blockLevel = new CaptureLevel();
                    _blockLevel.Name = BlockLevelName;
                    _blockLevel.Height = BlockLevelHeight;
                    return _blockLevel;
                }
            }
        }


        /// <summary>
        /// Casts without a type check, so the argument must be a CaptureLevel; any other type makes
        /// the cast throw. Two levels match when the base name check succeeds and the heights are
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            CaptureLevel otherLevel = (CaptureLevel) obj;

            if(base.Equals(otherLevel.Name) && Height == otherLevel.Height)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Hashes only the name; levels that are equal share a name, so they also share a hash
        /// code.
        /// </summary>
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        /// <summary>
        /// Looks up the next height up, for example Transaction (1) gives index 2, which is Batch.
        /// Block (3) has no parent; index 4 is past the array and throws.
        /// </summary>
        public static CaptureLevel GetParentLevel(CaptureLevel level)
        {
            return AvailableLevels[level.Height + 1];
        }

        /// <summary>
        /// Looks up the next height down, for example Batch (2) gives Transaction (1). Control (0)
        /// gives index -1, which throws.
        /// </summary>
        public static CaptureLevel GetSubLevel(CaptureLevel level)
        {
            return AvailableLevels[level.Height - 1];
        }

        /// <summary>
        /// Compares ignoring case, so "batch" returns BatchLevel. A name matching no level returns
        /// null. The Control test stands apart from the else-if chain; for "Control" none of the
        /// later tests match, so Control is kept.
        /// </summary>
        public static CaptureLevel GetLevel(string levelName)
        {
            CaptureLevel retLevel = null;

            if (string.Compare( CaptureLevel.ControlLevel.Name, levelName, true) == 0)
            {
                retLevel = ControlLevel;
            }
            if (string.Compare( CaptureLevel.TransactionLevel.Name, levelName, true) == 0)
            {
                retLevel = TransactionLevel;
            }
            else if (string.Compare( CaptureLevel.BatchLevel.Name, levelName, true) == 0)
            {
                retLevel = BatchLevel;
            }
            else if (string.Compare( CaptureLevel.BlockLevel.Name, levelName, true) == 0)
            {
                retLevel = BlockLevel;
            }
            return retLevel;
        }

        /// <summary>
        /// Valid heights are 0 to 3; UnassignedLevelHeight or any larger value throws from the
        /// array index.
        /// </summary>
        public static CaptureLevel GetLevel(int height) 
        {
            return AvailableLevels[height];
        }
    }
}
