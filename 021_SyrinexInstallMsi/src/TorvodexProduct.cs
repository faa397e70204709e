namespace Syrinex.Install.Msi
{
    using System;
    using System.Text;

    /// <summary>
    /// Contains properties withe the Product's MSI metadata.
    /// </summary>
    public class TorvodexProduct
    {
        private string _versionString = string.Empty;
        private string _installLocation = string.Empty;
        private string _installedProductName = string.Empty;
        private string _publisherName = string.Empty;
        private string _installDate = string.Empty;
        private string _productCode = string.Empty;

        /// <summary>
        /// Initializes a new instance of the TorvodexProduct class
        /// </summary>
        public TorvodexProduct()
        {
        }

        /// <summary>
        /// Initializes a new instance of the TorvodexProduct class.
        /// </summary>
        /// <param name="productCode">Product code of the MSI</param>
        public TorvodexProduct(string productCode)
        {
            // ProductCode must be assigned first because every GetTorvodexProductProperty call below
            // reads it.
            this.ProductCode = productCode;
            VersionString = GetTorvodexProductProperty("VersionString");
            InstallDate = GetTorvodexProductProperty("InstallDate");
            InstallLocation = GetTorvodexProductProperty("InstallLocation");
            InstalledProductName = GetTorvodexProductProperty("InstalledProductName");
            // The MSI property name is "Publisher", not "PublisherName"; the property name in this
            // class differs from the name the installer uses.
            PublisherName = GetTorvodexProductProperty("Publisher");
        }

        /// <summary>
        /// Initializes a new instance of the TorvodexProduct class
        /// </summary>
        /// <param name="versionString">Version of the MSI</param>
        /// <param name="installLocation">Install Location</param>
        /// <param name="installedProductName">Product Name</param>
        /// <param name="publisherName">Publisher Name</param>
        /// <param name="installDate">Date installed</param>
        /// <param name="productCode">Product Code of the MSI</param>
        public TorvodexProduct(string versionString, string installLocation,
            string installedProductName, string publisherName, string installDate, string productCode)
        {
            // This overload stores the values as given and queries nothing, so any argument may be
            // null.
            this._versionString = versionString;
            this._installLocation = installLocation;
            this._installedProductName = installedProductName;
            this._publisherName = publisherName;
            this._installDate = installDate;
            this._productCode = productCode;
        }

        /// <summary>
        /// Gets or sets version of the MSI
        /// </summary>
        public string VersionString { get => _versionString; set => _versionString = value; }

        /// <summary>
        /// Gets or sets install location
        /// </summary>
        public string InstallLocation { get => _installLocation; set => _installLocation = value; }

        /// <summary>
        /// Gets or sets product name
        /// </summary>
        public string InstalledProductName { get => _installedProductName; set => _installedProductName = value; }

        /// <summary>
        /// Gets or sets publisher name
        /// </summary>
        public string PublisherName { get => _publisherName; set => _publisherName = value; }

        /// <summary>
        /// Gets or sets date installed.
        /// </summary>
        public string InstallDate { get => _installDate; set => _installDate = value; }

        /// <summary>
        /// Gets or sets product code
        /// </summary>
        public string ProductCode { get => _productCode; set => _productCode = value; }

        /// <summary>
        /// Reads one property of the installed product through MsiGetProductInfo and throws
        /// ExternalException carrying the MSI return code on any failure, so a missing property
        /// aborts the whole constructor.
        /// </summary>
        private string GetTorvodexProductProperty(string property)
        {
            // The value is passed by reference as the buffer length in characters; a value longer
            // than this makes the call return MoreData, which is treated here as a failure.
            int capacity = 512;
            StringBuilder lResult = new StringBuilder(capacity);

            MsiReturnCodes openResult =
                (MsiReturnCodes)NativeMethods.MsiGetProductInfo(ProductCode, property, lResult, ref capacity);

            if (openResult == MsiReturnCodes.Success)
            {
                return lResult.ToString();
            }
            else
            {
                // The MSI return code becomes the ErrorCode of the exception, which
                // FromProductCode writes to the trace.
                throw new System.Runtime.InteropServices.ExternalException(
                    $"The property {property} for the product could not be retrieved", Convert.ToInt32(openResult));
            }
        }
    }
}
