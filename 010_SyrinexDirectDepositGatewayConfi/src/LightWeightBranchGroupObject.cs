/*
 * Holds a named branch group and its list of lightweight branches, with lookups by branch name or
 * by description.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [DebuggerDisplay(" Name={Name} Description={Description} Branches={Branches} ")]
    public class LightWeightBranchGroupObject
    {
        /// <summary>
        /// Get-only, so the list created with the object is the one that callers fill and read.
        /// </summary>
        public List<LightWeightBranchObject> Branches
        {
            get { return _branches; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// A linear scan using ordinal string equality. The first branch with that name wins, and
        /// null means no match, so callers must check the result.
        /// </summary>
        public LightWeightBranchObject GetBranchByName(string name)
        {
            foreach (LightWeightBranchObject bo in Branches)
            {
                if (bo.Name == name)
                    return bo;
            }
            return null;
        }

        /// <summary>
        /// Same first-match rule, keyed on Description.
        /// </summary>
        public LightWeightBranchObject GetBranchByDescription(string desc)
        {
            foreach (LightWeightBranchObject bo in Branches)
            {
                if (bo.Description == desc)
                    return bo;
            }
            return null;
        }
        List<LightWeightBranchObject> _branches = new List<LightWeightBranchObject>();
        string _description = string.Empty;
        string _name = string.Empty;
    }
}
