/*
 * Holds one branch's id, name, description and work type list for the lightweight branch tree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Syrinex.Direct;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [DebuggerDisplay("Name={Name} BranchId={BranchId} Description={Description} WorkTypes={WorkTypes}")]
    public class LightWeightBranchObject
    {
        string _description = string.Empty;
        string _name = string.Empty;
        /// <summary>
        /// Unlike the strings, this list has no initializer and stays null until WorkTypes is set.
        /// </summary>
        List<WorkType> _workTypes;

        /// <summary>
        /// Auto-property, so it defaults to Guid.Empty.
        /// </summary>
        public Guid BranchId { get; set; }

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

        public List<WorkType> WorkTypes
        {
            get { return _workTypes; }
            set { _workTypes = value; }
        }
    }
}
