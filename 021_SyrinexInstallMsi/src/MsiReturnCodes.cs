namespace Syrinex.Install.Msi
{
    /// <summary>
    /// Needed for managing the MSI returns.
    /// </summary>
    public enum MsiReturnCodes
    {
        /// <summary>
        /// Success
        /// </summary>
        Success = 0,

        /// <summary>
        /// Insufficient Memory
        /// </summary>
        NotEnoughMemory = 8,

        /// <summary>
        /// Invalid Parameter
        /// </summary>
        InvalidParameter = 87,

        /// <summary>
        /// Insufficient Buffer
        /// </summary>
        MoreData = 234,

        /// <summary>
        /// No More Items
        /// </summary>
        NoMoreItems = 259,

        /// <summary>
        /// Installation Failure
        /// </summary>
        InstallFailure = 1603,

        /// <summary>
        /// Unknown Product Code
        /// </summary>
        UnknownProduct = 1605,

        /// <summary>
        /// Unknown Property
        /// </summary>
        UnknownProperty = 1608,

        /// <summary>
        /// The configuration data for this product is corrupt.
        /// Contact your support personnel.
        /// </summary>
        BadConfiguration = 1610,

        /// <summary>
        /// A reboot is needed to complete the installation.
        /// </summary>
        RebootRequired = 3010
    }
}
