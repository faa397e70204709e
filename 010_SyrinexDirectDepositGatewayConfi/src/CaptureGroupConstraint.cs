/*
 * Holds a named capture constraint and its list of per-item constraints. The constructor starts
 * the list empty, and Name and Description never hold null, because their setters turn null into
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Syrinex.Direct;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Configuration object to store group capture constraint data obtained
    /// from the mb_depsoit_gateway datasource.
    /// </summary>
    public class CaptureGroupConstraint
    {
        private List<CaptureGroupItemConstraint> _captureGroupItemConstraints;
        private String  _name = string.Empty;
        private String _description = string.Empty;
        /// <summary>
        /// Constructor
        /// </summary>
        public CaptureGroupConstraint() 
        {
            _captureGroupItemConstraints = new List<CaptureGroupItemConstraint>();
        }

        /// <summary>
        /// Gets or sets the Name of the Constraint
        /// </summary>
        public String Name
        {
            get{ return _name; }
            set 
            {
                // Because of this check, reading Name after assigning null returns String.Empty
                // rather than null.
                if(value != null)
                    _name = value;
                else 
                    _name = String.Empty;
            }
        }

        public String Description
        {
            get { return _description; }
            set
            {
                if (value != null)
                    _description = value;
                else
                    _description = String.Empty;
            }
        }

        public List<CaptureGroupItemConstraint> CaptureGroupItemConstraints
        {
            get { return _captureGroupItemConstraints; }
            // Unlike the string properties, this setter stores null as given, so the list can
            // become null after construction.
            set { _captureGroupItemConstraints = value; }
        }
    }
}
