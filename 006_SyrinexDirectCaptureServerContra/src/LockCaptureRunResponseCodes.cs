namespace Syrinex.Direct.CaptureServer.Contract
{
    /// <summary>
    /// Values are sent on the wire, so the numbers must not change; reordering or renumbering would
    /// change what clients read.
    /// </summary>
    [CEContractXmlType]
    public enum LockCaptureRunResponseCodes
    {
        /// <summary>
        /// This response code is indicated for the Lock Capture Run response when the requested run was not found on the server
        /// </summary>
        NotFound = -1,
        /// <summary>
        /// This response code is indicated for the Lock Capture Run response when the CE client should continue to poll for data
        /// </summary>
        InProgress = 0,
        /// <summary>
        /// This response code is indicated for the Lock Capture Run response when the request owner has been given a lock over the specified run
        /// </summary>
        Success = 1,
        /// <summary>
        /// The run has already been released to the Gateway and can no longer be modified.
        /// </summary>
        AlreadyReleased = 2,
        [System.Xml.Serialization.XmlIgnore] NoMatchFound = NotFound
    }
}
