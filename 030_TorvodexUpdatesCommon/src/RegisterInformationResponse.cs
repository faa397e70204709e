/*
 * Response type holding a single integer Id, serialized under the update namespace and marked
 * Serializable.
 */
using System;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/update")]
    public class RegisterInformationResponse
    {
        #region Properties

        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        #endregion
    }
}
