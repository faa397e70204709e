namespace Syrinex.Direct.Utility
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// ItemContainer : this object is made so that when we copy Tiff images to SharePoint folders
    /// there we use it to store all copy related information.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class ItemContainer
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the institution.
        /// </summary>
        /// <value>
        /// The name of the institution.
        /// </value>
        public string InstitutionName { get; set; }

        /// <summary>
        /// Gets or sets the item.
        /// </summary>
        /// <value>
        /// The item.
        /// </value>
        public PhysicalItem Item { get; set; }

        /// <summary>
        /// Gets or sets the name of the branch.
        /// </summary>
        /// <value>
        /// The name of the branch.
        /// </value>
        public string BranchName { get; set; }

        /// <summary>
        /// Gets or sets the run identifier.
        /// </summary>
        /// <value>
        /// The run identifier.
        /// </value>
        public Guid RunId { get; set; }

        /// <summary>
        /// Gets or sets the processing date.
        /// </summary>
        /// <value>
        /// The processing date.
        /// </value>
        public DateTime ProcessingDate { get; set; }
        #endregion Properties
    }
}
