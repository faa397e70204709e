using System;
using System.Xml.Serialization;

using Syrinex.Direct.Collections;

using Syrinex.Direct.Utility;

namespace Syrinex.Direct
{
    /// <summary>
    /// Encapsulates the constraints placed on 
    /// a CaptureElement when being captured.
    /// </summary>
    [XmlType(Namespace=DirectNamespace.Direct)]
    [Serializable()]
    public class CaptureGroupConstraint : NameBase
    {
        private CaptureGroupItemConstraintCollection _limits;
        /// <summary>
        /// Shared by the whole process. Every CaptureGroup resolves constraint names against this
        /// collection.
        /// </summary>
        private static CaptureGroupConstraintCollection _availableConstraints = null;
        private string _description = string.Empty;

		public CaptureGroupConstraint()
			:base()
		{
			
		}

        /// <summary>
        /// Returns the Description of the CaptureGroupConstraint
        /// </summary>
        public string Description
        {
            get { return _description; }
            set 
            {
                // Null is stored as an empty string, so Description is never null.
                if (value != null)
                    _description = value;
                else
                    _description = String.Empty;
            }
        }


        /// <summary>
        /// Sets/returns the CaptureGroupItemConstraints
        /// </summary>
        public CaptureGroupItemConstraintCollection CaptureGroupItemConstraints
        {
            get { return this._limits; }
            set { this._limits = value; }
        }

        /// <summary>
        /// Returns the static collection of CaptureGroupConstraints available
        /// for use.
        /// </summary>
        public static CaptureGroupConstraintCollection AvailableConstraints
        {
            get { return CaptureGroupConstraint._availableConstraints; }
            set { CaptureGroupConstraint._availableConstraints = value; }
        }
    }
}
