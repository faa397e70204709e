/*
 * Holds an institution's name, description, InstitutionTR value, contact phone, city and state,
 * along with its branch groups. Each group in turn holds its branches, giving a two-level tree
 * that BranchClientConfiguration carries as its Institution.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [DebuggerDisplay("Name = {Name} Description={Description} InstitutionTR={InstitutionTR} InstitutionContactPhone={InstitutionContactPhone} BranchGroups={BranchGroups}")]
    public class LightWeightBranchInstitutionObject
    {
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string InstitutionTR
        {
            get { return _institutionTR; }
            set { _institutionTR = value; }
        }

        public string InstitutionContactPhone
        {
            get { return _institutionContactPhone; }
            set { _institutionContactPhone = value; }
        }

        public string InstitutionCity
        {
            get { return _institutionCity; }
            set { _institutionCity = value; }
        }

        public string InstitutionState
        {
            get { return _institutionState; }
            set { _institutionState = value; }
        }

        /// <summary>
        /// No setter: the list made at construction is the only one, and callers add groups to it
        /// directly.
        /// </summary>
        public List<LightWeightBranchGroupObject> BranchGroups
        {
            get { return _branchGroups; }
        }

        /// <summary>
        /// Returns the first group whose Name matches by ordinal comparison, or null when none
        /// does; a null name matches only groups whose Name was set to null.
        /// </summary>
        public LightWeightBranchGroupObject GetBranchGroupByName(string name)
        {
            foreach (LightWeightBranchGroupObject bg in BranchGroups)
            {
                if (bg.Name == name)
                    return bg;
            }
            return null;
        }

        /// <summary>
        /// Same first-match-or-null search, comparing Description instead.
        /// </summary>
        public LightWeightBranchGroupObject GetBranchGroupByDescription(string desc)
        {
            foreach (LightWeightBranchGroupObject bg in BranchGroups)
            {
                if (bg.Description == desc)
                    return bg;
            }
            return null;
        }

        /// <summary>
        /// All strings start empty rather than null.
        /// </summary>
        string _name = string.Empty;
        string _description = string.Empty;
        string _institutionTR = string.Empty;
        string _institutionContactPhone = string.Empty;
        string _institutionCity = string.Empty;
        string _institutionState = string.Empty;
        List<LightWeightBranchGroupObject> _branchGroups = new List<LightWeightBranchGroupObject>();
    }
}
