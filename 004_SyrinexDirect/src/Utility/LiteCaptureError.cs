/*
 * Keeps only the Name and Visible of a CaptureError, with helpers to convert one error or a whole
 * list, and a Clone that copies both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Syrinex.Direct.Utility
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class LiteCaptureError : ICloneable
    {
        #region Public Properties
        public String Name { get; set; }

        public Boolean Visible { get; set; }
        #endregion Public Properties

        #region Constructors
        public LiteCaptureError()
        { 
        }
        #endregion Constructors

        public static LiteCaptureError FromCaptureError(CaptureError ce)
        {
            return new LiteCaptureError { 
                Name = ce.Name,
                Visible = ce.Visible
            };
        }

        /// <summary>
        /// Converts in list order into a new list. A null list throws from Select, and a null
        /// element throws in FromCaptureError when its Name is read.
        /// </summary>
        public static List<LiteCaptureError> FromCaptureErrorList(List<CaptureError> errors)
        {
            List<LiteCaptureError> errorList = new List<LiteCaptureError>();
            errorList.AddRange(
                errors.Select((CaptureError ce) => 
                    FromCaptureError(ce)
                )
            );
            return errorList;
        }

        public object Clone()
        {
            return new LiteCaptureError() { 
                Name = this.Name, 
                Visible = this.Visible 
            };
        }
    }
}
